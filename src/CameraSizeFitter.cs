/*
 * Each frame keeps the orthographic size at least at size, enlarging it on screens narrower than
 * width:height so the design width still fits.
 */
using UnityEngine;

public class CameraSizeFitter : MonoBehaviour
{
    public int width;
    public int height;
    public Camera _camera;
    public float size;

    void Update()
    {
        float current_size = size * (width * Screen.height * 1f / (height * Screen.width * 1f));
        _camera.orthographicSize = Mathf.Max(size, current_size);
    }
}
