using System.Linq;
using UnityEngine;

namespace Dorrimex.Analysis
{
    /// <summary>
    /// Records analytics events: the arguments after the name are key, value pairs.
    /// </summary>
    public class AnalysisManager : Singleton<AnalysisManager>
    {
        public void Event(string name, params object[] keyValues)
        {
            var param = AnalysisUtil.ParamToDic(keyValues);
            Debug.Log("[Analysis] " + name + " " + string.Join(", ", param.Select(p => p.Key + "=" + p.Value)));
        }
    }

    public static class AnalysisDebug
    {
        public static void Error(string message)
        {
            Debug.LogError("[Analysis] " + message);
        }
    }
}
