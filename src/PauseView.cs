/*
 * Acts as the pause menu. Entering freezes time through TimeManager, and exiting unfreezes it and
 * destroys the view object. InitOnce finds buttons and labels by hierarchy path, syncs the music
 * and sound toggles to AudioManager's flags, then attaches click handlers. The toggles flip a flag
 * and redraw themselves. Close and continue pop the context. Exit either loads the home scene or
 * replaces the menu with the win view, depending on the game mode.
 */
using ZendaRa;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面管理器管理的界面
/// </summary>
public class PauseView : BaseView
{
    private Button music;
    private Button sound;
    private Button exit;
    private Button close;
    private Button Continue;

    private Text musicText;
    private Text soundText;
    private Text quitGame;
    private Text title;
    private Text resume;

    /// <summary>
    /// Init must run before Regist, because Regist adds listeners to the buttons that Init assigns,
    /// and the reverse order would hit null fields.
    /// </summary>
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        Init();
        Regist();
    }
    public override void OnEnter(BaseContext context)
    {
        // Time is paused on entry and resumed in OnExit, so each push of this view needs a
        // matching pop before play continues.
        TimeManager.Instance.Pause(true);
        base.OnEnter(context);
    }
    public override void OnExit(BaseContext context)
    {
        // The object is destroyed on exit, so nothing held in these fields survives a pop.
        base.OnExit(context);
        TimeManager.Instance.UnPause(true);
        GameObject.Destroy(gameObject);
    }
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
    void OnClickMusic()
    {
        // The flag is flipped before the redraw, so the label and icons show the new state.
        AudioManager.Instance.MusicStatus = !AudioManager.Instance.MusicStatus;
        RefreshMusicButton();
        AudioManager.Instance.PlayTone("UI_Click");
    }
    void OnClickSound()
    {
        AudioManager.Instance.SoundStatus = !AudioManager.Instance.SoundStatus;
        RefreshSoundButton();
        AudioManager.Instance.PlayTone("UI_Click");
    }
    void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        ContextManager.Instance.Pop();
    }
    void OnClickExit()
    {
        AudioManager.Instance.PlayTone("UI_Click");

        SMSceneManager smSceneManager = new SMSceneManager();
        // In main mission, exit leaves straight for the home scene with ReturnType "Normal" and
        // resumes time explicitly. In other modes it pops this menu, resumes time and pushes the
        // win view, so the run ends on the result screen.
        if(MonsterCraftGameData.Instance.currentGameMode == GameMode.MainMission)
        {
            PlayerPrefs.SetString("ReturnType", "Normal");
            smSceneManager.LoadScreen("HomeScene");

            //以下代码是恢复正常操作
            TimeManager.Instance.UnPause(true);
        }
        else
        {
            ContextManager.Instance.Pop();

            //弹出结算界面
            TimeManager.Instance.UnPause(true);
            ContextManager.Instance.Push(new WinViewContext());
        }
    }
    void OnclickContinue()
    {
        TimeManager.Instance.UnPause(true);

        ContextManager.Instance.Pop();
    }

    private void Init()
    {
        music = transform.Find("box_2/Button_music").GetComponent<Button>();
        sound = transform.Find("box_2/Button_sound").GetComponent<Button>();
        close = transform.Find("box_2/Button_close").GetComponent<Button>();
        // The exit button is the object at path Button_suggestion.
        exit = transform.Find("box_2/Button_suggestion").GetComponent<Button>();

        musicText = transform.Find("box_2/Button_music/Text").GetComponent<Text>();
        soundText = transform.Find("box_2/Button_sound/Text").GetComponent<Text>();
        quitGame = transform.Find("box_2/Button_suggestion/Text").GetComponent<Text>();
        title = transform.Find("box_2/titlebg/title").GetComponent<Text>();
        resume = transform.Find("box_2/Button_continue/Text").GetComponent<Text>();
        Continue = transform.Find("box_2/Button_continue").GetComponent<Button>();

        // The toggles are drawn from AudioManager's current flags before any click can change
        // them.
        RefreshMusicButton();
        RefreshSoundButton();
    }
    /// <summary>
    /// 刷新音乐按钮的显示
    /// </summary>
    public void RefreshMusicButton()
    {
        // The label key and exactly one of the musicOn and musicOff icons follow the flag.
        if (AudioManager.Instance.MusicStatus)
        {
            musicText.ChangeLocalizationText("103");
            transform.Find("box_2/Button_music/musicOn").gameObject.SetActive(true);
            transform.Find("box_2/Button_music/musicOff").gameObject.SetActive(false);
        }
        else
        {
            musicText.ChangeLocalizationText("104");
            transform.Find("box_2/Button_music/musicOn").gameObject.SetActive(false);
            transform.Find("box_2/Button_music/musicOff").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 刷新音效按钮的显示
    /// </summary>
    public void RefreshSoundButton()
    {
        // The same pattern applies as for music: the label key and exactly one of the soundOn and
        // soundOff icons follow SoundStatus.
        if (AudioManager.Instance.SoundStatus)
        {
            soundText.ChangeLocalizationText("105");
            transform.Find("box_2/Button_sound/soundOn").gameObject.SetActive(true);
            transform.Find("box_2/Button_sound/soundOff").gameObject.SetActive(false);
        }
        else
        {
            soundText.ChangeLocalizationText("106");
            transform.Find("box_2/Button_sound/soundOn").gameObject.SetActive(false);
            transform.Find("box_2/Button_sound/soundOff").gameObject.SetActive(true);
        }
    }
    private void Regist()
    {
        music.onClick.AddListener(OnClickMusic);
        sound.onClick.AddListener(OnClickSound);
        exit.onClick.AddListener(OnClickExit);
        close.onClick.AddListener(OnClickClose);
        Continue.onClick.AddListener(OnclickContinue);
    }


}
