/*
 * Searches the executing assembly for types carrying an attribute, inherited ones included, and
 * for a type by full name, which gives null when absent.
 */
using System;
using System.Linq;
using System.Reflection;

public static class TypeExtend
{
    public static Type[] GetTypesIsDefined(this Type attr)
    {
        return Assembly.GetExecutingAssembly().GetTypes().Where(t => t.IsDefined(attr, true)).ToArray();
    }

    public static Type GetTypeByName(this string name)
    {
        return Assembly.GetExecutingAssembly().GetType(name);
    }
}
