using UnityEngine;
using ZendaRa;

/// <summary>
/// Fight scene object that rolls the drop of every dead enemy: the NPC's dropChance, then the
/// package's chance. Won gold goes to the profile at once and is summed in TotalGold.
/// </summary>
public class DropPackManager : MonoBehaviour
{
    public static DropPackManager Instance;

    public int TotalGold { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener("CHARACTER_DEAD", OnCharacterDead);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("CHARACTER_DEAD", OnCharacterDead);
    }

    void OnCharacterDead(object sender, System.EventArgs e)
    {
        DeathEventArgs args = (DeathEventArgs)e;
        if (args.TeamType != TeamType.Opponent)
        {
            return;
        }
        NPCData npcData = args.Character.CharacterData.npcData;
        if (Random.Range(0f, 1f) >= npcData.dropChance)
        {
            return;
        }
        DropPackageData dropPackage = GameData.Instance.dropPackageDataDictionary[npcData.dropPackageId];
        if (Random.Range(0f, 1f) >= dropPackage.chance)
        {
            return;
        }
        TotalGold += dropPackage.currency;
        GameData.Instance.profileList[0].Coins += dropPackage.currency;
    }
}
