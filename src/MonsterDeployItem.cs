using System.Linq;
using UnityEngine;
using ZendaRa;

/// <summary>
/// One monster of the deploy screen. DeployView makes two per owned monster, linked through
/// connectedMonsterDeployItem: the lower item in the list (Standby or Selected) and the upper item
/// on the field (Deploy or Disable), which owns the model. A click on either puts the monster into
/// the battle queue or takes it out, and saves the team.
/// </summary>
public class MonsterDeployItem : MonoBehaviour
{
    public enum DeployMonsterSelectStatus
    {
        Deploy,
        Disable,
        Selected,
        Standby
    }

    public MonsterDeployItem connectedMonsterDeployItem;
    public MonsterData privateMonsterData;
    public GameObject modelMonster;
    public bool isSpecialMonster;
    public DeployMonsterSelectStatus status;

    /// <summary>
    /// Marks the lower item as in the team.
    /// </summary>
    public void underLineDeployMonster()
    {
        transform.Find("MonsterIcon/Mask").gameObject.SetActive(true);
    }

    public void underLineAntiDeployMonster()
    {
        transform.Find("MonsterIcon/Mask").gameObject.SetActive(false);
    }

    /// <summary>
    /// A click on a fielded monster acts as a click on its list item. A Standby monster joins the
    /// queue while a slot is unlocked and free, and a monster of quality 4 or more only when no other
    /// copy of it is fielded; a Selected monster leaves it. The team is then saved as the queue's ids
    /// with "01" added.
    /// </summary>
    public void RadiatorChangeStatus()
    {
        if (status == DeployMonsterSelectStatus.Deploy || status == DeployMonsterSelectStatus.Disable)
        {
            connectedMonsterDeployItem.RadiatorChangeStatus();
            return;
        }
        AudioManager.Instance.PlayTone("UI_Click");
        DeployView view = DeployView.Instance;
        // Slots of team ids that are not owned stay empty in the queue; they are dropped here.
        view.monsterInBattleQueue.RemoveAll(m => m == null);
        if (status == DeployMonsterSelectStatus.Selected)
        {
            view.RemoveAMonsterFromQueue(connectedMonsterDeployItem);
            view.Rearrange();
        }
        else if (view.monsterInBattleQueue.Count < view.UnlockDeployPositionNum && !(isSpecialMonster && view.IDDetective(privateMonsterData.Id)))
        {
            view.AddAMonsterIntoQueue(connectedMonsterDeployItem);
        }
        else
        {
            return;
        }
        privateChangeStatus();
        connectedMonsterDeployItem.privateChangeStatus();
        GameData.Instance.profileList[0].BattleMonster = view.monsterInBattleQueue.Select(m => m.privateMonsterData.Id + "01").ToArray();
    }

    /// <summary>
    /// Flips the status and what shows it (the model of an upper item, the mask of a lower item)
    /// without touching the queue or the team.
    /// </summary>
    public void privateChangeStatus()
    {
        switch (status)
        {
            case DeployMonsterSelectStatus.Deploy:
                status = DeployMonsterSelectStatus.Disable;
                modelMonster.SetActive(false);
                break;
            case DeployMonsterSelectStatus.Disable:
                status = DeployMonsterSelectStatus.Deploy;
                modelMonster.SetActive(true);
                break;
            case DeployMonsterSelectStatus.Selected:
                status = DeployMonsterSelectStatus.Standby;
                underLineAntiDeployMonster();
                break;
            default:
                status = DeployMonsterSelectStatus.Selected;
                underLineDeployMonster();
                break;
        }
    }
}
