/*
 * Keeps every loaded game table in memory on one MonoBehaviour and exposes that component through
 * a static field. Init points Instance at this component and then calls each table manager's
 * GenerateData in turn, each writing a list and an Id-keyed dictionary straight into this object's
 * fields through out parameters. Other code must wait for Init before reading the tables.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
    /// <summary>
    /// Set by Init, not by Awake; it stays null until Init is called, and a later Init on another
    /// GameData redirects it there.
    /// </summary>
    public static GameData Instance;
    /// <summary>
    /// The paired list and dictionary of a table such as AttackData hold the same objects, the list
    /// in file order and the dictionary keyed by Id.
    /// </summary>
    public List<AIData> aIDataList;
    public Dictionary<string, AIData> aIDataDictionary;
    public List<BuffData> buffDataList;
    public Dictionary<string, BuffData> buffDataDictionary;
    public List<IapProduct> iapProductList;
    public Dictionary<string, IapProduct> iapProductDictionary;
    public List<NPCData> nPCDataList;
    public Dictionary<string, NPCData> nPCDataDictionary;
    public List<Profile> profileList;
    public Dictionary<string, Profile> profileDictionary;
    public List<SignInData> signInDataList;
    public Dictionary<string, SignInData> signInDataDictionary;
    public List<RechargeData> rechargeDataList;
    public Dictionary<string, RechargeData> rechargeDataDictionary;
    public List<GlobalData> globalDataList;
    public Dictionary<string, GlobalData> globalDataDictionary;
    public List<StageData> stageDataList;
    public Dictionary<string, StageData> stageDataDictionary;
    public List<ComposeData> composeDataList;
    public Dictionary<string, ComposeData> composeDataDictionary;
    public List<BattleFieldData> battleFieldDataList;
    public Dictionary<string, BattleFieldData> battleFieldDataDictionary;
    public List<GuideData> guideDataList;
    public Dictionary<string, GuideData> guideDataDictionary;
    public List<MonsterData> monsterDataList;
    public Dictionary<string, MonsterData> monsterDataDictionary;
    public List<AttackData> attackDataList;
    public Dictionary<string, AttackData> attackDataDictionary;
    public List<DropPackageData> dropPackageDataList;
    public Dictionary<string, DropPackageData> dropPackageDataDictionary;
    public List<DamageBoxData> damageBoxDataList;
    public Dictionary<string, DamageBoxData> damageBoxDataDictionary;
    public List<ChapterData> chapterDataList;
    public Dictionary<string, ChapterData> chapterDataDictionary;
    public List<ProjectileData> projectileDataList;
    public Dictionary<string, ProjectileData> projectileDataDictionary;
    public List<FirstPurchaseData> firstPurchaseDataList;
    public Dictionary<string, FirstPurchaseData> firstPurchaseDataDictionary;
    /// <summary>
    /// Must be called explicitly, since Unity does not run a method named Init on its own; calling
    /// it again makes each GenerateData call replace the fields it writes.
    /// </summary>
    public void Init()
    {
        // Instance is set before any table loads, so if a GenerateData call throws, Instance
        // already points here while that table and all later ones are not loaded.
        Instance = this;
        // Passing the fields as out arguments lets each manager assign this component's fields
        // directly, with no copying step afterwards.
        AIDataManager.GenerateData(out this.aIDataList, out this.aIDataDictionary);
        BuffDataManager.GenerateData(out this.buffDataList, out this.buffDataDictionary);
        IapProductManager.GenerateData(out this.iapProductList, out this.iapProductDictionary);
        NPCDataManager.GenerateData(out this.nPCDataList, out this.nPCDataDictionary);
        ProfileManager.GenerateData(out this.profileList, out this.profileDictionary);
        SignInDataManager.GenerateData(out this.signInDataList, out this.signInDataDictionary);
        RechargeDataManager.GenerateData(out this.rechargeDataList, out this.rechargeDataDictionary);
        GlobalDataManager.GenerateData(out this.globalDataList, out this.globalDataDictionary);
        StageDataManager.GenerateData(out this.stageDataList, out this.stageDataDictionary);
        ComposeDataManager.GenerateData(out this.composeDataList, out this.composeDataDictionary);
        BattleFieldDataManager.GenerateData(out this.battleFieldDataList, out this.battleFieldDataDictionary);
        GuideDataManager.GenerateData(out this.guideDataList, out this.guideDataDictionary);
        MonsterDataManager.GenerateData(out this.monsterDataList, out this.monsterDataDictionary);
        AttackDataManager.GenerateData(out this.attackDataList, out this.attackDataDictionary);
        DropPackageDataManager.GenerateData(out this.dropPackageDataList, out this.dropPackageDataDictionary);
        DamageBoxDataManager.GenerateData(out this.damageBoxDataList, out this.damageBoxDataDictionary);
        ChapterDataManager.GenerateData(out this.chapterDataList, out this.chapterDataDictionary);
        ProjectileDataManager.GenerateData(out this.projectileDataList, out this.projectileDataDictionary);
        FirstPurchaseDataManager.GenerateData(out this.firstPurchaseDataList, out this.firstPurchaseDataDictionary);
    }
}
