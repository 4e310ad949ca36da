/*
 * Parses the NPCData tab-separated table from Resources into NPCData rows holding combat stats,
 * appearance and drop settings. The rows are returned as a list in file order and as a dictionary
 * keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using UnityEngine;

using ZendaRa;

public class NPCData : ZendaRaObject
{
	public string	Id;	//Id
	public string	characterId;	//主角ID
	public int	attack;	//攻击力
	public int	defence;	//防御力
	public int	hp;	//HP
	public string	aiId;	//AIId
	//外观
	public string	skinName;	//外观资源名
	public string	dropPackageId;	//掉落包Id
	public float	dropChance;	//掉落概率
	
	public	NPCData() { }
	
	/// <summary>
	/// Reads columns 0 to 8 by position. A row with fewer than nine columns throws
	/// IndexOutOfRangeException, and a non-integer attack, defence or hp cell throws
	/// FormatException.
	/// </summary>
	public	NPCData(string	line)
	{
		string[] values = line.Split('\t');
		Id = values[0];
		characterId = values[1];
		attack = int.Parse(values[2]);
		defence = int.Parse(values[3]);
		hp = int.Parse(values[4]);
		aiId = values[5];
		skinName = values[6];
		dropPackageId = values[7];
		dropChance = float.Parse(values[8], CultureInfo.InvariantCulture);
	}
}
public class NPCDataManager
{
	public static	void	GenerateData(out List<NPCData> list, out Dictionary<string, NPCData> dictionary)
	{
		list = new List<NPCData>();
		dictionary = new Dictionary<string, NPCData>();
		
		string	fileHeadPath = PathUtil.GetTableDataPath();
		string	filename = "NPCData";
		string	fullName = string.Format("{0}{1}", fileHeadPath, filename);
		TextAsset	textAsset = Resources.Load(fullName, typeof(TextAsset)) as TextAsset;
		
		string[]	lines = textAsset.text.Split('\n');
		for (int i=0; i<lines.Length; ++i)
		{
			string	line = lines[i].Trim(' ', '\r');
			if (line.Trim().Length <= 0)
				continue;
			
			NPCData	data = new NPCData(line);
			list.Add(data);
		}
		// Each Id must be unique, or ToDictionary throws ArgumentException.
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}
}
