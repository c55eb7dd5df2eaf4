using System;
using System.Collections.Generic;
using System.Numerics;
using Dorrimex.Analysis;
using UnityEngine;
using Xunit;

public class SharedTests : GameTest
{
    // Job 28: an analytics event pairs its keys and values and logs them; an odd argument is
    // reported and dropped.
    [Fact]
    public void AnalyticsEventPairsKeysAndValues()
    {
        AnalysisManager.Instance.Event("Purchase", "GoodsID", "item_gem_1", "State", "Show");
        Assert.Contains("[Analysis] Purchase GoodsID=item_gem_1, State=Show", Logs);
        var dic = AnalysisUtil.ParamToDic("Level", 3, "Type");
        Assert.Equal(3, dic["Level"]);
        Assert.Single(dic);
        Assert.Contains("[Analysis] Param should be pair!", Logs);
    }

    // Job 29: each engine log kind reaches its LogReciver handler with the message.
    [Fact]
    public void EngineLogsReachLogReciver()
    {
        var got = new List<string>();
        LogReciver.OnLog = (c, s) => got.Add("Log " + c);
        LogReciver.OnLogWarning = (c, s) => got.Add("Warning " + c);
        LogReciver.OnLogError = (c, s) => got.Add("Error " + c);
        LogReciver.OnLogException = (c, s) => got.Add("Exception " + c);
        Debug.Log("a");
        Debug.LogWarning("b");
        Debug.LogError("c");
        Debug.LogException(new InvalidOperationException("d"));
        Assert.Equal(new[] { "Log a", "Warning b", "Error c", "Exception InvalidOperationException: d" }, got);
        LogReciver.OnLog = LogReciver.OnLogWarning = LogReciver.OnLogError = LogReciver.OnLogException = (c, s) => { };
        Exceptions.Clear();
    }

    // Job 30: NumberToString, Version and TriggerValue as their comments state.
    [Fact]
    public void SharedHelpersAsTheirCommentsState()
    {
        Assert.Equal("999", 999d.NumberToString());
        Assert.Equal("1,000", 1000d.NumberToString());
        Assert.Equal("12.3K", 12345d.NumberToString());
        Assert.Equal("1.23M", 1234567d.NumberToString());
        Assert.Equal("-1.50K", (-1500d).NumberToString(true));
        Assert.Equal("5.00Aa", 5e18.NumberToString());
        Assert.Equal("1.23M", new BigInteger(1234567).NumberToString());
        Assert.Equal("+1,000", new BigInteger(1000).NumberToString(true));
        Assert.Equal("5.00Ab", (BigInteger.Pow(10, 21) * 5).NumberToString());

        Assert.True(new global::Version("1.2") == new global::Version("1.2.0"));
        Assert.True(new global::Version("1.10") > new global::Version("1.9"));
        var version = new global::Version("1.2.9");
        version.AddLast(1);
        Assert.Equal("1.2.10", version.ToString());

        var value = new TriggerValue<int>(1);
        var changes = new List<string>();
        Action<int, int> onChange = (a, b) => changes.Add(a + ">" + b);
        value.OnValueChange += onChange;
        value.OnValueChange += onChange;
        value.Value = 1;
        value.Value = 2;
        value.Setter = v => v * 10;
        value.Value = 3;
        value.OnValueChange -= onChange;
        value.Value = 4;
        Assert.Equal(new[] { "1>2", "2>30" }, changes);
        Assert.Equal(40, (int)value);
        // A reference-type value starts from null, and a listener may be removed before any was added.
        var text = new TriggerValue<string>("a");
        text.OnValueChange -= (a, b) => { };
        Assert.Equal("a", text.Value);

        // A grid updated to no entries hides the ones it showed.
        var grid = new GameObject("grid").transform;
        new GameObject("item").transform.SetParent(grid);
        new GameObject("view").AddComponent<View>().UpdateGrid(grid, null, 0, (i, item) => { });
        Assert.False(grid.GetChild(0).gameObject.activeSelf);
    }
}
