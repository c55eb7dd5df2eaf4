using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drag hint: the finger moves from start to end in duration seconds, again and again, until Stop
/// hides it.
/// </summary>
public class DragFingerAnimator : MonoBehaviour
{
    public Image fingerImage;
    public Transform start;
    public Transform end;
    public float duration = 1;

    public bool IsPlaying { get; private set; }

    private float timer;

    public void Play()
    {
        IsPlaying = true;
        timer = 0;
        fingerImage.gameObject.SetActive(true);
        fingerImage.transform.position = start.position;
    }

    public void Stop()
    {
        IsPlaying = false;
        fingerImage.gameObject.SetActive(false);
    }

    void Update()
    {
        if (!IsPlaying)
        {
            return;
        }
        timer += Time.deltaTime;
        // Past the end the finger starts over at start.
        if (timer > duration)
        {
            timer -= duration;
        }
        fingerImage.transform.position = Vector3.Lerp(start.position, end.position, timer / duration);
    }
}
