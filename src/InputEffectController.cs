/*
 * Follows the primary mouse button in world space with z set to 0. A press spawns a click effect
 * at the pointer. Holding after the pointer has moved spawns one drag effect that follows the
 * pointer, and releasing the button despawns it.
 */
using UnityEngine;

public class InputEffectController : MonoBehaviour
{
    Vector3 startPos;
    Vector3 curPos;
    /// <summary>
    /// True as soon as the world position differs at all from the press point; there is no distance
    /// threshold.
    /// </summary>
    bool isMoved { get { return startPos != curPos; } }
    GameObject effect;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            startPos.z = 0;
            curPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            curPos.z = 0;
            OnClick();
        }

        if (Input.GetMouseButton(0))
        {
            curPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            curPos.z = 0;
            // OnPress runs on every frame the pointer is away from its start point, which keeps
            // the effect on the pointer.
            if (isMoved)
            {
                OnPress();
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            curPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            curPos.z = 0;
            if (effect)
            {
                BaseScriptConfig<EffectConfig>.Instance.DeSpawn(effect);
                effect = null;
            }
        }
    }

    void OnClick()
    {
        var clickEffect = BaseScriptConfig<EffectConfig>.Instance.PlayEffect(BaseScriptConfig<EffectConfig>.Instance.click, transform);
        clickEffect.transform.position = curPos;
    }

    void OnPress()
    {
        if (effect == null)
        {
            effect = BaseScriptConfig<EffectConfig>.Instance.PlayEffect(BaseScriptConfig<EffectConfig>.Instance.drag, transform);
            effect.gameObject.SetActive(false);
            effect.transform.position = curPos;
            effect.gameObject.SetActive(true);
        }
        effect.transform.position = curPos;
    }
}
