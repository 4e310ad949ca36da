using System.Collections.Generic;

/// <summary>
/// Array to List where System.Linq is not imported; ExtensionMethods.ToList(Array) cannot infer T.
/// </summary>
public static class ArrayExtension
{
    public static List<T> ToList<T>(this T[] array)
    {
        return new List<T>(array);
    }
}
