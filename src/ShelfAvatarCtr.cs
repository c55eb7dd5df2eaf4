/*
 * Declares ShelfAvatarCtr, an AvatarCtr subclass that adds no members of its own.
 */
using Dorrimex.Event;
using Dorrimex.Util;

public class ShelfAvatarCtr : AvatarCtr
{
}
