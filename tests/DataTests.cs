using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa;

[Collection("Engine")]
public class DataTests
{
    /// <summary>
    /// A GUID folder name gives each call a save location of its own.
    /// </summary>
    static void NewSave()
    {
        StandIn.DataPath = Path.Combine(Path.GetTempPath(), "data-tests-" + Guid.NewGuid().ToString("N"));
        StandIn.Reset();
    }

    /// <summary>
    /// Each call builds a new GameData and reads the tables and save again, so a second Load sees
    /// what the first one saved.
    /// </summary>
    static GameData Load()
    {
        GameData gameData = new GameObject("GameData").AddComponent<GameData>();
        gameData.Init();
        return gameData;
    }

    [Fact]
    public void ShippedTablesLoadAndEveryIdTheCodeFollowsResolves()
    {
        NewSave();
        GameData gd = Load();
        Assert.Equal("1001", gd.profileDictionary["0"].GameLevel);
        Assert.Equal("-1", gd.stageDataDictionary["2000"].SecondWave[0]);
        // Quality q covers ids tierStart[q] to tierStart[q+1]-1: quality 0 is 100-101, quality 1
        // is 102-105, and so on up to quality 4 at 120-124.
        int[] tierStart = { 100, 102, 106, 113, 120, 125 };
        for (int i = 0; i < 25; i++)
        {
            MonsterData monster = gd.monsterDataList[i];
            Assert.Equal((100 + i).ToString(), monster.Id);
            Assert.InRange(100 + i, tierStart[monster.quality], tierStart[monster.quality + 1] - 1);
            // An NPC id is its monster id plus "01", so monster 100 is NPC 10001.
            Assert.Equal(monster.Id, gd.nPCDataDictionary[monster.Id + "01"].characterId);
            // Only quality-4 monsters have a skill, and every quality but 0 has a compose entry.
            Assert.Equal(monster.quality == 4, monster.Skill != "-1");
            Assert.Equal(monster.quality > 0, gd.composeDataDictionary.ContainsKey(monster.Id));
            foreach (string attackId in new[] { monster.attackId1, monster.attackId2, monster.Skill }.Where(id => id != "-1"))
            {
                AttackData attack = gd.attackDataDictionary[attackId];
                // Enum.Parse throws when the animation name is no AnimationState member, which
                // fails the test.
                Enum.Parse<ZendaRa.StrategyGameKit.AnimationState>(attack.AnimationName);
                // Follows each segment to its projectile, splits its damage boxes on '|', and
                // checks each box's buffs, where "-1" means none.
                foreach (string box in attack.Segments.SelectMany(id => gd.projectileDataDictionary[id].damageBoxs.Split('|')))
                {
                    Assert.All(gd.damageBoxDataDictionary[box].buffId.Split('|'), buff => Assert.True(buff == "-1" || gd.buffDataDictionary.ContainsKey(buff)));
                }
            }
        }
        foreach (StageData stage in gd.stageDataList)
        {
            // A stage needs at least one comma-separated map entry per wave.
            Assert.True(stage.Map.Split(',').Length >= stage.WaveCount);
            foreach (string npcId in stage.FirstWave.Concat(stage.SecondWave).Concat(stage.ThirdWave).Where(id => id != "-1"))
            {
                // Waves spawn only NPCs whose monster is below quality 4.
                Assert.True(gd.monsterDataDictionary[gd.nPCDataDictionary[npcId].characterId].quality < 4);
            }
        }
        Assert.Equal(new[] { "1001", "1002", "1003" }, gd.chapterDataList[0].chapterList);
        // Stage 1002 leads to a stage whose NextLevel is "-1", the end of the chain.
        Assert.Equal("-1", gd.stageDataDictionary[gd.stageDataDictionary["1002"].NextLevel].NextLevel);
        Assert.All(gd.rechargeDataList.Take(6), recharge => Assert.NotNull(gd.iapProductDictionary[recharge.rechargeId]));
        Assert.Equal(7, gd.signInDataList.Count);
        Assert.Equal(12, gd.globalDataDictionary["10"].value.Length);
        Assert.All(new[] { "11001", "11002", "11005", "15001", "16001", "17001" }, id => Assert.NotNull(gd.guideDataDictionary[id]));
    }

