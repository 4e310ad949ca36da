/*
 * Rolls the gold label from an old amount to a new one and shows a floating "+n" or "-n" tip. Play
 * starts the roll, Update drives it for about half a second measured from Play, and then the label
 * settles on the first profile's coins. Init sets the starting label from the profile.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class GoldPanel : MonoBehaviour
{
    public Text goldText;
    private HUDTextPlus tip;

    private float oldGold;

    private float newGold;

    private int oldGoldInt;
    private int newGoldInt;

    private float time;

    private bool play = false;

    private int cost;

    private float delta;

    public void Play(int oldGold, int newGold)
    {
        this.oldGold = oldGold;
        this.newGold = newGold;
        this.oldGoldInt = oldGold;
        this.cost = newGold - oldGold;
        this.delta = 0;
        if (newGold > oldGold)
        {
            tip = HUDTextPlus.CreateText(this.transform);
            // For example, going from 100 to 150 shows "+50". Equal amounts fall into the else
            // branch and show "-0".
            tip.Play("+" + (newGold - oldGold), 0, 2, 20);
        }
        else
        {
            tip = HUDTextPlus.CreateText(this.transform);
            tip.Play("-" + (oldGold - newGold), 0, 3,20);
        }
        time = 0f;
        play = true;
    }

    private void Awake()
    {
        if (tip != null)
            tip.gameObject.SetActive(false);
    }

    public void Init()
    {
        newGoldInt = GameData.Instance.profileList[0].Coins;
        newGold = newGoldInt;
        oldGold = newGold;
        goldText.text = GameData.Instance.profileList[0].Coins + "";
    }

    private void Update()
    {
        time += Time.deltaTime;
        if (play)
        {
            // Once more than 0.5 s has passed, the label is set to the profile's real coin count
            // and the roll stops.
            if (time > 0.5f)
            {
                oldGold = newGold;
                this.oldGoldInt = GameData.Instance.profileList[0].Coins;
                goldText.text = oldGoldInt + "";
                if (time > 0.7f)
                    tip.gameObject.SetActive(false);

                play = false;
            }
            else
            {
                // Below 999999 coins, each frame covers 10% of the remaining gap. For example, 100
                // to 200 shows 110, then 119.
                if (GameData.Instance.profileList[0].Coins < 999999)
                {
                   oldGold = Mathf.Lerp(oldGold, newGold, 0.1f);
                      this.oldGoldInt = (int)oldGold;

                    goldText.text = oldGoldInt + "";
              
                    tip.gameObject.SetActive(true);
                }
                else
                {
                    // At 999999 coins or more, the count rises linearly. Each frame adds cost ×
                    // deltaTime / 0.5, so after 0.5 s delta reaches cost and the label has gone
                    // from Coins − cost up to Coins.
                    delta += cost / (0.5f / Time.deltaTime);
                    this.oldGoldInt = (int)(GameData.Instance.profileList[0].Coins - cost + delta);
                    goldText.text = oldGoldInt + "";
                    tip.gameObject.SetActive(true);
                }


            }



        }
    }
}
