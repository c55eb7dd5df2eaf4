/*
 * ID is localID alone when isGlobalID is set, otherwise type+value+localID joined, e.g. a, b, c
 * gives abc.
 */
using System;
using UnityEngine;

public class IdentityTypeAttribute : Attribute { }

[Serializable]
public struct Identity
{
    public bool isGlobalID;
    public string type;
    public string value;
    public string localID;

    public string ID => isGlobalID ? localID : type + value + localID;
}
