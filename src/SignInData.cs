/*
 * Loads the SignInData tab-separated table from Resources into one SignInData row per non-blank
 * line, each holding an icon name and diamond and gold amounts. The rows are returned as a list in
 * file order and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using ZendaRa;

// ---------------
// 每日签到类
// ---------------
public class SignInData : ZendaRaObject
{
	public string	Id;	//Id
	public string	icon;	//图片
	public int	diamondCount;	//钻石数量
	public int	goldCount;	//金币数量
	
	public	SignInData() { }
	
	public	SignInData(string	line)
	{
		// Needs at least four columns, and the two count cells must be plain integers because
		// int.Parse rejects "10.0".
		string[] values = line.Split('\t');
		Id = values[0];
		icon = values[1];
		diamondCount = int.Parse(values[2]);
		goldCount = int.Parse(values[3]);
	}
}
public class SignInDataManager
{
	public static	void	GenerateData(out List<SignInData> list, out Dictionary<string, SignInData> dictionary)
	{
		list = new List<SignInData>();
		dictionary = new Dictionary<string, SignInData>();
		
		string	fileHeadPath = PathUtil.GetTableDataPath();
		string	filename = "SignInData";
		string	fullName = string.Format("{0}{1}", fileHeadPath, filename);
		TextAsset	textAsset = Resources.Load(fullName, typeof(TextAsset)) as TextAsset;
		
		string[]	lines = textAsset.text.Split('\n');
		for (int i=0; i<lines.Length; ++i)
		{
			string	line = lines[i].Trim(' ', '\r');
			if (line.Trim().Length <= 0)
				continue;
			
			SignInData	data = new SignInData(line);
			list.Add(data);
		}
		// Duplicate Ids throw ArgumentException.
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}
}
