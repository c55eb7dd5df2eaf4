/*
 * Shows the new tag when a new feature entry is unlocked and hides it once a Menu-type window
 * becomes current.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewTagTriggerView : UIBehaviour
{
    [ListenEventType(ViewEvent.OnNewUIOpen)]
    void OnNewUIOpen()
    {
        gameObject.SetActive(true);
    }

    [ListenEventType(UIEvent.OnCurrentUIChange)]
    void OnOpenView(UIWindow window)
    {
        if (window.Type == WindowType.Menu)
        {
            gameObject.SetActive(false);
        }
    }
}
