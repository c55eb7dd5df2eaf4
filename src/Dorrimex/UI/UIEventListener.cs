/*
 * Gives each GameObject at most one click listener: Get reuses the UIEventListener already on the
 * object or adds one. Each pointer click on that object then calls onClick with the object and the
 * event data.
 */
using Dorrimex.Util;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Dorrimex.UI
{
    /// <summary>
    /// Forwards clicks on its object to onClick.
    /// </summary>
    public class UIEventListener : MonoBehaviour, IPointerClickHandler
    {
        public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

        /// <summary>
        /// Null means clicks are ignored; assigning replaces any earlier handler, while += chains
        /// several.
        /// </summary>
        public PointerDelegate onClick;

        public static UIEventListener Get(GameObject go)
        {
            return go.GetOrAddComponent<UIEventListener>();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null)
            {
                onClick(gameObject, eventData);
            }
        }
    }
}
