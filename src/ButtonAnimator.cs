/*
 * Drives a button's Animator through the Normal, Highlighted and Pressed states from pointer
 * events, and plays a click sound on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonAnimator : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    private Animator animator;
    private Button button;
    bool isPressed;
    bool isEnter;
    void Awake()
    {
        animator = GetComponent<Animator>();
        // Without an Animator on the object, one is added with the controller loaded from
        // Resources at Animation/Button.
        if (!animator)
        {
            animator = this.gameObject.AddComponent<Animator>();
            animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animation/Button");
        }
        button = GetComponent<Button>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
        animator.Play("Pressed");
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isEnter = true;
        animator.Play("Highlighted");
    }


    public void OnPointerExit(PointerEventData eventData)
    {
        isEnter = false;
        // While the pointer is held down, the pressed look stays even after the pointer leaves;
        // the release decides the final state.
        if (!isPressed)
        {
            animator.Play("Normal");
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;
        if (isEnter)
        {
            animator.Play("Highlighted");
        }
        else
        {
            animator.Play("Normal");
        }
        // The sound plays on every release, whether or not it ends over the button.
        AudioManager.PlayClip(AudioManager.Clip.按钮);
    }
}
