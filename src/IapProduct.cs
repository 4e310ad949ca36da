/*
 * Reads the IapProduct tab-separated table from Resources into IapProduct rows, one per non-blank
 * line. The rows are returned as a list in file order and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using ZendaRa;

//内购数据
public class IapProduct : ZendaRaObject
{
	public string	Id;	//Id
	public string	IapKey;	//内购Id
	public float	Price;	//价格（美元）
	public string	PriceTag;	//价格（游戏货币）
	public IapProductType	ObjectType;	//购买物品类型
	public string	ObjectId;	//购买物品Id
	
	public	IapProduct() { }
	
	public	IapProduct(string	line)
	{
		string[] values = line.Split('\t');
		Id = values[0];
		IapKey = values[1];
		// Parsed with the current culture, unlike the invariant float parsing in the other tables
		// here.
		Price = float.Parse(values[2]);
		PriceTag = values[3];
		// The enum column is read as a float and truncated toward zero, so "2" and "2.0" both give
		// member 2.
		ObjectType = (IapProductType)(int)(float.Parse(values[4]));
		ObjectId = values[5];
	}
}
public class IapProductManager
{
	public static	void	GenerateData(out List<IapProduct> list, out Dictionary<string, IapProduct> dictionary)
	{
		list = new List<IapProduct>();
		dictionary = new Dictionary<string, IapProduct>();
		
		string	fileHeadPath = PathUtil.GetTableDataPath();
		string	filename = "IapProduct";
		string	fullName = string.Format("{0}{1}", fileHeadPath, filename);
		TextAsset	textAsset = Resources.Load(fullName, typeof(TextAsset)) as TextAsset;
		
		string[]	lines = textAsset.text.Split('\n');
		for (int i=0; i<lines.Length; ++i)
		{
			// Full Trim also strips tabs at both ends. An empty first column therefore shifts
			// every later value left, and an empty last column leaves values one short.
			string	line = lines[i].Trim();
			if (line.Length <= 0)
				continue;
			
			IapProduct	data = new IapProduct(line);
			list.Add(data);
		}
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}
}
