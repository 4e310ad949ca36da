/*
 * Reads the RechargeData tab-separated table from Resources into rows that map an Id to a diamond
 * count and a recharge item Id. The rows are returned as a list in file order and as a dictionary
 * keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using ZendaRa;

// ---------------
// 充值类
// ---------------
public class RechargeData : ZendaRaObject
{
	public string	Id;	//Id
	public int	diamondCount;	//当前充值项对应的钻石数
	public string	rechargeId;	//对应的充值项目ID
	
	public	RechargeData() { }
	
	public	RechargeData(string	line)
	{
		// Uses columns 0 to 2, ignoring any extra columns; fewer than three throw
		// IndexOutOfRangeException.
		string[] values = line.Split('\t');
		Id = values[0];
		diamondCount = int.Parse(values[1]);
		rechargeId = values[2];
	}
}
public class RechargeDataManager
{
	public static	void	GenerateData(out List<RechargeData> list, out Dictionary<string, RechargeData> dictionary)
	{
		list = new List<RechargeData>();
		dictionary = new Dictionary<string, RechargeData>();
		
		string	fileHeadPath = PathUtil.GetTableDataPath();
		string	filename = "RechargeData";
		string	fullName = string.Format("{0}{1}", fileHeadPath, filename);
		TextAsset	textAsset = Resources.Load(fullName, typeof(TextAsset)) as TextAsset;
		
		string[]	lines = textAsset.text.Split('\n');
		for (int i=0; i<lines.Length; ++i)
		{
			// Full Trim removes edge tabs too, so an empty rechargeId in the last column leaves
			// the row one value short.
			string	line = lines[i].Trim();
			if (line.Length <= 0)
				continue;
			
			RechargeData	data = new RechargeData(line);
			list.Add(data);
		}
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}
}
