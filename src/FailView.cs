/*
 * Shows the defeat screen: it plays a losing tone on entry, wires four buttons during InitOnce and
 * destroys its own GameObject when its context exits. Every button plays a click tone and loads a
 * scene. Retry reloads FightScene without touching preferences. The three buttons that go to
 * HomeScene first write a "ReturnType" preference: FabricKey, LabKey or "Normal". Init must run
 * before Register, because Register subscribes to the buttons that Init looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class FailView : BaseView
{

    private Button refightBtn, confirmBtn, returnToLab, returnToFabric;

    // Key for related return UI.
    public const string FabricKey = "FabricReturn";
    public const string LabKey = "LabReturn";

    public FailView ()
    {
    }

    public override void InitOnce (BaseContext context)
    {
        base.InitOnce (context);
        // Order matters: Register adds listeners to the fields that Init fills, and reversing the
        // calls would dereference null buttons.
        Init ();
        Register ();
    }

    public override void OnEnter (BaseContext context)
    {
        AudioManager.Instance.PlayTone("UI_GameLose");
        base.OnEnter (context);

    }

    public override void OnExit (BaseContext context)
    {
        base.OnExit (context);
        // Exiting removes the whole view object rather than hiding it, so nothing from this
        // instance survives a later push of the same context.
        Destroy (this.gameObject);
    }

    public override void OnPause (BaseContext context)
    {
        base.OnPause (context);
    }

    public override void OnResume (BaseContext context)
    {
        base.OnResume (context);
    }

    /// <summary>
    /// 初始化 
    /// </summary>
    private void Init ()
    {
        refightBtn = transform.Find ("BG/button_refight").GetComponent<Button> ();
        confirmBtn = transform.Find ("BG/button_confirm").GetComponent<Button> ();
        // The return buttons sit one level deeper, under a nested "BG/BG" path, unlike the refight
        // and confirm buttons.
        returnToFabric = transform.findComponentInChildren<Button>("BG/BG/FabricButton");
        returnToLab = transform.findComponentInChildren<Button>("BG/BG/LabButton");
    }

    /// <summary>
    /// 注册组件的回调函数
    /// </summary>
    private void Register ()
    {
        refightBtn.onClick.AddListener (OnClickRefight);
        confirmBtn.onClick.AddListener (OnClickConfirm);
        returnToFabric.onClick.AddListener(
            () => {
                // The preference is written before the scene load starts, so it is already stored
                // when HomeScene comes up.
                PlayerPrefs.SetString("ReturnType", FabricKey);
                AudioManager.Instance.PlayTone ("UI_Click");
                Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
            }
        );
        returnToLab.onClick.AddListener(
            () => {
                PlayerPrefs.SetString("ReturnType", LabKey);
                AudioManager.Instance.PlayTone ("UI_Click");
                Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
            }
        );
    }


    /// <summary>
    /// 重开的回调函数
    /// </summary>
    private void OnClickRefight ()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<SMSceneManager>.Instance.LoadScreen("FightScene");
    }

    private void OnClickConfirm ()
    {
        PlayerPrefs.SetString("ReturnType", "Normal");
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
    }

    private void OnQuit ()
    {
        AudioManager.Instance.PlayTone ("UI_Click");
        // Leaves the current scene and pops the top context off the context stack.
        Singleton<ContextManager>.Instance.Pop ();
    }
}
