/*
 * InitOnce looks up the panel's buttons and texts and wires their clicks; OnEnter then takes the
 * stage id from the DungeonInfoContext and fills the texts. Start hands the id and the
 * main-mission mode to MonsterCraftGameData, which the fight scene reads when it loads its units;
 * close pops the context.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// Info panel of the stage picked on the map: its number and coin reward, with start and close.
/// </summary>
public class DungeonInfoView : BaseView
{
    private Button start, close;
    private Text stageText, rewardText;
    private string stageId;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        start = transform.Find("bg/Button_start").GetComponent<Button>();
        close = transform.Find("bg/Button_close").GetComponent<Button>();
        stageText = transform.Find("bg/stage").GetComponent<Text>();
        rewardText = transform.Find("bg/reward").GetComponent<Text>();
        start.onClick.AddListener(OnClickStart);
        close.onClick.AddListener(OnClickClose);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // The cast throws unless the context is a DungeonInfoContext; the id is kept for
        // OnClickStart.
        stageId = ((DungeonInfoContext)context).stageId;
        stageText.text = stageId;
        // Throws if the stage id has no row in the stage table.
        rewardText.text = "+" + GameData.Instance.stageDataDictionary[stageId].CoinReward;
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // Destroyed on exit, so each stage picked builds a fresh panel.
        GameObject.Destroy(gameObject);
    }

    private void OnClickStart()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        MonsterCraftGameData.Instance.currentStageId = stageId;
        MonsterCraftGameData.Instance.currentGameMode = GameMode.MainMission;
        Singleton<SMSceneManager>.Instance.LoadScreen("FightScene");
    }

    private void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }
}
