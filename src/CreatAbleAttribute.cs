using System;

/// <summary>
/// Marks a ScriptableObject class whose asset is created from the editor.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class CreatAbleAttribute : Attribute
{
}
