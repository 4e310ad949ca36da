/*
 * Event payload describing a death: the character who died, its team, and the killer once
 * assigned.
 */
using System;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Death event arguments.
/// </summary>
public class DeathEventArgs : EventArgs
{
    public DeathEventArgs()
    {
    }

    public DeathEventArgs(Character character, TeamType teamType)
    {
        Character = character;
        TeamType = teamType;
    }

    public DeathEventArgs(TeamType teamType)
    {
        TeamType = teamType;
    }

    /// <summary>
    /// No constructor sets this, so it stays null unless assigned afterwards.
    /// </summary>
    public Character Killer { get; set; }

    public Character Character { get; set; }

    public TeamType TeamType { get; set; }
}
