/*
 * Base for guides built from child GuideItem objects, played in sibling order. Awake hides every
 * item and Init hands each one the shared GuideView. Play skips guides already recorded as
 * finished under the object's name; otherwise it shows the guide mask, sets the controller time
 * scale to 0, dispatches the start event and advances. Each Next hides the current item and shows
 * the next one; past the last child it restores state, records completion and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideTrigger : GameBehaviour
{
    protected int index;
    protected GuideView guideView;

    protected override void Awake()
    {
        base.Awake();
        // Passing true includes inactive children, so every step is hidden regardless of its saved
        // state.
        var guides = GetComponentsInChildren<GuideItem>(true);
        foreach (var item in guides)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void Init(GuideView guideView)
    {
        this.guideView = guideView;
        var guides = GetComponentsInChildren<GuideItem>(true);
        foreach (var item in guides)
        {
            item.Init(guideView,this);
        }
    }

    public bool Play()
    {
        if (GetModel<GuideModel>().IsFinished(gameObject.name))
        {
            return false;
        }

        guideView.mask.gameObject.SetActive(true);
        Singleton<ControllerManager>.Instance.TimeScale = 0;
        Dispatch(InputEvent.StartGuide);
        Next();
        return true;
    }

    public virtual void Next()
    {
        if (index < transform.childCount)
        {
            var item = transform.GetChild(index).GetComponent<GuideItem>();
            if (GuideView.currentGuide)
            {
                GuideView.currentGuide.gameObject.SetActive(false);
            }
            GuideView.currentGuide = item;
            GetModel<GuideModel>().IsGuiding = true;
            item.gameObject.SetActive(true);
            item.Play();
            index++;
            // index has already been incremented, so steps are reported starting from 1.
            Dorrimex.Analysis.AnalysisManager.Instance.Event("Guide", "Type", gameObject.name, "Step", index);
            
        }
        else
        {
            
            // OnGuideEnd runs after time scale and guide flags are restored but before completion
            // is recorded.
            GuideView.currentGuide.gameObject.SetActive(false);
            GuideView.currentGuide = null;
            GetModel<GuideModel>().IsGuiding = false;
            guideView.mask.gameObject.SetActive(false);
            Singleton<ControllerManager>.Instance.TimeScale = 1;
            OnGuideEnd();
            GetModel<GuideModel>().FinishGuide(gameObject.name);
            Dispatch(InputEvent.StopGuide);
            gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Hook for subclasses, called once when the last step has finished.
    /// </summary>
    protected virtual void OnGuideEnd()
    {
        
    }
}
