/*
 * Runs the battle HUD: health bars, one skill button per strong battle monster with its cooldown,
 * wave and kill counters, background switching, and a loading-mask fade between waves. InitOnce
 * first calls GetUIComponents, which finds child objects, fills the map stack and clones a skill
 * button per qualifying monster. It then calls InitUIComponents, which wires the pause button and
 * shows the first background and the counter panel for the current mode. While enabled, the view
 * listens on XJEventManager for win, fail, start, end and death events, and Update ticks cooldowns
 * every frame. The skill lists share one index per skill slot and are always added to and removed
 * from together.
 */
using System;
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class FightSceneView : BaseView {

    public int endlessMoney = 0;

    // UI Components
    GameObject skillMask;
    public List<GameObject> bgList;

    /// <summary>
    /// Skill ids per slot, matched by StartCoolDown.
    /// </summary>
    List<string> skillID = new List<string>();
    /// <summary>
    /// Three-character monster keys per slot, matched by SkillCanbeUsed, CharacterDead and the
    /// click handlers.
    /// </summary>
    List<string> monsterID = new List<string>();
    public Image myBloodPanel, enemyBloodPanel;

    public GameObject MaskOBJ;
    public List<Transform> skillsList;

    public int currentEndlessEnemyScore;
    public int currentMainMissionEnemyScore;
    public int currentWave;
    /// <summary>
    /// Background indices for main missions; the top of the stack is the map for the current wave.
    /// </summary>
    Stack<int> mapIndex = new Stack<int> ();

    /// <summary>
    /// True when outside game logic allows the skill; set by SkillCanbeUsed and cleared by
    /// skillBanned.
    /// </summary>
    public List<bool> skillConditionList;
    /// <summary>
    /// True when the slot is off cooldown; a button is interactable only when both this flag and
    /// the condition flag are true.
    /// </summary>
    public List<bool> coolDownFinishedList;

    /// <summary>
    /// Full cooldown per slot, next to the remaining time counted down in coolDownTimerList.
    /// </summary>
    public List<float> coolDownTimeList;
    public List<float> coolDownTimerList;

    public Transform skillPanel;

    public bool canStartCounting;

    public Button pauseButton;

    public GameObject mainMissionWavePanel;
    public GameObject endlessKillPanel;

    public static FightSceneView Instance;

    /// <summary>
    /// Denominators for the bar fill ratios; only the property setters change them.
    /// </summary>
    public float maxMyBlood, maxEnemyBlood;
    public float enemyBlood, myBlood;

    /// <summary>
    /// Setting either property also resets its maximum, so the new value becomes a full bar;
    /// BloodChanged and the win and lose handlers change only the current value.
    /// </summary>
    public float EnemyBlood {
        get { return enemyBlood;}
        set { enemyBlood = value; maxEnemyBlood = value; UpdateBlood (); }
    }
    public float MyBlood { 
        get { return myBlood; }
        set { myBlood = value; maxMyBlood = value; UpdateBlood (); }
    }

    public void GetUIComponents () {

        skillMask = transform.Find ("SkillMask").gameObject;
        MaskOBJ = transform.Find ("PushMask").gameObject;

        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.MainMission) {
            // Pushed in reverse so the first listed map ends on top, e.g. Map "2,0,1" pushes 1, 0,
            // 2 and Peek returns 2.
            string[] maps = GameData.Instance.stageDataDictionary[MonsterCraftGameData.Instance.currentStageId].Map.Split(',');
            for (int i = maps.Length - 1; i >= 0; i--) {
                mapIndex.Push (int.Parse (maps [i]));
            }
        }

        // Children of BGList are collected in order, so a map number from the stage data is an
        // index into bgList.
        for (int i = 0; i < transform.Find("BGList").childCount; i++)
        {
            bgList.Add (transform.Find ("BGList").GetChild (i).gameObject);
        }

        GameObject skillDisplayTemplate = transform.Find ("skillPanel/Skill").gameObject;
        skillPanel = transform.Find ("skillPanel");

        myBloodPanel = transform.findComponentInChildren<Image> ("BloodPanel/PanelBG/MyPanel");
        enemyBloodPanel = transform.findComponentInChildren<Image> ("BloodPanel/PanelBG/EnemyPanel");
        pauseButton = transform.findComponentInChildren<Button> ("PauseButton");

        mainMissionWavePanel = transform.Find ("MainMissionWavePanel").gameObject;
        endlessKillPanel = transform.Find ("EndlessKillPanel").gameObject;

        for (int i = 0; i < GameData.Instance.profileList[0].BattleMonster.Length; i++) {
            // Only monsters with quality above 3 get a skill slot; the dictionary key is the first
            // three characters of the battle monster entry.
            if (GameData.Instance.monsterDataDictionary[GameData.Instance.profileList[0].BattleMonster[i].Remove(3) ].quality > 3) { //Most id number only has 3 digit, equipment number ends with equipment.
                skillID.Add (GameData.Instance.monsterDataDictionary[GameData.Instance.profileList[0].BattleMonster[i].Remove(3) ].Skill);
                monsterID.Add (GameData.Instance.profileList[0].BattleMonster[i].Remove(3));
            }
        }
        for (int i = 0; i < skillID.Count; i++) {
            // A skill flagged CdBeforeUsed starts on cooldown; any other skill starts ready.
            coolDownFinishedList.Add(!GameData.Instance.attackDataDictionary[skillID[i]].CdBeforeUsed);
            skillConditionList.Add (false);
            coolDownTimeList.Add (GameData.Instance.attackDataDictionary[skillID[i]].Cd);

            //Direct to template skill panel and instantiate.
            GameObject newSkillDisplay = Instantiate (skillDisplayTemplate, transform.Find ("skillPanel"));
            skillsList.Add (newSkillDisplay.transform);
            // The release id is the monster key plus "01", e.g. "125" becomes "12501". Both
            // strings are per-iteration locals, so each listener captures its own values.
            string tempId = monsterID [i] + "01";
            string tempID_Monster = monsterID [i];
            // The icon index is the monster number minus 120 in the fourth sprite list, e.g. "125"
            // selects sprite 5.
            newSkillDisplay.transform.findComponentInChildren<Image> ("Icon").sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList [3].spriteList [int.Parse (monsterID [i]) - 120];
            newSkillDisplay.transform.findComponentInChildren<Button> ("Icon").onClick.AddListener (
                () => {
                    // The slot is looked up at click time because CharacterDead removes entries
                    // and shifts indices, so the loop index would go stale.
                    int number = monsterID.IndexOf(tempID_Monster);
                    skillsList[number].findComponentInChildren<Button>("Icon").interactable = false;
                    UseSkill (tempId);
                }
            );

            // Ready slots hide the countdown overlay. The condition flag was just added as false,
            // so these buttons start disabled until SkillCanbeUsed enables them.
            if (coolDownFinishedList[i]) {
                newSkillDisplay.transform.Find ("Text").gameObject.SetActive (false);
                skillsList [i].Find ("Mask").gameObject.SetActive (false);
                coolDownTimerList.Add (0f);
                if (skillConditionList[i]) {
                    newSkillDisplay.transform.findComponentInChildren<Button> ("Icon").interactable = true;
                } else {
                    newSkillDisplay.transform.findComponentInChildren<Button> ("Icon").interactable = false;
                }
            } else {
                // Slots on cooldown start with a full timer and show it with one decimal, e.g. a
                // cooldown of 8 shows "8.0".
                coolDownTimerList.Add(coolDownTimeList[i]);
                newSkillDisplay.transform.findComponentInChildren<Button>("Icon").interactable = false;

                newSkillDisplay.transform.Find("Text").gameObject.SetActive(true);
                newSkillDisplay.transform.Find("Text").GetComponent<Text>().text = coolDownTimeList[i].ToString("0.0");
                skillsList[i].Find("Mask").gameObject.SetActive(true);
            }

        }
        // The template is hidden only after cloning, so only the copies appear in the panel.
        skillDisplayTemplate.SetActive (false);
    }

    public void InitUIComponents () {
        pauseButton.onClick.AddListener (() => {
            AudioManager.Instance.PlayTone ("UI_Click");
            Singleton<ContextManager>.Instance.Push (new PauseContext ());
        });

        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.MainMission) {
            // Peek rather than Pop: the map leaves the stack only in FadeIn, once the mask covers
            // the screen.
            bgList [mapIndex.Peek ()].SetActive (true);
            mainMissionWavePanel.SetActive (true);
            endlessKillPanel.SetActive (false);
        } else {
            string[] maps = GameData.Instance.stageDataDictionary[MonsterCraftGameData.Instance.currentStageId].Map.Split(',');
            // Outside main missions, only the stage's first listed map is ever shown.
            bgList [int.Parse(maps[0])].SetActive (true);
            mainMissionWavePanel.SetActive (false);
            endlessKillPanel.SetActive (true);
        }
        // Both counters are reset; the wave text shows num + 1, so 0 displays as "1/WaveCount".
        UpdateWaveNumMainMission (0);
        UpdateKillNumEndless (0);
    }

    void GameLose (object sender, EventArgs args) {
        // The field is written directly rather than through MyBlood, so the maximum stays and the
        // bar empties.
        myBlood = 0f;
        UpdateBlood ();
        // In Endless mode the fail event opens the win view; in other modes it opens the fail
        // view.
        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.Endless) {
            Singleton<ContextManager>.Instance.Push (new WinViewContext ());
        } else {
            Singleton<ContextManager>.Instance.Push (new FailViewContext ());
        }
    }

    void EnemyDead (object sender, EventArgs args) {
        DeathEventArgs deathArgs = args as DeathEventArgs;

        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.Endless) {
            // Each enemy death adds one kill. The stored best, kept as a string, is overwritten
            // and submitted on every kill above it, e.g. with a best of "10" both the 11th and
            // 12th kills submit.
            currentEndlessEnemyScore++;
            UpdateKillNumEndless (currentEndlessEnemyScore);
            if (currentEndlessEnemyScore > int.Parse (GameData.Instance.profileList [0].EndlessScore)) {
                GameData.Instance.profileList [0].EndlessScore = currentEndlessEnemyScore.ToString ();
                PluginManager.Instance.SubmitScore (currentEndlessEnemyScore);
            }
        } else {
            currentMainMissionEnemyScore++;
        }
    }

    void GameWin (object sender, EventArgs args) {
        // In Endless mode a win empties the player's bar; in other modes it empties the enemy's
        // bar.
        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.Endless) {
            myBlood = 0f;
        } else {
            enemyBlood = 0f;
        }
        UpdateBlood ();
        Singleton<ContextManager>.Instance.Push (new WinViewContext ());
    }

    void FightStart (object sender, EventArgs args) {
    }

    public void UseSkill (string id) {
        // Only posts the release event; the clicked button has already been disabled, and cooldown
        // is started separately through StartCoolDown.
        Singleton<XJEventManager>.Instance.PostNotification ("Skill_Release", this, new ReleaseSkillEventArgs (id));
    }

    public void StartCoolDown (string id) {
        // Matches against skill ids, not monster keys; an unknown id leaves every slot unchanged.
        if (skillID.Contains (id)) {
            int index = skillID.IndexOf (id);
            skillsList [index].findComponentInChildren<Button> ("Icon").interactable = false;
            skillsList [index].Find ("Mask").gameObject.SetActive(true);
            skillsList [index].Find ("Text").gameObject.SetActive (true);
            skillsList [index].Find ("Text").GetComponent<Text> ().text = coolDownTimeList [index].ToString ("0.0");
            // Restarting the timer and clearing the finished flag hands the slot back to CoolDown,
            // which re-enables it later.
            coolDownTimerList [index] = coolDownTimeList [index];
            coolDownFinishedList [index] = false;
        } else {
            return;
        }
    }

    void UpdateBlood () {
        // A zero maximum skips the update to avoid dividing by zero; otherwise the fill is current
        // over maximum, e.g. 50 / 200 gives 0.25.
        if (maxMyBlood > 0f)
        {
            myBloodPanel.fillAmount = myBlood / maxMyBlood;
        }
        if (maxEnemyBlood > 0f)
        {
            enemyBloodPanel.fillAmount = enemyBlood / maxEnemyBlood;
        }
    }

    /// <summary>
    /// 角色死亡
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="args">Arguments.</param>
    public void CharacterDead (object sender, EventArgs args) {
        DeathEventArgs deathArgs = args as DeathEventArgs;

        if (deathArgs.TeamType == TeamType.Player) {
            // A player death maps back to a slot through the first three characters of its npc Id;
            // monsters of quality 3 or lower never had a slot.
            string id = deathArgs.Character.CharacterData.npcData.Id.Remove(3);
            if (GameData.Instance.monsterDataDictionary[id].quality > 3) {
                int deathIndex = monsterID.IndexOf (id);
                // The button is disabled and its overlays hidden, but its display object stays in
                // the panel.
                skillsList [deathIndex].Find ("Icon").GetComponent<Button> ().interactable = false;
                skillsList [deathIndex].Find ("Mask").gameObject.SetActive (false);
                skillsList [deathIndex].Find ("Text").gameObject.SetActive (false);
                Debugx.Log ("Remove id at " + deathIndex);
                // Removing the same index from every list keeps the slots aligned; later slots
                // shift down by one.
                skillID.RemoveAt (deathIndex);
                monsterID.RemoveAt (deathIndex);
                skillsList.RemoveAt (deathIndex);
                skillConditionList.RemoveAt (deathIndex);
                coolDownFinishedList.RemoveAt (deathIndex);
                coolDownTimeList.RemoveAt (deathIndex);
                coolDownTimerList.RemoveAt (deathIndex);
            }
        } else {
            // Any non-player death counts as an enemy kill.
            EnemyDead (sender, args);
        }
    }

    void CoolDown () {
        for (int i = 0; i < skillID.Count; i++) {
            if (!coolDownFinishedList[i])
            {
                // Uses scaled deltaTime, so cooldowns slow or stop with Time.timeScale.
                coolDownTimerList[i] -= Time.deltaTime;
                if (coolDownTimerList[i] <= 0) {
                    skillsList[i].Find ("Text").gameObject.SetActive (false);
                    skillsList[i].Find ("Mask").gameObject.SetActive (false);
                    coolDownFinishedList[i] = true;
                    // After cooldown the button is enabled only if its condition flag is still
                    // set.
                    if (skillConditionList[i]) {
                        skillsList[i].findComponentInChildren<Button> ("Icon").interactable = true;
                    }
                    else {
                        skillsList[i].findComponentInChildren<Button> ("Icon").interactable = false;
                    }
                } else {
                    skillsList[i].findComponentInChildren<Text> ("Text").text = coolDownTimerList[i].ToString ("0.0");
                    // The mask fills by the remaining fraction, e.g. 3 s left of 8 gives 0.375.
                    skillsList[i].findComponentInChildren<Image> ("Mask").fillAmount = coolDownTimerList[i] / coolDownTimeList[i];
                }
            }
        }
    }

    void FightEnd (object sender, EventArgs args) {
    }

    /// <summary>
    /// Blood Changed External method.
    /// </summary>
    public void BloodChanged (int blood, bool isFriend) {
        // If isFriend is true, change the blood of our battle.
        myBlood += (isFriend) ? blood : 0f;

        // Else the Enemy's.
        enemyBlood += (isFriend) ? 0f : blood;
        UpdateBlood ();
    }

    public override void OnPause (BaseContext context)
    {
        AudioManager.Instance.StopMusic ();
        base.OnPause (context);
    }

    public override void OnResume (BaseContext context)
    {
        // Music is stopped before replaying so the fight track restarts rather than layering.
        AudioManager.Instance.StopMusic ();
        AudioManager.Instance.PlayMusic ("Music_FightScene");
        base.OnResume (context);
    }

    public void SkillMaskOn () {
        skillMask.SetActive (true);
    }

    public void SkillMaskOff () {
        skillMask.SetActive (false);
    }

    /// <summary>
    /// Fades to black, then hides the current background; in main missions it also pops that map
    /// off the stack.
    /// </summary>
    public void PushMask () {
        StartCoroutine (FadeIn ());
    }

    public void PopMask ()
    {
        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.MainMission) {
            // Shows whatever map is now on top, so FadeIn must have finished popping first or the
            // old map returns. The stack needs an entry for every wave, or Peek throws on an empty
            // stack.
            bgList [mapIndex.Peek ()].gameObject.SetActive (true);
            currentWave++;
            UpdateWaveNumMainMission (currentWave);
        } else {
            string[] maps = GameData.Instance.stageDataDictionary[MonsterCraftGameData.Instance.currentStageId].Map.Split(',');
            bgList [int.Parse(maps[0])].SetActive (true);
        }
        StartCoroutine (FadeOut ());
    }

    public void SkillCanbeUsed (string id, bool canUsed) {

        // The id is trimmed to its first three characters to find the slot.
        int index = monsterID.IndexOf (id.Remove (3));
        skillConditionList [index] = canUsed;

        if (canUsed && coolDownFinishedList [index]) {
            skillsList [index].findComponentInChildren<Button> ("Icon").interactable = true;
        } else {
            skillsList [index].findComponentInChildren<Button> ("Icon").interactable = false;
        }
    }

    /// <summary>
    /// Clears every condition flag, so even slots that later finish cooling down stay disabled
    /// until SkillCanbeUsed enables them again.
    /// </summary>
    public void skillBanned () {
        for (int i = 0; i < skillConditionList.Count; i++) {
            skillsList [i].Find ("Icon").GetComponent<Button> ().interactable = false;
            skillConditionList [i] = false;
        }
    }

    void Awake () {
        Instance = this;
        // Lets Update tick cooldowns from the first frame.
        canStartCounting = true;
    }

    void OnEnable () {
        // Subscribed while enabled and unsubscribed in OnDisable with the same handlers, so a
        // disabled view gets no callbacks.
        Singleton<XJEventManager>.Instance.AddListener ("WinGame", GameWin);
        Singleton<XJEventManager>.Instance.AddListener ("FailGame", GameLose);
        Singleton<XJEventManager>.Instance.AddListener ("FightStart", FightStart);
        Singleton<XJEventManager>.Instance.AddListener ("FightEnd", FightEnd);
        Singleton<XJEventManager>.Instance.AddListener ("CHARACTER_DEAD", CharacterDead);
        AudioManager.Instance.StopMusic ();
        AudioManager.Instance.PlayMusic ("Music_FightScene");
    }

    void OnDisable () {
        Singleton<XJEventManager>.Instance.RemoveListener ("WinGame", GameWin);
        Singleton<XJEventManager>.Instance.RemoveListener ("FailGame", GameLose);
        Singleton<XJEventManager>.Instance.RemoveListener ("FightStart", FightStart);
        Singleton<XJEventManager>.Instance.RemoveListener ("FightEnd", FightEnd);
        Singleton<XJEventManager>.Instance.RemoveListener ("CHARACTER_DEAD", CharacterDead);
    }

    public override void InitOnce (BaseContext context)
    {
        base.InitOnce (context);
        GetUIComponents ();
        InitUIComponents ();
    }

    void Update () {
        if (canStartCounting) {
            CoolDown ();
        }
        // The Q and K keys force a win or a loss with null sender and args.
        if (Input.GetKeyDown (KeyCode.Q)) {
            GameWin (null, null);
        }
        if (Input.GetKeyDown (KeyCode.K)) {
            GameLose (null, null);
        }
    }

    public void UpdateWaveNumMainMission (int num) {
        // Shows the wave one-based over the stage total, e.g. currentWave 2 with WaveCount 5 gives
        // "3/5".
        mainMissionWavePanel.transform.Find ("monsterWaveNumMainMission").GetComponent<Text> ().text = (num + 1) + "/" + GameData.Instance.stageDataDictionary[MonsterCraftGameData.Instance.currentStageId].WaveCount;
    }

    public void UpdateKillNumEndless (int num) {
        endlessKillPanel.transform.Find ("monsterKillNumEndless").GetComponent<Text> ().text = num + string.Empty;
    }

    IEnumerator FadeIn () {
        MaskOBJ.SetActive (true);
        Image image = MaskOBJ.GetComponent<Image> ();
        Text text_ = image.transform.Find ("Text").GetComponent<Text> ();
        text_.gameObject.SetActive (true);
        // Each frame lerps from the current color with t = i * 0.02, so the steps compound toward
        // opaque black over 30 frames.
        float lerpStep = 0.02f;

        text_.text = "LOADING";

        for (int i = 0; i < 30; i++)
        {
            // The dots are added at frames 5, 15 and 25.
            if (i == 5)
            {
                text_.text = "LOADING.";
            }

            else if (i == 15)
            {
                text_.text = "LOADING..";
            }

            else if (i == 25)
            {
                text_.text = "LOADING...";
            }
            yield return null;
            image.color = Vector4.Lerp (image.color, new Vector4 (0f, 0f, 0f, 1f), i * lerpStep);
            text_.color = Vector4.Lerp (text_.color, new Vector4 (1f, 1f, 1f, 1f), i * lerpStep);
        }
        // Runs once the mask is dark, so the background swap is hidden; in main missions Pop
        // removes the finished wave's map.
        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.MainMission) {
            bgList [mapIndex.Pop ()].gameObject.SetActive (false);
        } else {
            string[] maps = GameData.Instance.stageDataDictionary[MonsterCraftGameData.Instance.currentStageId].Map.Split(',');
            bgList [int.Parse(maps[0])].SetActive (false);
        }
        StopCoroutine(FadeIn());
    }

    IEnumerator FadeOut () {
        Image image = MaskOBJ.GetComponent<Image> ();
        Text text_ = image.transform.Find ("Text").GetComponent<Text> ();
        float lerpStep = 0.02f;
        // Fades over 50 frames with t up to 0.98. The text uses 1.5 times the step, so from frame
        // 34 its t is at least 1 and it is fully transparent.
        for (int i = 0; i < 50; i++) {

            if(i == 5)
            {
                text_.text = "LOADING.";
            }

            else if(i == 15)
            {
                text_.text = "LOADING..";
            }

            else if(i == 25)
            {
                text_.text = "LOADING...";
            }

            yield return null;
            image.color = Vector4.Lerp (image.color, new Vector4 (0f, 0f, 0f, 0f), i * lerpStep);
            text_.color = Vector4.Lerp (text_.color, new Vector4 (1f, 1f, 1f, 0f), i * 1.5f * lerpStep);
        }
        // The mask object is hidden only after the last frame of the fade.
        MaskOBJ.SetActive (false);
        StopCoroutine (FadeOut ());
    }
}
