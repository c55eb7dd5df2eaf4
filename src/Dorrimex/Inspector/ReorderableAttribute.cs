using System;

namespace Dorrimex.Inspector
{
    /// <summary>
    /// Marks a list field to be drawn as a reorderable list in the editor's inspector. Nothing reads
    /// it at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReorderableAttribute : Attribute
    {
    }
}
