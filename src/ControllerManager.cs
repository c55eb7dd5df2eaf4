/*
 * Creates one instance of every Controller subclass at Init and ticks them all each Update, with
 * time scaled by TimeScale.
 */
using System;
using System.Collections.Generic;


public class ControllerManager : Singleton<ControllerManager>
{
    public float TimeScale { get;  set; } = 1.0f;
    Dictionary<Type, Controller> controllers;
    public override void Init()
    {
        base.Init();
        CreateControllers();
    }

    private void CreateControllers()
    {
        controllers = new Dictionary<Type, Controller>();
        var controllerTypes = GameManager.GetSubTypes<Controller>();
        foreach (var controllerType in controllerTypes)
        {
            // Each subclass needs a public parameterless constructor, or Activator.CreateInstance
            // throws.
            var controller = Activator.CreateInstance(controllerType) as Controller;
            controllers.Add(controllerType, controller);
            controller.Init();
        }
    }

    public Controller GetController<T>() where T : Controller
    {
        var type = typeof(T);
        // A type that is not registered throws KeyNotFoundException from the indexer.
        return controllers[type];
    }

    public override void Update(float deltaTime)
    {
        foreach (var controller in controllers.Values)
        {
            ProfilerSample.BeginSample(controller.GetType().Name);
            // With TimeScale 2, a 0.033 s frame reaches controllers as 0.066 s; a TimeScale of 0
            // passes zero.
            controller.Update(deltaTime * TimeScale);
            ProfilerSample.EndSample();
        }
    }
}
