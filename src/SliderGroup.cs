using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar from 0 to 1 drawn by every Slider under this object.
/// </summary>
public class SliderGroup : MonoBehaviour
{
    private float m_value;

    public float value
    {
        get { return m_value; }
        set
        {
            m_value = Mathf.Clamp01(value);
            foreach (var slider in GetComponentsInChildren<Slider>(true))
            {
                slider.value = m_value;
            }
        }
    }
}
