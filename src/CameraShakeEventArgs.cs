/*
 * Event payload carrying one damage box id; the empty constructor leaves it null.
 */
using UnityEngine;
using System;

public class CameraShakeEventArgs : EventArgs
{
    public string DamageBoxId;

    public CameraShakeEventArgs(string DamageBoxId)
    {
        this.DamageBoxId = DamageBoxId;
    }

    public CameraShakeEventArgs()
    {
    }
}
