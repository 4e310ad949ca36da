/*
 * Builds MonsterData rows from the MonsterData tab-separated table in Resources.
 * MonsterDataManager.GenerateData skips blank lines and parses each other line with the
 * MonsterData line constructor. It returns the rows as a list in file order and as a dictionary
 * keyed by Id, and duplicate Ids make ToDictionary throw ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using UnityEngine;

using ZendaRa;

//怪物设计类
public class MonsterData : ZendaRaObject
{
	public string	Id;	//怪物Id
	public int	quality;	//品质
	public string	name;	//名称
	public string	describe;	//描述
	public int	count;	//内存池上限
	public float	bornGap;	//出生间隔
	public CharacterType	selfType;	//怪物自身类型
	public float	speedforward;	//向前速度
	public float	speedback;	//向后速度
	public float	warningDistance;	//警戒距离
	public float	speedwarning;	//警戒时的速度
	public string	warningAnim;	//警戒动作
	public float[]	attackDistance1;	//攻击距离（首字母为上限，之后是阈值）
	//外观
	public string	resourceFileName;	//资源文件名
	public string	attackId1;	//攻击Id1
	public string	attackId2;	//攻击Id2
	public string	Skill;	//技能
	public DeathType	deathType;	//死亡类型
	public float	Mass;	//质量
	public string DeathSpecialEffect;	//死亡特效
	public string	deathTone;	//死亡音效
	public int	SortingOrder;	//层级
	public int	SellingPrice;	
	public float Scale;
	public float Crit;
	
	public	MonsterData() { }
	
	/// <summary>
	/// Needs at least 25 tab-separated columns read strictly by position, so inserting a column in
	/// the table shifts every later field. Integer columns use int.Parse with the current culture
	/// and reject decimals such as "3.0". Float columns use the invariant culture.
	/// </summary>
	public	MonsterData(string	line)
	{
		string[] values = line.Split('\t');
		Id = values[0];
		quality = int.Parse(values[1]);
		name = values[2];
		describe = values[3];
		count = int.Parse(values[4]);
		bornGap = float.Parse(values[5], CultureInfo.InvariantCulture);
		// Enum columns go through float and then int, truncating toward zero, so "1.0" and "1.9"
		// both give member 1.
		selfType = (CharacterType)(int)(float.Parse(values[6], CultureInfo.InvariantCulture));
		speedforward = float.Parse(values[7], CultureInfo.InvariantCulture);
		speedback = float.Parse(values[8], CultureInfo.InvariantCulture);
		warningDistance = float.Parse(values[9], CultureInfo.InvariantCulture);
		speedwarning = float.Parse(values[10], CultureInfo.InvariantCulture);
		warningAnim = values[11];
		// TableUtil.LoadFloatArray turns this single cell into the whole array, so all the
		// distances live in one column.
		attackDistance1 = TableUtil.LoadFloatArray(values[12]);
		resourceFileName = values[13];
		attackId1 = values[14];
		attackId2 = values[15];
		Skill = values[16];
		deathType = (DeathType)(int)(float.Parse(values[17], CultureInfo.InvariantCulture));
		Mass = float.Parse(values[18], CultureInfo.InvariantCulture);
		DeathSpecialEffect = values[19];
		deathTone = values[20];
		SortingOrder = int.Parse(values[21]);
		SellingPrice = int.Parse(values[22]);
		Scale = float.Parse(values[23], CultureInfo.InvariantCulture);
		Crit = float.Parse(values[24], CultureInfo.InvariantCulture);
	}
}
public class MonsterDataManager
{
	public static	void	GenerateData(out List<MonsterData> list, out Dictionary<string, MonsterData> dictionary)
	{
		list = new List<MonsterData>();
		dictionary = new Dictionary<string, MonsterData>();
		
		string	fileHeadPath = PathUtil.GetTableDataPath();
		string	filename = "MonsterData";
		string	fullName = string.Format("{0}{1}", fileHeadPath, filename);
		TextAsset	textAsset = Resources.Load(fullName, typeof(TextAsset)) as TextAsset;
		
		string[]	lines = textAsset.text.Split('\n');
		for (int i=0; i<lines.Length; ++i)
		{
			// Trimming only spaces and carriage returns keeps edge tabs, so empty edge columns
			// stay in place.
			string	line = lines[i].Trim(' ', '\r');
			if (line.Trim().Length <= 0)
				continue;
			
			MonsterData	data = new MonsterData(line);
			list.Add(data);
		}
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}
}
