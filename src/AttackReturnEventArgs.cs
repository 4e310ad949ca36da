/*
 * Event payload listing the characters damaged by one attack; the list starts null.
 */
using System;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;

public class AttackReturnEventArgs : EventArgs
{
    public List<ZendaRa.StrategyGameKit.Character> ThisAttackDamagedCharacterList;

    public AttackReturnEventArgs()
    {
    }
}
