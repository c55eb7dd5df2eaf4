// Stand-in for UnityEngine.UI: the components hold their values (no drawing); Button.onClick,
// and Toggle.onValueChanged (a ToggleGroup turns the others off) call their listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public void Clear()
        {
        }
    }

    public abstract class Graphic : EventSystems.UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        public bool raycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>Fades the drawn alpha; nothing is drawn here.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;

        /// <summary>Sizes the rect to the sprite; there is no art, so the size stays.</summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class ToggleGroup : EventSystems.UIBehaviour
    {
        [NonSerialized] internal readonly List<Toggle> toggles = new List<Toggle>();

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in toggles.ToArray())
            {
                if (t != toggle) t.isOn = false;
            }
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private ToggleGroup m_Group;
        [SerializeField] private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.toggles.Remove(this);
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.toggles.Add(this);
                    if (m_IsOn) m_Group.NotifyToggleOn(this);
                }
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && m_Group != null) m_Group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;

        /// <summary>Kept between 0 and 1, the default range.</summary>
        public float value
        {
            get { return m_Value; }
            // Only the value is stored: there is no minValue or maxValue to honour and no
            // onValueChanged is raised, unlike Unity's Slider, which clamps to its own range and
            // notifies listeners.
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            // No onValueChanged is raised when the text changes, unlike Unity's InputField.
            set { m_Text = value ?? ""; }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        /// <summary>
        /// A plain field: setting it neither clamps it to the option count nor raises
        /// onValueChanged, as Unity's Dropdown does.
        /// </summary>
        public int value;

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value; }
        }
    }

    public class ScrollRect : EventSystems.UIBehaviour
    {
    }

    public class GraphicRaycaster : EventSystems.UIBehaviour
    {
    }
}