    [Fact]
    public void ProfileChangesSurviveAReloadOfTheTables()
    {
        NewSave();
        Profile profile = Load().profileList[0];
        profile.Coins += 5;
        profile.AlreadyOwnedMonster = profile.AlreadyOwnedMonster.Add("102");
        profile.BattleMonster = new string[0];
        profile.GameLevel = "1002";

        Profile reloaded = Load().profileDictionary["0"];
        // The shipped profile starts at 1000 coins, so 1005 shows that the edit was saved without
        // any save call in this test.
        Assert.Equal(1005, reloaded.Coins);
        Assert.Equal(new[] { "100", "101", "102" }, reloaded.AlreadyOwnedMonster);
        // An empty team comes back as one empty id, which the home menu turns into an empty array.
        Assert.Equal(new[] { "" }, reloaded.BattleMonster);
        Assert.Equal("1002", reloaded.GameLevel);
        Assert.Equal("0", reloaded.EndlessScore);
    }

    [Fact]
    public void SettingCoinsPostsGoldRefresh()
    {
        NewSave();
        Profile profile = Load().profileList[0];
        object sender = null;
        EventHandler listener = (s, e) => sender = s;
        Singleton<XJEventManager>.Instance.AddListener("GoldRefresh", listener);
        profile.Coins -= 1;
        Singleton<XJEventManager>.Instance.RemoveListener("GoldRefresh", listener);
        // The profile itself is the sender of GoldRefresh; the listener is removed before the
        // assert, so it does not outlive the test.
        Assert.Same(profile, sender);
    }

    [Fact]
    public void ARepeatedIdThrowsWhenTheLookupIsBuilt()
    {
        // Both rows share id 1001: building them succeeds, and only ToDictionary throws, with
        // ArgumentException for the repeated key.
        var rows = new[] { "1001\t0\t1\t10001\t-1\t-1\t100\t-1", "1001\t0\t1\t10101\t-1\t-1\t50\t-1" }.Select(line => new StageData(line)).ToList();
        Assert.Throws<ArgumentException>(() => rows.ToDictionary(dd => dd.Id, dd => dd));
    }

    [Fact]
    public void DottedDecimalsLoadTheSameUnderACommaDecimalCulture()
    {
        NewSave();
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so parsing by the current culture would misread
        // "1.5"; finally puts the old culture back.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            GameData gd = Load();
            Assert.Equal(1.5f, gd.attackDataDictionary["1001"].Cd);
            Assert.Equal(1.5f, gd.monsterDataDictionary["100"].speedwarning);
            Assert.Equal(0.5f, gd.nPCDataDictionary["10001"].dropChance);
            Assert.Equal(0.1f, gd.damageBoxDataDictionary["100111"].duration);
            Assert.Equal(new Vector2(0.5f, 0.5f), gd.projectileDataDictionary["10011"].projectileBoxSize);
            Assert.Equal(0.5f, gd.globalDataDictionary["10"].value[4]);
            Assert.Equal(1.5f, new AIData("1\t1\t0.5\t1\t0.5\t1.5\tAttack").dodgeDistancemax);
            Assert.Equal(2.5f, new BuffData("1\t4\t0.5\t2.5\t0.5\t-1").duration);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ARowEndingInEmptyCellsKeepsThem()
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "GameData", "TableData", "GuideData.txt");
        string shipped = File.ReadAllText(file);
        try
        {
            // The appended row ends in a tab and then a carriage return and line feed, so its last
            // cell is empty but must still count as a column; finally writes the shipped text
            // back.
            File.WriteAllText(file, shipped.TrimEnd() + "\n19001\t-1\t0\t0\t0\t-1\t-1\t1\t\t-1\t1\t0\t0\t0\t1\t0\t150\t0\t6001\t0\t\r\n");
            NewSave();
            GuideDataManager.GenerateData(out _, out var dictionary);
            Assert.False(dictionary["19001"].haveAMask);
            Assert.True(dictionary["19001"].isMaskOpaque);
        }
        finally
        {
            File.WriteAllText(file, shipped);
            StandIn.Reset();
        }
    }

    [Fact]
    public void ARowShortOfItsLastCellThrows()
    {
        NewSave();
        // A row that lacks its last cell, tab and all, is short of a column.
        Assert.Throws<IndexOutOfRangeException>(() => new Profile("0\t1000\t100|101\t10001\t1001\t0\t4\t".Trim()));
        Assert.Throws<IndexOutOfRangeException>(() => new StageData("1001\t0\t1\t10001\t-1\t-1\t100\t".Trim()));
    }
}
