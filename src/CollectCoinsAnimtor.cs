/*
 * Plays a coin burst each time the object is enabled: every child of root pops in at its start
 * position and then flies to target. The object deactivates when the last coin arrives.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;

public class CollectCoinsAnimtor : MonoBehaviour
{
    public Transform root;
    public Transform target;
    public float born_time;
    public float collect_time;
    public float delay;
    Vector3[] startPos;
    Transform[] items;
    private void Awake()
    {
        items = new Transform[root.childCount];
        for (int i = 0; i < root.childCount; i++)
        {
            items[i] = root.GetChild(i);
        }
        // Start positions are cached once in world space, so each replay begins from the layout
        // seen at Awake.
        startPos = items.Select(i => i.position).ToArray();
    }

    private void OnEnable()
    {
        Play();
    }
    public void Play()
    {
        foreach (var item in items)
        {
            DOTween.Kill(item);
        }
        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            item.transform.localScale = Vector3.zero;
            item.transform.position = startPos[i];
            // The delays stagger the coins; with delay 0.1 and born_time 0.3, coin 2 scales up
            // from 0.2 s and starts moving at 0.5 s.
            item.transform.DOScale(1, born_time).SetEase(Ease.OutBack).SetDelay(i * delay);
            if (i == items.Length - 1)
            {
                item.transform.DOMove(target.position, collect_time).SetEase(Ease.OutQuad).SetDelay(born_time + i * delay).OnComplete(() =>
                {
                    this.gameObject.SetActive(false);
                });
            }
            else
            {
                item.transform.DOMove(target.position, collect_time).SetEase(Ease.OutQuad).SetDelay(born_time + i * delay).OnComplete(() =>
                {
                    item.transform.localScale = Vector3.zero;
                });
            }

        }
    }
}
