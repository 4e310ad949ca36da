/*
 * Shows a skill's cooldown as a shrinking radial mask and a countdown number. Cooling loads the
 * cooldown for a skill id from attackDataDictionary. A "StartCool" event then shows the countdown
 * text and starts Update's timer, which re-enables the Button when it runs out. Cooling must run
 * before the event, because StartCool shows skillCD and Update divides by cdTime. Each enabled
 * icon reacts to the same event.
 */
using System.Collections.Generic;
using ZendaRa;
using UnityEngine;
using UnityEngine.UI;

public class SkillIcon : MonoBehaviour
{
    private Text skillCd;
    private Image skillMask;

    private float cdTime;
    private float currentCd;

    private string skillId;

    private bool isCool = false;
    private string skillCD;

    private Dictionary<string, AttackData> attackDataDic;

    /// <summary>
    /// 初始化icon显示
    /// </summary>
    public void Init(string skillId)
    {
        this.skillId = skillId;
        skillMask = this.transform.GetChild(0).gameObject.GetComponent<Image>();
    }

    void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener("StartCool", StartCool);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("StartCool", StartCool);
    }

    public void Cooling(string skillId)
    {
        this.skillId = skillId;
        attackDataDic = GameData.Instance.attackDataDictionary;
        skillMask = this.transform.GetChild(0).gameObject.GetComponent<Image>();
        // cdTime stays fixed as the divisor for the fill. currentCd is the value that counts down.
        cdTime = attackDataDic[skillId].Cd;
        currentCd = attackDataDic[skillId].Cd;
        skillCD = attackDataDic[skillId].Cd + "";
    }

    private void Update()
    {
        if (isCool)
        {
            currentCd -= Time.deltaTime;
            // When at most 0.01 s remains, the mask is emptied, the button becomes clickable
            // again, the text is cleared and the timer stops.
            if (currentCd <= 0.01f)
            {
                skillMask.fillAmount = 0;
                gameObject.GetComponent<Button>().interactable = true;
                skillCd.text = string.Empty;
                isCool = false;
            }
            else
            {
                // The countdown shows whole seconds, so 2.7 displays "2". The fill is the
                // remaining fraction, so 2.7 of a 5 s cooldown gives 0.54.
                skillCd.text = (int)currentCd + "";
                skillMask.transform.localScale = Vector3.one;
                skillMask.fillAmount = currentCd / cdTime;
            }
        }
    }

    private void StartCool(object sender, System.EventArgs args)
    {
        // The countdown text is the icon's second child, while the mask is its first child.
        skillCd = this.transform.GetChild(1).gameObject.GetComponent<Text>();
        skillCd.gameObject.SetActive(true);
        skillCd.text = skillCD;
        isCool = true;
    }
}
