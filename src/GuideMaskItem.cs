/*
 * Registers its RectTransform as a hole in GuideMask while enabled and removes it when disabled;
 * nothing is registered if GuideMask.Instance doesn't exist at enable time.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class GuideMaskItem : MonoBehaviour
{
    private void OnEnable()
    {
        if (GuideMask.Instance)
        {
            GuideMask.Instance.AddMask(transform as RectTransform);
        }
    }
    private void OnDisable()
    {
        if (GuideMask.Instance)
        {
            GuideMask.Instance.RemoveMask(transform as RectTransform);
        }
    }

}
