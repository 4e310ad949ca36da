/*
 * Confirmation dialog for leaving the game. InitOnce looks up its buttons and labels, fills the
 * labels from localization keys and wires both clicks, while OnEnter and OnExit only show and hide
 * the object. Confirming ends the process and cancelling pops this context off the ContextManager
 * stack.
 */
using System.Diagnostics;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class QuitGameView : BaseView
{
    /// <summary>
    /// Non-null only while the dialog object is enabled, since OnEnable sets it and OnDisable
    /// clears it.
    /// </summary>
    public static QuitGameView Instance;

    private Button quitYes, quitNo;
    private Text describe, quitYesText, quitNoText;

    private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        quitYes = transform.Find("bg/confirm").GetComponent<Button>();
        quitNo = transform.Find("bg/cancel").GetComponent<Button>();
        describe = transform.Find("bg/Text").GetComponent<Text>();
        quitYesText = transform.Find("bg/confirm/Text").GetComponent<Text>();
        quitNoText = transform.Find("bg/cancel/Text").GetComponent<Text>();
        describe.text = LTLocalization.GetText("17");
        quitYesText.text = LTLocalization.GetText("1018");
        quitNoText.text = LTLocalization.GetText("1019");
        quitYes.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            // Process.Kill ends the process at once, so nothing after this line runs.
            Process.GetCurrentProcess().Kill();
        });
        quitNo.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Pop();
        });
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // The object is hidden here, not destroyed, so the references found in InitOnce stay valid
        // for the next entry.
        gameObject.SetActive(false);
    }
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
}
