/*
 * A PropertyAttribute for fields or methods that records an enum Type.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
public class EnumActionAttribute : PropertyAttribute
{
    public Type enumType;
    public EnumActionAttribute(Type enumType)
    {
        this.enumType = enumType;
    }
}
