/*
 * Event payload carrying a single time-scale value.
 */
using System;

public class TimeScaleEventArgs : EventArgs
{
    public float timeScale;

    public TimeScaleEventArgs(float timeScale)
    {
        this.timeScale = timeScale;
    }
}
