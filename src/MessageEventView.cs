/*
 * Shows a toast for each ErrorMessage event, using text from TextMessageConfig. One reusable
 * DOTween sequence pops the item in with a bounce, holds it for two seconds, fades it out and then
 * deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MessageEventView : GameBehaviour
{
    public Text text;
    public Image item;
    private Sequence sequence;
    [ListenEvent(GameEvent.ErrorMessage)]
    void OnGetMessage(ErrorMessageType type)
    {
        text.text = BaseScriptConfig<TextMessageConfig>.Instance.GetErrorMessage(type);
        // Scale is zeroed before the replay so the bounce always grows from nothing, even when a
        // toast is interrupted mid-way.
        item.transform.localScale = Vector3.zero;
        // The sequence is built once with auto-kill off so Restart can replay it; a new message
        // restarts it from the beginning and cuts off any toast still showing.
        if (sequence == null)
        {
            sequence = DOTween.Sequence();
            sequence.SetAutoKill(false);
            sequence.AppendCallback(() =>
            {
                item.gameObject.SetActive(true);
                // Alpha is reset to 1 because the previous run ended with both the item and the
                // text faded to 0.
                item.color = new Color(item.color.r, item.color.g, item.color.b, 1);
                text.color = new Color(text.color.r, text.color.g, text.color.b, 1);
            });
            sequence.Append(item.transform.DOScale(1, 0.5f).SetEase(Ease.OutBounce));
            sequence.AppendInterval(2);
            sequence.Append(item.DOFade(0, 0.5f));
            sequence.Join(text.DOFade(0, 0.5f));
            sequence.AppendCallback(() =>
            {
                item.gameObject.SetActive(false);
            });
        }
        sequence.Restart();
    }

}
