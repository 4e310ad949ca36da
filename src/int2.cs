using System;

/// <summary>
/// A pair of ints, e.g. a damage box's 1-based order and the count of its group.
/// </summary>
[Serializable]
public struct int2
{
    public static readonly int2 Null = new int2(-1, -1);

    public int x;
    public int y;

    public int2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
