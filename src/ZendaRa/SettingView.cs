/*
 * Settings panel with toggles for music and sound, plus rate, suggestion-email and close buttons.
 * InitOnce runs Init, which finds every child under box_2 and draws the current music and sound
 * states, and then Register, which wires the button handlers. A toggle click flips the flag on
 * AudioManager and redraws only that toggle's label and on/off icons. The close button pops the
 * context, and OnExit destroys the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace ZendaRa
{
    public class SettingView : BaseView
    {
        public override void OnEnter(BaseContext context)
        {
            base.OnEnter(context);
        }

        public override void OnExit(BaseContext context)
        {
            base.OnExit(context);
            // On exit the panel is destroyed rather than hidden, so the references found in Init
            // end with it.
            GameObject.Destroy(this.gameObject);
        }

        public override void OnPause(BaseContext context)
        {
            base.OnPause(context);
        }

        public override void OnResume(BaseContext context)
        {
            base.OnResume(context);
        }
        public override void InitOnce(BaseContext context)
        {
            base.InitOnce(context);
            // Init must come before Register, because Register attaches listeners to the buttons
            // that Init looks up.
            Init();
            Register();
        }

        #region Init
        private Button music, sound, rateUs, suggestion, close;
        private Text musicText, soundText, rateUsText, suggestionText, title;
        private GameObject titleImg;
        private Image soundOn, soundOff, musicOn, musicOff;

        private void Init()
        {
            music = transform.Find("box_2/Button_music").GetComponent<Button>();
            musicText = transform.Find("box_2/Button_music/Text").GetComponent<Text>();
            sound = transform.Find("box_2/Button_sound").GetComponent<Button>();
            soundText = transform.Find("box_2/Button_sound/Text").GetComponent<Text>();
            rateUs = transform.Find("box_2/Button_rate").GetComponent<Button>();
            suggestion = transform.Find("box_2/Button_suggestion").GetComponent<Button>();
            close = transform.Find("box_2/Button_close").GetComponent<Button>();
            title = transform.Find("box_2/title").GetComponent<Text>();
            rateUsText = transform.Find("box_2/Button_rate/Text").GetComponent<Text>();
            suggestionText = transform.Find("box_2/Button_suggestion/Text").GetComponent<Text>();
            soundOn = transform.Find("box_2/Button_sound/soundOn").GetComponent<Image>();
            soundOff = transform.Find("box_2/Button_sound/soundOff").GetComponent<Image>();
            musicOn = transform.Find("box_2/Button_music/musicOn").GetComponent<Image>();
            musicOff = transform.Find("box_2/Button_music/musicOff").GetComponent<Image>();
            titleImg = transform.Find("box_2/title_img/Image").gameObject;

            // Both refresh calls use the labels and icons found above, so they must come after
            // those lookups.
            RefreshSoundStatus();
            RefreshMusicStatus();
        }
        #endregion

        #region Register
        private void Register()
        {
            // Listeners are added without clearing first, so each further call of Register would
            // attach another copy of every handler.
            music.onClick.AddListener(OnClickMusic);
            sound.onClick.AddListener(OnClickSound);
            rateUs.onClick.AddListener(OnClickRateUs);
            suggestion.onClick.AddListener(OnClickSuggestions);
            close.onClick.AddListener(OnClickReturnBack);
        }

        void OnClickMusic()
        {
            // The flag is flipped on AudioManager first, so RefreshMusicStatus reads the new
            // value; the click tone plays only after the toggle.
            AudioManager.Instance.MusicStatus = !AudioManager.Instance.MusicStatus;
            RefreshMusicStatus();
            AudioManager.Instance.PlayTone("UI_Click");
        }

        void OnClickSound()
        {
            // Same order as for music: toggle the flag, redraw the label and icons, then play the
            // click tone.
            AudioManager.Instance.SoundStatus = !AudioManager.Instance.SoundStatus;
            RefreshSoundStatus();
            AudioManager.Instance.PlayTone("UI_Click");
        }

        void OnClickRateUs()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Utility.RateUs();
        }
        void OnClickSuggestions()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            // The recipient address comes from the plugin manager config in ZendaRaData.
            Utility.SendEmail(ZendaRaData.Instance.pluginManagerConfig.developerEmail);
        }

        void OnClickReturnBack()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Pop();
        }
        #endregion

        #region Private Methods
        private void RefreshSoundStatus()
        {
            if (AudioManager.Instance.SoundStatus)
            {
                // Sound on shows localization entry 105 with the on icon; sound off shows entry
                // 106 with the off icon.
                soundText.ChangeLocalizationText(105);
                soundOn.gameObject.SetActive(true);
                soundOff.gameObject.SetActive(false);
            }
            else
            {
                soundText.ChangeLocalizationText(106);
                // GetComponent returns null if the label has no XJText, so the off state needs
                // that component on the sound label.
                soundText.GetComponent<XJText>().Init();
                soundOn.gameObject.SetActive(false);
                soundOff.gameObject.SetActive(true);
            }
        }

        private void RefreshMusicStatus()
        {
            if (AudioManager.Instance.MusicStatus)
            {
                // The music label is found by path on each refresh, using entry 103 when music is
                // on and 104 when it is off.
                music.transform.Find("Text").ChangeLocalizationText(103);
                musicOn.gameObject.SetActive(true);
                musicOff.gameObject.SetActive(false);
            }
            else
            {
                music.transform.Find("Text").ChangeLocalizationText(104);
                musicOn.gameObject.SetActive(false);
                musicOff.gameObject.SetActive(true);
            }
        }
        #endregion
    }
}
