/*
 * Base tutorial step. Init must supply the view and trigger before use. Play shows the step, after
 * the optional delay. Stop hides it, runs EndAction, and tells the trigger to move to the next
 * step.
 */
using Dorrimex.Event;
using UnityEngine;
using UnityEngine.Events;

public class GuideItem : GameBehaviour
{
    public float delay;
    public UnityEvent EndAction;

    protected GuideView guideView;
    protected GuideTrigger guideTrigger;

    public void Init(GuideView guideView, GuideTrigger guideTrigger)
    {
        this.guideView = guideView;
        this.guideTrigger = guideTrigger;
    }

    public virtual void Play()
    {
        if (delay > 0)
        {
            // Invoked by name, so a subclass's PlayAnim override is the one that runs. Renaming
            // the method would silently stop delayed steps.
            Invoke("PlayAnim", delay);
        }
        else
        {
            PlayAnim();
        }
    }

    public virtual void Stop()
    {
        StopAnim();
        if (EndAction != null)
        {
            EndAction.Invoke();
        }
        // Throws if Init was never called, because guideTrigger is still null.
        guideTrigger.Next();
    }

    public virtual void PlayAnim()
    {
        guideView.blackBg.SetActive(true);
    }

    public virtual void StopAnim()
    {
        guideView.blackBg.SetActive(false);
    }
}
