/*
 * Loads the GuideData tab-separated table from Resources into GuideData rows. The rows come back
 * both as a list in file order and as a dictionary keyed by Id. GuideDataManager.GenerateData
 * splits the asset into lines and skips blank ones. It hands each remaining line to the GuideData
 * line constructor, which maps columns 0 to 20 onto fields by position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using UnityEngine;

using ZendaRa;

//新手教程数据类
public class GuideData : ZendaRaObject
{
	public string	Id;	//新手教程Id
	public string	NextID;	//触发该新手教程之后，下一个教程Id
	public bool	Type;	//教程类型
	public int	ActivateCondition;	//激活该新手教程的条件
	public string	ConditionCount;	//激活条件的触发值
	public string	IDCanBeEnded;	//结束该新手教程的条件的触发值（填写需结束的教程ID）
	public string	IDJump;	//跳转Id
	public bool	touchButton;	//按钮是否可点击
	public string	imagePath;	//免点击按钮显示图片
	public string	AreaName;	//正常新手教程中的对应的ui按钮名字
	public bool	haveAHand;	//是否有手
	public float	handRotate;	//手的旋转角度
	public int	handOffsetX;	//手的位置
	public int	handOffsetY;	//手的位置
	public bool	haveAConverstation;	//是否有对话
	public int	converstationOffsetX;	//对话框位置
	public int	converstationOffsetY;	//对话框位置
	public bool	converstationRotate;	//是否翻转
	public string	converstationContext;	//对话内容
	public bool	haveAMask;	//是否有遮罩
	public bool	isMaskOpaque;	//遮罩是不是透明的
	
	public	GuideData() { }
	
	/// <summary>
	/// Expects at least 21 tab-separated columns, and fewer throws IndexOutOfRangeException. A bool
	/// column is true for any text other than exactly "0", so "1", "false" and an empty cell all
	/// give true.
	/// </summary>
	public	GuideData(string	line)
	{
		string[] values = line.Split('\t');
		Id = values[0];
		NextID = values[1];
		Type = values[2] == "0" ? false : true;
		ActivateCondition = int.Parse(values[3]);
		ConditionCount = values[4];
		IDCanBeEnded = values[5];
		IDJump = values[6];
		touchButton = values[7] == "0" ? false : true;
		imagePath = values[8];
		AreaName = values[9];
		haveAHand = values[10] == "0" ? false : true;
		// Invariant culture keeps "1.5" parsing as 1.5 whatever the device's decimal separator.
		handRotate = float.Parse(values[11], CultureInfo.InvariantCulture);
		handOffsetX = int.Parse(values[12]);
		handOffsetY = int.Parse(values[13]);
		haveAConverstation = values[14] == "0" ? false : true;
		converstationOffsetX = int.Parse(values[15]);
		converstationOffsetY = int.Parse(values[16]);
		converstationRotate = values[17] == "0" ? false : true;
		converstationContext = values[18];
		haveAMask = values[19] == "0" ? false : true;
		isMaskOpaque = values[20] == "0" ? false : true;
	}
}
public class GuideDataManager
{
	public static	void	GenerateData(out List<GuideData> list, out Dictionary<string, GuideData> dictionary)
	{
		list = new List<GuideData>();
		dictionary = new Dictionary<string, GuideData>();
		
		string	fileHeadPath = PathUtil.GetTableDataPath();
		string	filename = "GuideData";
		string	fullName = string.Format("{0}{1}", fileHeadPath, filename);
		TextAsset	textAsset = Resources.Load(fullName, typeof(TextAsset)) as TextAsset;
		
		string[]	lines = textAsset.text.Split('\n');
		for (int i=0; i<lines.Length; ++i)
		{
			// Only spaces and carriage returns are trimmed here, so leading or trailing tabs
			// survive and empty edge columns keep their positions. The second Trim in the check
			// below then skips lines that hold nothing but whitespace, tabs included.
			string	line = lines[i].Trim(' ', '\r');
			if (line.Trim().Length <= 0)
				continue;
			
			GuideData	data = new GuideData(line);
			list.Add(data);
		}
		// ToDictionary throws ArgumentException if two rows share an Id, so each Id must be unique
		// in the table.
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}
}
