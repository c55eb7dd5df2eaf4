/*
 * Popup for a crit upgrade. It shows an element at level L and the same element at L+2. After a
 * successful rewarded video it plays a merge animation for 1.2 s, closes, and dispatches
 * UpgradeElement with the element. Close requests are ignored during the first half second after
 * opening and while the animation runs.
 */
using Dorrimex.Event;
using Dorrimex.UI;
using Dorrimex.Util;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FreeUpgradeView : UIWindow
{
    public Button freeBtn;
    public Image origin;
    public Image target;
    public Text name0;
    public Text name1;
    public Text lv0;
    public Text lv1;

    public GameObject container;
    public Animator animator;

    private Element element;
    private float time;
    private bool isAnim;

    protected override void Awake()
    {
        base.Awake();
        freeBtn.onClick.AddListener(() =>
        {
            Dorrimex.Analysis.AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "LevelUp", "State", "Show");
            Dorrimex.AD.ADManager.Instance.ShowRewardedVideo((v) =>
            {
                if (v)
                {
                    // The upgrade animation starts only when the video reports success.
                    StartCoroutine(PlayAnim());

                    Dorrimex.Analysis.AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "LevelUp", "State", "Success");
                }
                else
                {
                    Dorrimex.Analysis.AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "LevelUp", "State", "Fail");
                }
            });
        });
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        time = Time.time;
        Dorrimex.Analysis.AnalysisManager.Instance.Event(Dorrimex.Event.AnalysisEvent.RewardVideo, "Type", "LevelUp", "State", "Ready");
    }

    public override void Close()
    {
        // Example: enabled at 10.0 s, a close at 10.3 s is ignored and a close at 10.6 s proceeds.
        if (Time.time - time < 0.5f)
            return;

        if (isAnim)
            return;

        base.Close();
    }

    [ListenEventType(StoreEvent.OnCrit)]
    private void OnCrit(Element element)
    {
        this.element = element;
        freeBtn.gameObject.SetActive(true);
        SetElementInfo(element.Level, origin, name0, lv0);
        // The preview target is always two levels above the crit element.
        SetElementInfo(element.Level + 2, target, name1, lv1);
        animator.Play("ElementLvUpAnim");
        Show();
        AudioManager.PlayClip(AudioManager.Clip.暴击);
    }

    void SetElementInfo(int level, Image image, Text name, Text lv)
    {
        var elementValue = this.GetConfig<GameConfig.ElemtValue>(level);
        SpriteConfig.Instance.SetSprite(elementValue, image);
        name.text = elementValue.SanckName;
        lv.text = "LV." + level;
    }

    private IEnumerator PlayAnim()
    {
        isAnim = true;
        animator.Play("mergeAnim");
        yield return new WaitForSeconds(1.2f);
        isAnim = false;
        // Calls the base Close directly, skipping this class's half-second and animation guards.
        base.Close();
        // Dispatched after the window closes, passing the stored element and true.
        this.Dispatch(InputEvent.UpgradeElement, element, true);
    }
}
