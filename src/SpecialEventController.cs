/*
 * Drives a timed random-event entrance with two states: 0 keeps it hidden and 1 shows it. After
 * intervalTime seconds in state 0, it shows the entrance once a rewarded video is ready, and after
 * lifespan seconds in state 1 it hides it again. The timer stays frozen while a guide is running.
 */
using UnityEngine;


public class SpecialEventController : GameBehaviour
{
    public static SpecialEventController Instance;
    public GameObject entrance;
    /// <summary>
    /// This is 0 while hidden and 1 while the entrance shows; ChangeState is the only place it is
    /// set.
    /// </summary>
    int state;
    public float timer;
    public float intervalTime=300;
    public float lifespan = 60;

    protected override void Awake()
    {
        base.Awake();
        // The static reference points to whichever instance ran Awake last.
        Instance = this;
        entrance.gameObject.SetActive(false);
    }

    void Update()
    {
        if(GuideView.IsGuiding)
        {
            return;
        }
        timer += Time.deltaTime;
        if(state==0&&timer> intervalTime)
        {
            // If no video is ready, the state stays 0 and the timer keeps growing, so the entrance
            // shows as soon as one becomes ready.
            if (Dorrimex.AD.ADManager.Instance.IsRewardedVideoReady())
            {
                ChangeState(1);
            }
        }
        if (state == 1 && timer > lifespan)
        {
            ChangeState(0);
        }
    }

    public void ChangeState(int value)
    {
        // Asking for the current state returns early, so the timer is not reset.
        if(state == value)
        {
            return;
        }
        state = value;
        // Resetting here means intervalTime and lifespan each count from the last state change.
        timer = 0;
        if(state == 1)
        {
            entrance.gameObject.SetActive(true);
            Dorrimex.Analysis.AnalysisManager.Instance.Event("RandomReady");
        }
        else
        {
            entrance.gameObject.SetActive(false);
        }
    }

    public void ShowRewardView()
    {
        // The integer overload excludes the maximum, so this gives 0 or 1 with equal odds, one for
        // each window.
        var index = UnityEngine.Random.Range(0, 2);
        switch (index)
        {
            case 0:
                UIManager.Instance.ShowView(WindowType.BoxEvent);
                break;
            case 1:
                UIManager.Instance.ShowView(WindowType.EarningEvent);
                break;
        }
    }
}
