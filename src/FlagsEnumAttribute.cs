/*
 * Unity property attribute that tags a serialized field with an optional display label.
 */
using UnityEngine;

public class FlagsEnumAttribute : PropertyAttribute
{
    public string label;

    public FlagsEnumAttribute(string label)
    {
        this.label = label;
    }

    public FlagsEnumAttribute()
    {
        
    }

}
