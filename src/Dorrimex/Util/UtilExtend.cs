/*
 * Extension helpers on GameObject and Transform for repeated component work: get-or-add, remove,
 * search up through parents, destroy all children, and collect the children's components. Presence
 * checks on Unity objects use Unity's bool conversion, which is false for a missing object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dorrimex.Util
{
    public static class UtilExtend
    {
        public static T GetOrAddComponent<T>(this GameObject go) where T : Component
        {
            var component = go.GetComponent<T>();
            // A T is added only when none is found, so repeated calls, such as
            // UIEventListener.Get, return the same component.
            if (!component)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        public static void DestroyComponent<T>(this GameObject go) where T : Component
        {
            var component = go.GetComponent<T>();
            if (component)
            {
                // Object.Destroy takes effect at the end of the current frame, so GetComponent can
                // still find this component until then.
                Object.Destroy(component);
            }
        }

        /// <summary>
        /// The T on this transform or its nearest ancestor; null when none has one.
        /// </summary>
        public static T FindComponentInParents<T>(this Transform transform) where T : Component
        {
            for (var t = transform; t; t = t.parent)
            {
                var component = t.GetComponent<T>();
                if (component)
                {
                    return component;
                }
            }
            return null;
        }

        public static void ClearChild(this Transform transform)
        {
            // Destroy is deferred to the end of the frame, so childCount and the child indices
            // stay the same while this loop runs.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// The T of each child that has one, in child order.
        /// </summary>
        public static IEnumerable<T> GetChilds<T>(this Transform transform)
        {
            // The list is filled now; children added later do not appear in the returned list.
            var list = new List<T>();
            for (int i = 0; i < transform.childCount; i++)
            {
                var component = transform.GetChild(i).GetComponent<T>();
                // T is not limited to Component, so an interface type may be asked for.
                if (component != null)
                {
                    list.Add(component);
                }
            }
            return list;
        }
    }
}
