using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reveals the text set on its Text letter by letter; StopWriting shows all of it at once.
/// </summary>
public class TypewritingEffect : MonoBehaviour
{
    public float charsPerSecond = 20;

    public bool isShowing { get; private set; }

    private Text text;
    private string content;
    private float timer;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    public void StartWriting()
    {
        content = text.text;
        text.text = string.Empty;
        timer = 0;
        isShowing = true;
    }

    public void StopWriting()
    {
        isShowing = false;
        text.text = content;
    }

    void Update()
    {
        if (!isShowing)
        {
            return;
        }
        timer += Time.deltaTime;
        var count = Mathf.Min(content.Length, (int)(timer * charsPerSecond));
        text.text = content.Substring(0, count);
        if (count >= content.Length)
        {
            isShowing = false;
        }
    }
}
