/*
 * Fills a monster detail panel. Awake caches the panel's text, image and box children by path and
 * keeps references to the GameData NPC and attack tables. ShowPanel(id) reactivates the box
 * children, spawns a mirrored model at spineArea, fills attack and health from the NPC entry id +
 * "01", and sets the name, description and quality stars. It then shows skill details through
 * ShowSkill for quality above 3, or blanks them otherwise. Clear hides the box children, and
 * OnDisable destroys the spawned model.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class DetailPanel : MonoBehaviour
{
	[SerializeField]
	Text atkText;
	[SerializeField]
	Text healthText;
	[SerializeField]
	XJText monsterName;
	[SerializeField]
	XJText skillName;
	[SerializeField]
	Text skillCD;
	[SerializeField]
	XJText introduceSkillText;
	[SerializeField]
	XJText introduceMonsterText;
	[SerializeField]
	GameObject skillImg;
	[SerializeField]
	Transform UpBox;
	[SerializeField]
	Transform MiddleBox;
	[SerializeField]
	Transform DownBox;
	[SerializeField]
	Transform qualityArea;
	[SerializeField]
	GameObject[] UpBoxChild;
	[SerializeField]
	GameObject[] MiddleBoxChild;
	[SerializeField]
	GameObject[] DownBoxChild;
	[SerializeField]
	GameObject[] qualityStar;
	[SerializeField]
	Transform spineArea;

	[SerializeField]
	MonsterData monsterData;
	[SerializeField]
	NPCData npcData;
	[SerializeField]
	AttackData attackData;
	[SerializeField]
	System.Collections.Generic.List<NPCData> npcDataList;
	[SerializeField]
	System.Collections.Generic.Dictionary<string, NPCData> npcDataDic;
	[SerializeField]
	System.Collections.Generic.List<AttackData> attackDataList;
	[SerializeField]
	System.Collections.Generic.Dictionary<string, AttackData> attackDataDic;

	GameObject monsterModel;

	/// <summary>
	/// The arrays have fixed sizes of 6, 1, 4 and 5, so each box and qualityArea must have no more
	/// children than that or the loops below go out of range.
	/// </summary>
	void Awake()
	{
		UpBoxChild = new GameObject[6];
		MiddleBoxChild = new GameObject[1];
		DownBoxChild = new GameObject[4];
		qualityStar = new GameObject[5];
		qualityArea = transform.Find ("UpBox/qualityArea");
		spineArea = transform.Find ("UpBox/monsterImgPos");
		atkText = transform.Find ("UpBox/AtkBox/atkText").GetComponent<Text> ();
		healthText = transform.Find ("UpBox/HealthBox/HealthText").GetComponent<Text> ();
		monsterName = transform.Find ("UpBox/nameBG/NameText").GetComponent<XJText> ();
		introduceMonsterText = transform.Find ("MiddleBox/introduceText").GetComponent<XJText>();
		skillName = transform.Find("DownPanel/SkillNameBG/skillName").GetComponent<XJText>();
		skillCD = transform.Find ("DownPanel/SkillTimePanel/TimeText").GetComponent<Text> ();
		introduceSkillText = transform.Find ("DownPanel/DescribeBG/skillText").GetComponent<XJText>();
		skillImg = transform.Find ("DownPanel/skillImg").gameObject;
		UpBox = transform.Find ("UpBox");
		MiddleBox = transform.Find ("MiddleBox");
		DownBox = transform.Find ("DownPanel");
		npcDataList = GameData.Instance.nPCDataList;
		npcDataDic = GameData.Instance.nPCDataDictionary;
		attackDataList = GameData.Instance.attackDataList;
		attackDataDic = GameData.Instance.attackDataDictionary;

		for (int i = 0; i < UpBox.childCount; i++) {
			UpBoxChild [i] = UpBox.GetChild (i).gameObject;
		}

		for (int i = 0; i < MiddleBox.childCount; i++) {
			MiddleBoxChild [i] = MiddleBox.GetChild (i).gameObject;
		}

		for (int i = 0; i < DownBox.childCount; i++) {
			DownBoxChild [i] = DownBox.GetChild (i).gameObject;
		}

		for (int i = 0; i < qualityArea.childCount; i++) {
			// Each star is the first child of a qualityArea child.
			qualityStar[i] = qualityArea.GetChild (i).GetChild(0).gameObject;
		}
	}

	/// <summary>
	/// Only the box children are hidden; the spawned model stays until the next ShowPanel or
	/// OnDisable.
	/// </summary>
	public void Clear()
	{
		for (int i = 0; i < UpBoxChild.Length; i++) {
			if (UpBoxChild [i] != null) {
				UpBoxChild [i].SetActive (false);
			}
		}

		for (int i = 0; i < MiddleBoxChild.Length; i++) {
			if (MiddleBoxChild [i] != null) {
				MiddleBoxChild [i].SetActive (false);
			}
		}

		for (int i = 0; i < DownBoxChild.Length; i++) {
			if (DownBoxChild [i] != null) {
				DownBoxChild [i].SetActive (false);
			}
		}

	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
		if (monsterModel != null)
		{
			Destroy(monsterModel);
		}
	}

	public void ShowPanel(string id)
	{
		for (int i = 0; i < UpBoxChild.Length; i++) {
			if (UpBoxChild [i] != null) {
				UpBoxChild [i].SetActive (true);
			}
		}

		for (int i = 0; i < MiddleBoxChild.Length; i++) {
			if (MiddleBoxChild [i] != null) {
				MiddleBoxChild [i].SetActive (true);
			}
		}

		for (int i = 0; i < DownBoxChild.Length; i++) {
			if (DownBoxChild [i] != null) {
				DownBoxChild [i].SetActive (true);
			}
		}

		// Every star is hidden first, so a lower-quality monster does not keep stars lit by an
		// earlier one.
		for (int i = 0; i < qualityStar.Length; i++) {
			qualityStar [i].SetActive (false);
		}

		monsterData = GameData.Instance.monsterDataDictionary[id];

		// A new model is spawned on each call; the one of an earlier call goes first.
		if (monsterModel != null)
		{
			Destroy(monsterModel);
		}
		// Uses the same Id minus 100 model index as DeployView. The model is mirrored by the x
		// scale of -1 and drawn with sorting order 13.
		monsterModel = Instantiate (ZendaRaData.Instance.monsterModelConfig.monsterModelCollectionList[0].modelList[int.Parse(id) - 100]);
		monsterModel.transform.position = spineArea.position;
		monsterModel.transform.localScale = new Vector3 (-1, 1, 1);
		monsterModel.GetComponent<MeshRenderer> ().sortingOrder = 13;
		for (int i = 0; i < npcDataList.Count; i++) {
			if (npcDataList [i].characterId == monsterData.Id) {
				npcData = npcDataDic[npcDataList [i].Id];
				break;
			}
		}

		atkText.text = GameData.Instance.nPCDataDictionary[id + "01"].attack.ToString();

		healthText.text = GameData.Instance.nPCDataDictionary [id + "01"].hp.ToString();

		monsterName.ChangeLocalizationText (monsterData.name);

		introduceMonsterText.ChangeLocalizationText (monsterData.describe);

		// The loop uses <=, so quality plus one stars light up; quality 2 lights stars 0, 1 and 2.
		for (int i = 0; i <= monsterData.quality; i++) {
			qualityStar [i].SetActive (true);
		}

		// Quality above 3 is the same quality-4 threshold DeployView uses for special monsters.
		if (monsterData.quality > 3) {
			ShowSkill(int.Parse(monsterData.Id));
		} else {
			skillName.ChangeText(string.Empty);
			skillCD.text = string.Empty;
			introduceSkillText.ChangeText(string.Empty);
			// A zero color makes the skill image fully transparent instead of deactivating it.
			skillImg.GetComponent<Image>().color = Vector4.zero;
		}

	}

	public void ShowSkill(int monsterID)
	{
		string id = monsterID.ToString();

		// The sprite index is the Id minus 120; for example, Id 125 selects sprite 5. The attack
		// lookups below use the key id + "1".
		transform.Find ("DownPanel/skillImg").GetComponent<Image> ().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[3].spriteList [monsterID-120];
		// Shown again after a low-quality monster made it transparent.
		skillImg.GetComponent<Image>().color = Vector4.one;

		skillCD.text = GameData.Instance.attackDataDictionary [id + "1"].Cd.ToString();

		skillName.ChangeLocalizationText (GameData.Instance.attackDataDictionary [id + "1"].Name);

		introduceSkillText.ChangeLocalizationText (GameData.Instance.attackDataDictionary [id + "1"].Description);
	}

}
