using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// Details of the monster picked in the collection, shown through the DetailPanel on this view, with a close button.
/// </summary>
public class MonsterInfoView : BaseView
{
    private Button closeBtn;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        closeBtn = transform.Find("button_close").GetComponent<Button>();
        closeBtn.onClick.AddListener(OnClickClose);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        GetComponent<DetailPanel>().ShowPanel(((MonsterInfoViewContext)context).monsterId);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // Destroyed on exit; the panel's OnDisable takes its model with it.
        Destroy(gameObject);
    }

    private void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }
}
