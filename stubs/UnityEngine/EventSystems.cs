// Stand-in for UnityEngine.EventSystems: UIBehaviour, the pointer and drag handler interfaces, PointerEventData,
// and EventSystem.RaycastAll, which finds the live Graphics whose rect holds the point, topmost first.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Raycasting here walks every scene Graphic itself, with no raycaster modules or canvas
    /// sorting as in Unity, so hit order is simply reversed hierarchy order.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped in this stub, whereas Unity's BaseEventData keeps
        /// it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class EventSystem : UIBehaviour
    {
        /// <summary>The last enabled EventSystem.</summary>
        public static EventSystem current { get; set; }

        protected override void OnEnable()
        {
            current = this;
        }

        protected override void OnDisable()
        {
            // Disabling the current system leaves null even if another is still enabled, whereas
            // Unity falls back to another enabled EventSystem.
            if (current == this) current = null;
        }

        /// <summary>Every live, raycast-target Graphic whose rect holds the point and whose filters let it through;
        /// the last drawn (later in the hierarchy) first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if ((object)go.transform.parent == null) Hit(go, eventData, raycastResults);
            }
            raycastResults.Reverse();
        }

        static void Hit(GameObject go, PointerEventData eventData, List<RaycastResult> results)
        {
            if (!go.activeInHierarchy) return;
            Graphic g = go.GetComponent<Graphic>();
            if (g != null && g.enabled && g.raycastTarget && RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, eventData.pressEventCamera) && Passes(go.transform, eventData))
            {
                results.Add(new RaycastResult { gameObject = go });
            }
            foreach (Transform child in go.transform.children.ToArray()) Hit(child.gameObject, eventData, results);
        }

        static bool Passes(Transform t, PointerEventData eventData)
        {
            for (; t != null; t = t.parent)
            {
                foreach (Component c in t.go.components)
                {
                    ICanvasRaycastFilter f = c as ICanvasRaycastFilter;
                    if (f != null && !f.IsRaycastLocationValid(eventData.position, eventData.pressEventCamera)) return false;
                }
            }
            return true;
        }
    }
}
