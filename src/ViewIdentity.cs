using UnityEngine;

/// <summary>
/// Registers this object under Identity so guide steps can find it. Identity is set after
/// AddComponent, so registration waits for Start.
/// </summary>
public class ViewIdentity : MonoBehaviour
{
    public Identity Identity;

    void Start()
    {
        Singleton<IdentityManager>.Instance.RegisterIdentity(Identity, gameObject);
    }

    void OnDestroy()
    {
        Singleton<IdentityManager>.Instance.DeregisterIdentity(Identity);
    }
}
