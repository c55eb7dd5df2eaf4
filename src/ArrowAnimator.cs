/*
 * Loops an arrow effect forever: each cycle snaps the arrow back to zero width at start, then
 * waits 0.2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ArrowAnimator : MonoBehaviour
{
    public Image arrow;
    public Transform start;
    public Transform end;

    Sequence sequence;
    public void Play()
    {
        arrow.gameObject.SetActive(true);
        // The sequence is built once and kept alive, so later calls only Restart it from its first
        // step.
        if (sequence == null)
        {
            sequence = DOTween.Sequence();
            sequence.SetAutoKill(false);
            sequence.SetLoops(-1);
            sequence.AppendCallback(() =>
            {
                arrow.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
                arrow.transform.position = start.position;
            });
            sequence.AppendInterval(0.2f);
        }
        sequence.Restart();
    }

    void OnDestroy()
    {
        // The looping sequence is not auto-killed, so it is killed with the arrow.
        if (sequence != null)
        {
            sequence.Kill();
        }
    }
}
