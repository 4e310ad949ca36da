using UnityEngine;

public class FlagsEnumAttribute : PropertyAttribute
{
    public string heatFoods;

    public FlagsEnumAttribute(string label)
    {
        heatFoods = label;
    }

    public FlagsEnumAttribute()
    {
        
    }

}
