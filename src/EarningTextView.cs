/*
 * On each money-earned event, plays a coin sound and effect at startPos. After 0.9 seconds it
 * spawns a floating amount label that moves to endPos and is despawned there. Zero and positive
 * amounts use the add color, and negative ones use minus.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class EarningTextView : GameBehaviour
{
    public Text prefab;

    public Transform startPos;
    public Transform endPos;
    public Color add;

    public Color minus;

    public DOTweenAnimation dOTweenAnimation;
    public Animator srAnim;

    [ListenEventType(GameStateEvent.OnEarnMoney)]
    void OnEarningMoney(double value)
    {
        AudioManager.PlayClip(AudioManager.Clip.获得金币);

        BaseScriptConfig<EffectConfig>.Instance.PlayEffect(EffectConfig.EffectAsset.Coins, startPos);
        //等爆炸结束以后展示
        DoAction(() =>
        {
            ShowText(value);
            if (srAnim)
            {
                // Plays the open state from its first frame (layer 0, normalized time 0), so
                // repeated earnings restart it instead of letting it run on.
                srAnim.Play("open",0,0);
            }
        }, 0.9f);
    }

    void ShowText(double value)
    {
        GameObject textObject = Spawn(prefab.gameObject, transform);
        textObject.transform.SetParent(transform);
        textObject.transform.position = startPos.position;
        textObject.gameObject.SetActive(true);
        Text text = textObject.GetComponent<Text>();
        text.text = Extend.NumberToString(value, true);

        if (value >= 0)
        {
            text.color = add;
        }
        else
        {
            text.color = minus;
        }
        // The move takes one second, and the label goes back to the pool only when it reaches
        // endPos.
        textObject.transform.DOMove(endPos.position, 1).OnComplete(() =>
        {
            DeSpawn(textObject);
        });

        dOTweenAnimation.DORestart();
    }
}
