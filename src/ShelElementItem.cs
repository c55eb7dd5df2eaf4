/*
 * Shows one shelved element as a TextMeshPro level number and a group of sprite renderers. SetData
 * resets the item, stores the element and, if it is idle, reveals the element's icon on each
 * renderer in turn, each popping up from zero scale with a bounce 0.1 seconds after the previous
 * one. In any other state the group is hidden. Reset stops the reveal and disables every renderer.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;
using DG.Tweening;

public class ShelElementItem : GameBehaviour, IPointerClickHandler
{
    public Transform spriteRoot;
    public SpriteAtlas spriteAtlas;
    public TextMeshPro text;

    Element element;

    SpriteRenderer[] spriteRenderers;

    protected override void Awake()
    {
        base.Awake();
        // Includes inactive children, so the renderer list is fixed at Awake whatever is shown at
        // the time.
        spriteRenderers = spriteRoot.GetComponentsInChildren<SpriteRenderer>(true);
    }

    Coroutine coroutine;
    public void SetData(Element data)
    {
        Reset();
        element = data;
        text.text = data.Level.ToString();

        UpdateState();
    }

    void UpdateState()
    {
        if (element.state == Element.State.Idle)
        {
            spriteRoot.gameObject.SetActive(true);
            coroutine = StartCoroutine(PlayAnim());
        }
        else
        {
            spriteRoot.gameObject.SetActive(false);
        }
    }

    IEnumerator PlayAnim()
    {
        var sprite = spriteAtlas.GetSprite(element.Vo.IconName);

        foreach (var image in spriteRenderers)
        {
            image.sprite = sprite;
            image.enabled = true;
            // Starting from zero makes each renderer pop in; with four renderers the last one
            // starts 0.3 seconds after the first.
            image.transform.localScale = Vector3.zero;
            image.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBounce);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void Reset()
    {
        if (element != null)
        {
            element = null;
        }
        // Stopping the coroutine only keeps later renderers from starting; scale tweens that have
        // already begun run to their end.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;

        }
        if (spriteRenderers != null)
        {
            foreach (var image in spriteRenderers)
            {
                image.enabled = false;
            }
        }
    }


    public void OnPointerClick(PointerEventData eventData)
    {
    }
}
