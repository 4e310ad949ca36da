/*
 * Holds one chapter row: an Id, an array decoded by TableUtil from the second cell, gold and
 * diamond rewards, and a map string, read by cell position.
 */
using System;
using UnityEngine;
using ZendaRa;

public class ChapterData : ZendaRaObject
{
    public string Id;
    public string[] chapterList;
    public int goldReward;
    public int diamondReward;
    public string map;
    public ChapterData() { }
    public ChapterData(string line)
    {
        var values = line.Split('\t');
        Id = values[0];
        chapterList = TableUtil.LoadStringArray(values[1]);
        goldReward = int.Parse(values[2]);
        diamondReward = int.Parse(values[3]);
        map = values[4];
    }
}
