/*
 * Attribute for enums or fields that carries a display label and an int order array; the
 * one-argument constructor leaves order empty.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field)]
public class EnumLabelAttribute : PropertyAttribute
{

    public string label;
    public int[] order = new int[0];

    public EnumLabelAttribute(string label)
    {
        this.label = label;
    }

    public EnumLabelAttribute(string label, params int[] order)
    {
        this.label = label;
        this.order = order;
    }

}
