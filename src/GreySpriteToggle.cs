using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Greys every Graphic under this object while Value is true; false gives back their own colours.
/// </summary>
public class GreySpriteToggle : MonoBehaviour
{
    private Graphic[] graphics;
    private Color[] colors;

    public bool Value
    {
        set
        {
            // The own colours are taken on the first set, before anything is greyed.
            if (graphics == null)
            {
                graphics = GetComponentsInChildren<Graphic>(true);
                colors = new Color[graphics.Length];
                for (int i = 0; i < graphics.Length; i++)
                {
                    colors[i] = graphics[i].color;
                }
            }
            for (int i = 0; i < graphics.Length; i++)
            {
                var c = colors[i];
                var grey = c.r * 0.299f + c.g * 0.587f + c.b * 0.114f;
                graphics[i].color = value ? new Color(grey, grey, grey, c.a) : c;
            }
        }
    }
}
