/*
 * Maps ID strings to handlers so code can await the GameObject for an ID before it is registered.
 * Get and Register both create the handler on demand, and registration completes the awaited task.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;

public class IdentityManager : Singleton<IdentityManager>
{
    public class HandlerData
    {
        public GameObject obj;
        public TaskCompletionSource<GameObject> taskCompletion = new TaskCompletionSource<GameObject>();

        public void SetResult(GameObject gameObject)
        {
            // A completed task cannot be completed again, so a fresh one is made. Earlier awaiters
            // keep the first object and later Get calls see the new one.
            if (taskCompletion.Task.IsCompleted)
            {
                taskCompletion = new TaskCompletionSource<GameObject>();
            }
            obj = gameObject;
            taskCompletion.SetResult(gameObject);
        }
    }

    private Dictionary<string, HandlerData> datas = new Dictionary<string, HandlerData>();

    public void RegisterIdentity(Identity identity, GameObject gameObject)
    {
        var handler = GetHandler(identity.ID);
        handler.SetResult(gameObject);
    }
    public void RegisterIdentity(string identity, GameObject gameObject)
    {
        var handler = GetHandler(identity);
        handler.SetResult(gameObject);
    }

    /// <summary>
    /// Removes the handler. A task taken before removal is not completed by a later registration,
    /// which goes to a new handler.
    /// </summary>
    public void DeregisterIdentity(Identity identity)
    {
        if (datas.ContainsKey(identity.ID))
        {
            datas.Remove(identity.ID);
        }
    }

    public HandlerData GetHandler(string identity)
    {
        if (!datas.ContainsKey(identity))
        {
            datas.Add(identity, new HandlerData());
        }

        return datas[identity];
    }

    public Task<GameObject> Get(Identity identity)
    {
        return GetHandler(identity.ID).taskCompletion.Task;
    }
    public Task<GameObject> Get(string identity)
    {
        return GetHandler(identity).taskCompletion.Task;
    }
}
