/*
 * Every method body is empty, so calls such as those in ControllerManager.Update record nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Profiling;

public class ProfilerSample
{
	public static void BeginSample(string name)
    {
    }

    public static void BeginSample(string name, UnityEngine.Object targetObject)
    {
    }

    public static void EndSample()
    {
    }
}
