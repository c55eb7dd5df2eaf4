using System;
using Dorrimex.Util;
using UnityEngine;

/// <summary>
/// A pooled effect that plays for duration seconds and then calls OnFinish once.
/// </summary>
public class EffectController : MonoBehaviour
{
    public float duration = 1;

    public Action OnFinish { get; set; }
    public int sortingLayer { get; set; }

    private bool isPlaying;
    private float timer;

    public void Play()
    {
        gameObject.SetActive(true);
        timer = 0;
        isPlaying = true;
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= duration)
        {
            isPlaying = false;
            // Cleared before the call, so a replay of the pooled effect does not run it again.
            var finish = OnFinish;
            OnFinish = null;
            if (finish != null)
            {
                finish();
            }
        }
    }

    /// <summary>
    /// Returns the effect to the pool; an unfinished effect drops its OnFinish.
    /// </summary>
    public void DeSpawn()
    {
        isPlaying = false;
        OnFinish = null;
        PoolSpawnManager.Instance.DeSpawn(gameObject);
    }

    /// <summary>
    /// Draws the effect's renderers on sortingLayer, one above the canvas it sits in.
    /// </summary>
    public void SortOrder()
    {
        var order = transform.FindComponentInParents<Canvas>().sortingOrder + 1;
        foreach (var r in GetComponentsInChildren<Renderer>(true))
        {
            r.sortingLayerID = sortingLayer;
            r.sortingOrder = order;
        }
    }
}
