using System;

/// <summary>
/// Skin change event arguments.
/// </summary>
public class SkinChangeEventArgs : EventArgs
{
    public string eventName;

    /// <summary>
    /// eventName is stored as given, with no check for null.
    /// </summary>
    public SkinChangeEventArgs(string eventName)
    {
        this.eventName = eventName;
    }
}
