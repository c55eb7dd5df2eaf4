using Dorrimex.Model;
using Dorrimex.Event;
using Dorrimex.Util;
using Dorrimex.Controller;
using static GameConfig;

public class ShelfAvatarCtr : AvatarCtr
{
}
