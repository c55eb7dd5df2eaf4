/*
 * Opens the door on every new customer and closes it closeTime seconds after the latest one. Each
 * arrival restarts the close timer, and the door sound plays only when no close was pending.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class DoorAnimator : GameBehaviour
{
    public DOTweenAnimation tween;
    public float closeTime = 1f;
    Coroutine coroutine;

    [ListenEventType(GameEvent.OnAddCustomer)]
    private void AddActor(Customer customer)
    {
        tween.DOPlayForward();
        if (coroutine == default)
        {
            AudioManager.PlayClip(AudioManager.Clip.开门);
        }
        else
        {
            StopCoroutine(coroutine);
        }
        coroutine = StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(closeTime);
        tween.DOPlayBackwards();
        coroutine = default;
    }
}
