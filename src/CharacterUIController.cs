/*
 * Drives a character's health bar and its floating heal and damage numbers. Init must come first,
 * because it stores the character and finds the bar images under fixed child paths that
 * MonsterTeamType, EnableHpBar and ThrowText all use. ThrowText refreshes the fill from current
 * blood and spawns text at the character's "BloodTextPoint".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class CharacterUIController : MonoBehaviour
{
    Character character;
    Image bloodBar;
    Transform bloodBarRoot;

    public void Init(Character character)
    {
        this.character = character;
        bloodBarRoot = transform.Find("HPBarDown");
        // Both child paths must exist under this transform; otherwise Find returns null and these
        // calls throw.
        bloodBar = transform.Find("HPBarDown/HPBarUp").GetComponent<Image>();

        // The coroutine yields each frame until the character has a hurt box, then ends.
        StartCoroutine(AddListener());
    }

    public void MonsterTeamType(TeamType teamType)
    {
        // Player uses entries 0 and 1 of sprite collection 2, and Opponent uses entries 2 and 3.
        // The first goes to the fill image and the second to the root image. Other team values
        // leave the sprites unchanged.
        switch (teamType)
        {
            case TeamType.None:
                break;
            case TeamType.Player:
                bloodBar.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[2].spriteList[0];
                bloodBarRoot.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[2].spriteList[1];
                break;
            case TeamType.Opponent:
                bloodBar.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[2].spriteList[2];
                bloodBarRoot.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[2].spriteList[3];
                break;
            default:
                break;
        }
    }

    public void EnableHpBar(bool enabled)
    {		
        bloodBarRoot.gameObject.SetActive(enabled);
    }

    IEnumerator AddListener()
    {
        while (character.CharacterHurtBox == null)
            yield return null;
    }

    public void ThrowText(int value, bool crit)
    {


        // The fill is updated on every call, even when value is 0 and no text appears.
        bloodBar.fillAmount = character.Blood / character.MaxBlood;
        // A positive value is a heal, so 5 is shown as "+5". Nothing is shown once blood is at or
        // below zero.
        if (value > 0)
        {
            if (character.Blood <= 0)
            {
            }
            else
            {
	            HUDTextPlus.CreateText(character.PointController.GetPoint("BloodTextPoint", true)).Play("+" + value, 0, 1, 30);
            }
        }
        // A negative value already carries its minus sign, so -12 prints as "-12". A crit adds
        // leading spaces and passes 45 instead of 30 as the last argument.
        if (value < 0)
        {
            if (crit)
            {
	            HUDTextPlus.CreateText(character.PointController.GetPoint("BloodTextPoint", true)).Play("    " + value + string.Empty, 0, 0, 45);
            }
            else
            {
	            HUDTextPlus.CreateText (character.PointController.GetPoint ("BloodTextPoint", true)).Play(string.Empty + value, 0, 0, 30);
            }
        }
    }
}
