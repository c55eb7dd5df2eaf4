using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public enum TestEvent
{
    Ping,
    Other,
}

public class ListenerBase : GameBehaviour
{
    public List<string> calls = new List<string>();

    [ListenEventType(TestEvent.Ping, -10)]
    void Inherited()
    {
        calls.Add("base");
    }
}

public class Listener : ListenerBase
{
    public bool stop;

    [ListenEventType(TestEvent.Ping, int.MaxValue)]
    void First(int value, string text = "none", float missing = 0)
    {
        calls.Add("first " + value + " " + text + " " + missing);
    }

    [ListenEventType(TestEvent.Ping, 1)]
    [ListenEvent("Ping")]
    bool Stopper()
    {
        calls.Add("stopper");
        if (stop)
        {
            eventListener.DeRegister();
        }
        return stop;
    }

    [ListenAllEvent(typeof(TestEvent))]
    void All()
    {
        calls.Add("all");
    }
}

public class FrameworkTests : GameTest
{
    // The dispatch rules the jobs rest on: registration at Awake (once, though called again),
    // private and inherited handlers, priority order, arguments fitted by position, the bool stop,
    // removal inside a handler, string keys, and destroyed listeners.
    [Fact]
    public void DispatchFollowsListeningRules()
    {
        StartGame();
        var listener = new GameObject("Listener").AddComponent<Listener>();
        listener.RegisterEvent();

        Dispatch(TestEvent.Ping, 3, "x", 1.5f, "extra");
        Assert.Equal(new[] { "first 3 x 1.5", "stopper", "all", "base" }, listener.calls);

        listener.calls.Clear();
        listener.stop = true;
        Dispatch(TestEvent.Ping, 4);
        Assert.Equal(new[] { "first 4 none 0", "stopper" }, listener.calls);

        listener.calls.Clear();
        Dispatch(TestEvent.Ping, 5);
        Dispatch("Ping");
        Assert.Empty(listener.calls);

        var other = new GameObject("Other").AddComponent<Listener>();
        Dispatch(TestEvent.Other);
        Assert.Equal(new[] { "all" }, other.calls);
        Object.Destroy(other.gameObject);
        Dispatch(TestEvent.Other);
        Assert.Single(other.calls);
    }

    // A dispatched InputEvent reaches a controller's private handler with its arguments:
    // a guide buy places a level 1 element on the table without charge.
    [Fact]
    public void InputEventReachesController()
    {
        StartGame();
        var money = Model<StateModel>().CurrentMoney.Value;
        Dispatch(InputEvent.BuyElement, 1, StoreModel.BuyType.Guide);
        Player.Frame(Player.FrameTime);
        Assert.Contains(Model<GameModel>().tableElements.Values, e => e.Level == 1);
        Assert.Equal(money, Model<StateModel>().CurrentMoney.Value);
    }

    // Save and load restore the bare [Serialize] fields under their own names and mark loaded models.
    [Fact]
    public void SaveRoundTripRestoresModels()
    {
        StartGame();
        var gameModel = Model<GameModel>();
        gameModel.MaxElementLevel = 7;
        Dispatch(InputEvent.BuyElement, 1, StoreModel.BuyType.Guide);
        Player.Frame(Player.FrameTime);
        var guid = gameModel.tableElements.Keys.Single();
        Model<GuideModel>().FinishGuide("StartGuide");
        SerializeManager.Instance.SaveData();

        StartGame();
        var loaded = Model<GameModel>();
        Assert.NotSame(gameModel, loaded);
        Assert.True(loaded.isLoadData);
        Assert.Equal(7, loaded.MaxElementLevel);
        Assert.Equal(guid, loaded.tableElements[guid].guid);
        Assert.Equal(gameModel.tableSlots.Count, loaded.tableSlots.Count);
    }
}
