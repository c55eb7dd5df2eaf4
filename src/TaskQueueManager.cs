/*
 * Runs asynchronous jobs in named queues, where jobs sharing an id run one after another while
 * different ids progress independently. Enqueue only stores work; Update starts the next job for
 * each idle id, and drained queues are removed on a later Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class TaskQueueManager : Singleton<TaskQueueManager>
{
    class TaskData
    {
        public bool isDoing;
        public string id;
        public Queue<System.Func<Task>> funcs = new Queue<System.Func<Task>>();
    }

    Dictionary<string, TaskData> actions = new Dictionary<string, TaskData>();

    /// <summary>
    /// Ids whose queue drained; removal is deferred to Update so the actions dictionary is never
    /// changed while it is being enumerated.
    /// </summary>
    List<string> removeList = new List<string>();

    public TaskQueueManager()
    {

    }

    public void Enqueue(string id, Func<Task> action)
    {
        if (!actions.ContainsKey(id))
        {
            actions.Add(id, new TaskData() { id = id });
        }

        actions[id].funcs.Enqueue(action);
    }

    /// <summary>
    /// Runs action and then holds the queue for time seconds; for example, enqueuing A with 1 and
    /// then B with 0 under one id starts B at least one second after A.
    /// </summary>
    public void Enqueue(string id, System.Action action, float time)
    {
        Enqueue(id, () => ActionToTask(action, time));
    }

    async Task ActionToTask(System.Action action, float time)
    {
        action();
        await Task.Delay(TimeSpan.FromSeconds(time));
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (actions.Count > 0)
        {
            foreach (var item in actions)
            {
                if (item.Value.funcs.Count > 0 && !item.Value.isDoing)
                {
                    DoAction(item.Value);
                }
            }
        }

        if (removeList.Count > 0)
        {
            foreach (var item in removeList)
            {
                TaskData data;
                // Rechecked because work may have been enqueued under the same id after it was
                // marked for removal.
                if (actions.TryGetValue(item, out data) && data.funcs.Count == 0 && !data.isDoing)
                {
                    actions.Remove(item);
                }
            }
            removeList.Clear();
        }
    }

    /// <summary>
    /// isDoing is set before awaiting so Update does not start a second job for this id in the
    /// meantime.
    /// </summary>
    async void DoAction(TaskData taskData)
    {
        taskData.isDoing = true;
        var func = taskData.funcs.Dequeue();
        await func();
        taskData.isDoing = false;
        if (taskData.funcs.Count == 0)
        {
            removeList.Add(taskData.id);
        }
    }
}
