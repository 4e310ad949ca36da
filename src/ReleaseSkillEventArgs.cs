using System;

/// <summary>
/// Release skill event arg.
/// </summary>
public class ReleaseSkillEventArgs : EventArgs
{
    /// <summary>
    /// npcId is stored as given, with no check for null.
    /// </summary>
    public ReleaseSkillEventArgs(string npcId)
    {
        NpcId = npcId;
    }

    public string NpcId { get; set; }
}
