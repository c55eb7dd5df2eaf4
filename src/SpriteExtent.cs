/*
 * Routes Image sprite assignment through SpriteConfig.Instance.SetSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public static class SpriteExtent
{
    public static void SetSprite(this Image image, Sprite sprite)
    {
        SpriteConfig.Instance.SetSprite(image, sprite);
    }
}
