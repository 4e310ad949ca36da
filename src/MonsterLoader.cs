/*
 * Spawns both teams for a stage from game data and moves the fight through its enemy waves. Init
 * builds 12 spawn slots per side, reads the player roster and the stage's waves, then spawns the
 * first enemy wave and the player team. Each spawn takes a pooled prefab, gives it a battle-line
 * layer by slot, adds it to a team list and calls Monster.Init. "CHARACTER_DEAD" events remove
 * monsters from those lists. An empty opponent list heals the players and starts the next wave, or
 * wins the stage once no wave is left. An empty player list fails the stage. Endless mode steps
 * through stage ids instead of waves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using Spine;
using DG.Tweening;
using ZendaRa.StrategyGameKit;

public class MonsterLoader : MonoBehaviour
{
    /// <summary>
    /// Set on enable and cleared on disable.
    /// </summary>
    public static MonsterLoader Instance;
    public List<Character> OpponentTeamList
    {
        get;
        protected set;
    }

    public List<Character> PlayerTeamList
    {
        get;
        protected set;
    }

    public GameObject plan;
    string currentStageId;
    /// <summary>
    /// Numeric form of the stage id; Endless mode advances it after each wave.
    /// </summary>
    int nextStageId;
    /// <summary>
    /// Layer numbers from Layer, used both as GameObject layers and cast to LayerMask.
    /// </summary>
    int battleLine1;
    int battleLine2;
    int battleLine3;

    /// <summary>
    /// Slot i is where the i-th entry of a roster or wave spawns; ReQueue reuses the player slots.
    /// </summary>
    List<Vector3> playerMonsterBornPosList;
    List<Vector3> enemyMosterBornPosList;

    List<string> playerMonsterList;
    List<string> enemyMonsterList1;
    List<string> enemyMonsterList2;
    List<string> enemyMonsterList3;
    int wave;
    CharacterData characterData;

    /// <summary>
    /// Maps wave index to enemy ids. Key 0 is always present; keys 1 and 2 exist only when those
    /// waves exist.
    /// </summary>
    Dictionary<int, List<string>> enemyDictionary;

    /// <summary>
    /// Starts at 1; each spawn uses it as InstanceId and then increments it.
    /// </summary>
    int totalCount;

    /// <summary>
    /// Running hp totals pushed to FightSceneView after each spawn batch, then cleared.
    /// </summary>
    int playerMonstersTotalBlood;
    int opponentMonstersTotalBlood;

    void OnEnable()
    {
        Instance = this;
    }
    void OnDisable()
    {
        Instance = null;
        Singleton<XJEventManager>.Instance.RemoveListener("CHARACTER_DEAD", OnCharacterDead);
    }

    /// <summary>
    /// Subscribes to deaths here; OnDisable unsubscribes. int.Parse throws if the stage id is not
    /// numeric.
    /// </summary>
    public void Init(string stageId)
    {
        Singleton<XJEventManager>.Instance.AddListener("CHARACTER_DEAD", OnCharacterDead);

        currentStageId = stageId;
        nextStageId = int.Parse(currentStageId);
        playerMonstersTotalBlood = 0;
        opponentMonstersTotalBlood = 0;

        battleLine1 = Layer.BattleLine1;
        battleLine2 = Layer.BattleLine2;
        battleLine3 = Layer.BattleLine3;

        totalCount = 1;

        PlayerTeamList = new List<Character>();
        OpponentTeamList = new List<Character>();

        playerMonsterBornPosList = new List<Vector3>();
        enemyMosterBornPosList = new List<Vector3>();

        playerMonsterList = new List<string>();
        enemyMonsterList1 = new List<string>();
        enemyMonsterList2 = new List<string>();
        enemyMonsterList3 = new List<string>();
        enemyDictionary = new Dictionary<int, List<string>>();

        // The offset arrays are indexed 0 to 11, so each needs at least 12 entries. Each y array
        // is used as a [min, max] range for Random.Range.
        var xOffsetArray1 = GameData.Instance.globalDataDictionary["10"].value;
        var xOffsetArray2 = GameData.Instance.globalDataDictionary["11"].value;
        var yArray1 = GameData.Instance.globalDataDictionary["12"].value;
        var yArray2 = GameData.Instance.globalDataDictionary["13"].value;
        var yArray3 = GameData.Instance.globalDataDictionary["14"].value;
        // Slots 0-3 use the yArray2 range. Slots 4-11 alternate: even i gives slots 4, 6, 8 and 10
        // with yArray1, and odd i gives slots 5, 7, 9 and 11 with yArray3. For example, i = 3
        // gives slot 7, offset xOffsetArray1[7] and a y from yArray3. Player slots lie at
        // PlayerBornPointX minus the offset.
        for (int i = 0; i < 4; i++)
        {
            playerMonsterBornPosList.Add(new Vector3(FightSceneManager.Instance.PointConfig[0].PlayerBornPointX - xOffsetArray1[i], Random.Range(yArray2[0], yArray2[1]), 0));
        }

        for (int i = 0; i < 8; i++)
        {
            switch (i % 2)
            {
                case 0:
                    playerMonsterBornPosList.Add(new Vector3(FightSceneManager.Instance.PointConfig[0].PlayerBornPointX - xOffsetArray1[i + 4], Random.Range(yArray1[0], yArray1[1]), 0));
                    break;
                case 1:
                    playerMonsterBornPosList.Add(new Vector3(FightSceneManager.Instance.PointConfig[0].PlayerBornPointX - xOffsetArray1[i + 4], Random.Range(yArray3[0], yArray3[1]), 0));
                    break;
            }
        }

        // Enemy slots mirror the player ones by adding the offset to EnemyBornPointX.
        for (int i = 0; i < 4; i++)
        {
            enemyMosterBornPosList.Add(new Vector3(FightSceneManager.Instance.PointConfig[0].EnemyBornPointX + xOffsetArray2[i], Random.Range(yArray2[0], yArray2[1]), 0));
        }

        for (int i = 0; i < 8; i++)
        {
            switch (i % 2)
            {
                case 0:
                    enemyMosterBornPosList.Add(new Vector3(FightSceneManager.Instance.PointConfig[0].EnemyBornPointX + xOffsetArray2[i + 4], Random.Range(yArray1[0], yArray1[1]), 0));
                    break;
                case 1:
                    enemyMosterBornPosList.Add(new Vector3(FightSceneManager.Instance.PointConfig[0].EnemyBornPointX + xOffsetArray2[i + 4], Random.Range(yArray3[0], yArray3[1]), 0));
                    break;
            }
        }

        playerMonsterList = GameData.Instance.profileList[0].BattleMonster.ToList();
        enemyMonsterList1 = GameData.Instance.stageDataDictionary[currentStageId].FirstWave.ToList();
        enemyMonsterList2 = GameData.Instance.stageDataDictionary[currentStageId].SecondWave.ToList();
        enemyMonsterList3 = GameData.Instance.stageDataDictionary[currentStageId].ThirdWave.ToList();
        enemyDictionary.Add(0, enemyMonsterList1);
        // A wave whose first id is "-1" is treated as absent and gets no dictionary entry.
        if (enemyMonsterList2 != null && enemyMonsterList2[0] != "-1")
        {
            enemyDictionary.Add(1, enemyMonsterList2);
        }
        if (enemyMonsterList3 != null && enemyMonsterList3[0] != "-1")
        {
            enemyDictionary.Add(2, enemyMonsterList3);
        }
        // wave must be 0 here, because CreateEnemyMonster reads enemyDictionary[wave] and then
        // increments it.
        wave = 0;
        CreateEnemyMonster();
        CreatePlayerMonster();
    }

    /// <summary>
    /// In Endless mode, a missing nextStageId steps back one, and the FirstWave of that stage
    /// spawns. The id then advances but steps back if the next stage is missing, so the last stage
    /// repeats. For example, with 30 as the highest id, 30 spawns, 31 is missing, so 30 is kept. In
    /// other modes the current wave spawns and wave advances.
    /// </summary>
    public void CreateEnemyMonster()
    {
        List<string> enemyMonsterList;
        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.Endless)
        {

            if (!GameData.Instance.stageDataDictionary.ContainsKey(nextStageId.ToString()))
            {
                nextStageId--;
            }
            enemyMonsterList1 = GameData.Instance.stageDataDictionary[nextStageId.ToString()].FirstWave.ToList();
            int countNum1 = enemyMonsterList1.Count;
            for (int i = 0; i < countNum1; i++)
            {
                opponentMonstersTotalBlood = opponentMonstersTotalBlood + GameData.Instance.nPCDataDictionary[enemyMonsterList1[i]].hp;
                characterData = GameDataUtil.NPCData2CharacterData(GameData.Instance.nPCDataDictionary[enemyMonsterList1[i]]);

                if (i < 4)
                {
                    CreateOneCharacter(characterData, TeamType.Opponent, enemyMosterBornPosList[i], battleLine2);
                }
                else
                {
                    switch (i % 2)
                    {
                        case 0:
                            CreateOneCharacter(characterData, TeamType.Opponent, enemyMosterBornPosList[i], battleLine1);
                            break;
                        case 1:
                            CreateOneCharacter(characterData, TeamType.Opponent, enemyMosterBornPosList[i], battleLine3);
                            break;
                    }
                }
            }
            FightSceneView.Instance.EnemyBlood = opponentMonstersTotalBlood;
            opponentMonstersTotalBlood = 0;
            nextStageId++;
            if (!GameData.Instance.stageDataDictionary.ContainsKey(nextStageId.ToString()))
            {
                nextStageId--;
            }
            MonsterCraftGameData.Instance.currentStageId = nextStageId + string.Empty;
        }

        else
        {
            int containNum = enemyDictionary[wave].Count;
            enemyMonsterList = enemyDictionary[wave];
            for (int i = 0; i < containNum; i++)
            {
                opponentMonstersTotalBlood = opponentMonstersTotalBlood + GameData.Instance.nPCDataDictionary[enemyMonsterList[i]].hp;
                characterData = GameDataUtil.NPCData2CharacterData(GameData.Instance.nPCDataDictionary[enemyMonsterList[i]]);
                if (i < 4)
                {
                    CreateOneCharacter(characterData, TeamType.Opponent, enemyMosterBornPosList[i], battleLine2);
                }
                else
                {
                    switch (i % 2)
                    {
                        case 0:
                            CreateOneCharacter(characterData, TeamType.Opponent, enemyMosterBornPosList[i], battleLine1);
                            break;
                        case 1:
                            CreateOneCharacter(characterData, TeamType.Opponent, enemyMosterBornPosList[i], battleLine3);
                            break;
                    }
                }
            }
            FightSceneView.Instance.EnemyBlood = opponentMonstersTotalBlood;
            opponentMonstersTotalBlood = 0;
            wave++;
        }
    }

    /// <summary>
    /// Spawns the roster with the same slot and line rules as enemies and sets MyBlood to the
    /// team's total hp.
    /// </summary>
    void CreatePlayerMonster()
    {
        for (int i = 0; i < playerMonsterList.Count; i++)
        {
            playerMonstersTotalBlood = playerMonstersTotalBlood + GameData.Instance.nPCDataDictionary[playerMonsterList[i]].hp;
            characterData = GameDataUtil.NPCData2CharacterData(GameData.Instance.nPCDataDictionary[playerMonsterList[i]]);
            if (i < 4)
            {
                CreateOneCharacter(characterData, TeamType.Player, playerMonsterBornPosList[i], battleLine2);
            }
            else
            {
                switch (i % 2)
                {
                    case 0:
                        CreateOneCharacter(characterData, TeamType.Player, playerMonsterBornPosList[i], battleLine1);
                        break;
                    case 1:
                        CreateOneCharacter(characterData, TeamType.Player, playerMonsterBornPosList[i], battleLine3);
                        break;
                }
            }
        }
        FightSceneView.Instance.MyBlood = playerMonstersTotalBlood;
        playerMonstersTotalBlood = 0;
    }

    /// <summary>
    /// The prefab, name and Init data come from the characterData field, which each caller sets
    /// just before the call; cd is used only for the opponent's hp.
    /// </summary>
    void CreateOneCharacter(CharacterData cd, TeamType teamType, Vector3 bornPosition, int layer)
    {
        GameObject monster = ResourceManager.Instance.GetObjectFromPool("Prefab/Character/" + characterData.monsterData.resourceFileName, true, 4, typeof(Character), false);
        monster.SetActive(true);
        monster.transform.position = bornPosition;
        Character newMonster = monster.GetComponent<Character>();
        // The same layer number goes into currLayerMask and into the GameObject layer.
        newMonster.currLayerMask = (LayerMask)layer;
        newMonster.BornPosition = monster.transform.position;

        if (teamType == TeamType.Player)
        {
            // The name uses totalCount + 1 while InstanceId uses totalCount, so the first spawn
            // has InstanceId 1 and the name "No.2".
            monster.name = "Player" + characterData.monsterData.name + " - No." + (totalCount + 1);
            monster.layer = layer;
            newMonster.FacingDirection = 1;
            PlayerTeamList.Add(newMonster);
        }
        else
        {
            monster.name = "Enemy" + characterData.monsterData.name + " - No." + (totalCount + 1);
            monster.layer = layer;
            newMonster.FacingDirection = -1;
            newMonster.SetBlood(cd.npcData.hp, true, false);
            OpponentTeamList.Add(newMonster);
        }
        newMonster.InstanceId = totalCount;
        ((Monster)newMonster).Init(teamType, characterData, CharacterState.GROUND);
        totalCount++;
        // Posted after Init, so listeners see a fully set-up monster.
        Singleton<XJEventManager>.Instance.PostNotification("CHARACTER_BORN", newMonster, System.EventArgs.Empty);


    }

    /// <summary>
    /// Timeline after a cleared wave: 2.5 s wait, mask shown and counting paused, 1.5 s wait, then
    /// bases shown again, the wave spawned, players re-placed, and mask and counting restored.
    /// </summary>
    IEnumerator StartNextWave()
    {
        yield return Yielders.GetWaitForSeconds(2.5f);

        FightSceneView.Instance.PushMask();
        FightSceneView.Instance.canStartCounting = false;
        yield return Yielders.GetWaitForSeconds(1.5f);
        FightSceneManager.Instance.PlayerBase.SetActive(true);
        FightSceneManager.Instance.EnemyBase.SetActive(true);
        CreateEnemyMonster();
        ReQueue();
        FightSceneView.Instance.PopMask();
        FightSceneView.Instance.canStartCounting = true;
    }

    /// <summary>
    /// Survivors are placed by their current list index. Dead players were removed, so survivors
    /// fill slots 0, 1, … in order and get that slot's line, and their AI mask changes to match.
    /// Clearing IsEnterBattle stops edge clamping until it is set again.
    /// </summary>
    void ReQueue()
    {
        for (int i = 0; i < PlayerTeamList.Count; i++)
        {
            PlayerTeamList[i].transform.position = playerMonsterBornPosList[i];
            ((Monster)PlayerTeamList[i]).IsEnterBattle = false;
            if (i < 4)
            {
                PlayerTeamList[i].currLayerMask = (LayerMask)battleLine2;
                PlayerTeamList[i].gameObject.layer = battleLine2;
                PlayerTeamList[i].ai.LayerMask = battleLine2;
            }
            else
            {
                switch (i % 2)
                {
                    case 0:
                        PlayerTeamList[i].currLayerMask = (LayerMask)battleLine1;
                        PlayerTeamList[i].gameObject.layer = battleLine1;
                        PlayerTeamList[i].ai.LayerMask = battleLine1;
                        break;
                    case 1:
                        PlayerTeamList[i].currLayerMask = (LayerMask)battleLine3;
                        PlayerTeamList[i].gameObject.layer = battleLine3;
                        PlayerTeamList[i].ai.LayerMask = battleLine3;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// e must be a DeathEventArgs and sender a Character. wave is already past the last spawned
    /// wave, so wave &gt;= count means all waves are done. For example, with 2 waves, clearing wave
    /// 0 leaves wave = 1 and starts the next wave, and clearing that leaves wave = 2 and wins.
    /// Endless mode never wins here.
    /// </summary>
    void OnCharacterDead(object sender, System.EventArgs e)
    {
        DeathEventArgs args = (DeathEventArgs)e;

        if (args.TeamType == TeamType.Opponent)
        {
            OpponentTeamList.Remove((Character)sender);
            if (OpponentTeamList.Count == 0)
            {
                OpponentTeamList.Clear();

                if (MonsterCraftGameData.Instance.currentGameMode == GameMode.Endless)
                {
                    FightSceneView.Instance.skillBanned();
                    StartCoroutine(AddBloodAfterWave());
                    FightSceneManager.Instance.PlayerBase.SetActive(false);
                    FightSceneManager.Instance.EnemyBase.SetActive(false);
                    StartCoroutine(StartNextWave());

                }
                else
                {
                    if (wave >= enemyDictionary.Count)
                    {
                        StartCoroutine(WinGame());
                    }
                    else
                    {
                        StartCoroutine(AddBloodAfterWave());
                        FightSceneManager.Instance.PlayerBase.SetActive(false);
                        FightSceneManager.Instance.EnemyBase.SetActive(false);
                        StartCoroutine(StartNextWave());

                    }
                }
            }
        }

        else
        {
            PlayerTeamList.Remove((Character)sender);
            if (PlayerTeamList.Count == 0)
            {
                StartCoroutine(FailGame());
            }
        }
    }

    /// <summary>
    /// "GameOver" is posted first, which stops each Monster's update work, then the result event is
    /// posted.
    /// </summary>
    IEnumerator WinGame()
    {
        yield return Yielders.GetWaitForSeconds(1.5f);
        Singleton<XJEventManager>.Instance.PostNotification("GameOver", this, null);
        Singleton<XJEventManager>.Instance.PostNotification("WinGame", this, null);
    }

    IEnumerator FailGame()
    {
        yield return Yielders.GetWaitForSeconds(1.5f);
        Singleton<XJEventManager>.Instance.PostNotification("GameOver", this, null);
        Singleton<XJEventManager>.Instance.PostNotification("FailGame", this, null);
    }

    /// <summary>
    /// After 1 s, heals each surviving player by MaxBlood times the first value of global entry
    /// "17". Monster.SetBlood caps health at MaxBlood when its UI is shown.
    /// </summary>
    IEnumerator AddBloodAfterWave()
    {
        yield return Yielders.GetWaitForSeconds(1f);
        for (int i = 0; i < PlayerTeamList.Count; i++)
        {
            PlayerTeamList[i].SetBlood(PlayerTeamList[i].Blood + PlayerTeamList[i].MaxBlood * GameData.Instance.globalDataDictionary["17"].value[0], true, false);
        }
    }
}
