using System;
using System.IO;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

[Collection("Engine")]
public class Scratch_fightA
{
    static void Fight(string name, string stage, GameMode mode, string[] team, float seconds)
    {
        var w = new StreamWriter("/tmp/fightA_scratch_" + name + ".txt");
        var old = Console.Out;
        Console.SetOut(w);
        try
        {
            HomeStartTests.StartHomeScene(1f);
            GameData.Instance.profileList[0].BattleMonster = team;
            MonsterCraftGameData.Instance.currentStageId = stage;
            MonsterCraftGameData.Instance.currentGameMode = mode;
            PlayerPrefs.SetInt("CurrentFightStageID", int.Parse(stage));
            Singleton<SMSceneManager>.Instance.LoadScreen("FightScene");
            for (float t = 0; t < seconds; t += 2)
            {
                StandIn.Run(2);
                var ml = MonsterLoader.Instance;
                Console.WriteLine($"t={t + 2} players={ml?.PlayerTeamList.Count} enemies={ml?.OpponentTeamList.Count} top={Singleton<ContextManager>.Instance.PeekOrNull()?.GetType().Name}");
                if (ml != null)
                    foreach (var c in ml.PlayerTeamList) Console.WriteLine($"   P {c.name} {c.transform.position} hp={c.Blood} mv={c.CurrentMovement?.GetType().Name}");
                if (ml != null)
                    foreach (var c in ml.OpponentTeamList) Console.WriteLine($"   E {c.name} {c.transform.position} hp={c.Blood} mv={c.CurrentMovement?.GetType().Name}");
            }
        }
        finally { Console.SetOut(old); w.Close(); }
    }

    [Fact] public void S4()
    {
        var w = new StreamWriter("/tmp/fightA_scratch_skill.txt");
        var old = Console.Out;
        Console.SetOut(w);
        try
        {
            HomeStartTests.StartHomeScene(1f);
            GameData.Instance.profileList[0].BattleMonster = new[] { "12001", "12101", "12201" };
            MonsterCraftGameData.Instance.currentStageId = "1003";
            MonsterCraftGameData.Instance.currentGameMode = GameMode.MainMission;
            Singleton<SMSceneManager>.Instance.LoadScreen("FightScene");
            for (float t = 0; t < 60; t += 0.5f)
            {
                StandIn.Run(0.5f);
                var panel = GameObject.Find("UIRoot").transform.Find("FightSceneView/skillPanel");
                if (panel != null)
                    for (int i = 0; i < panel.childCount; i++)
                    {
                        var b = panel.GetChild(i).GetComponentInChildren<UnityEngine.UI.Button>();
                        if (b != null && b.gameObject.activeInHierarchy && b.interactable) { Console.WriteLine($"t={t} click skill {i}"); StandIn.Click(b.gameObject); }
                    }
                var ml = MonsterLoader.Instance;
                if (ml == null) continue;
                foreach (var c in ml.OpponentTeamList)
                    if (c.BuffList != null && c.BuffList.Count > 0 || c.CurrentMovement is DizzyMovement)
                        Console.WriteLine($"t={t} E {c.name} hp={c.Blood} mv={c.CurrentMovement?.GetType().Name} buffs={string.Join(",", c.BuffList.ConvertAll(b => b.GetType().Name))}");
                Console.WriteLine($"t={t} P={ml.PlayerTeamList.Count} E={ml.OpponentTeamList.Count} top={Singleton<ContextManager>.Instance.PeekOrNull()?.GetType().Name} ts={string.Join(",", ml.OpponentTeamList.ConvertAll(c => c.TimeScale))}");
            }
        }
        finally { Console.SetOut(old); w.Close(); }
    }

    [Fact] public void S1() => Fight("weak", "1001", GameMode.MainMission, new[] { "10001" }, 60);
    [Fact] public void S2() => Fight("strong3", "1003", GameMode.MainMission, new[] { "12001", "12101", "12201", "12301", "12401" }, 120);
    [Fact] public void S3() => Fight("endless", "2000", GameMode.Endless, new[] { "12001", "12101", "11301" }, 90);
}
