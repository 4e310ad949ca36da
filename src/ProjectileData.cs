/*
 * Builds ProjectileData rows from the ProjectileData tab-separated table in Resources, describing
 * a projectile's path, targeting, hit boxes, effects and sound. ProjectileDataManager.GenerateData
 * skips blank lines and passes each other line to the ProjectileData line constructor. It returns
 * the rows as a list in file order and as a dictionary keyed by Id, where duplicate Ids throw
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using UnityEngine;

using ZendaRa;

public class ProjectileData : ZendaRaObject
{
	public string	Id;	//投射物Id
	//发射
	public PathType	pathType;	//轨迹类型
	public AttackTeamType	attackTeamType;	//投射物攻击队伍类型
	public AttackTargetType	attackTargetType;	//攻击目标类型
	public RotateType	rotateType;	//自转类型（关系到是否影响攻击判定）
	public PassThroughType	passThroughType;	//穿透类型
	public int	passnumber;	//穿透个数
	public Vector2	projectileOffset;	//攻击盒偏移
	public BoxType	boxType;	//盒子类型（关系到是否影响攻击判定）
	public Vector2	projectileBoxSize;	//攻击盒尺寸
	public float	degree;	//圆心角
	public Vector2	particleOffset;	//特效偏移
	public float	delayTime;	//延迟时间
	public float	distance;	//距离（仅运动轨迹为直线和环线时需要）
	public float	speed;	//速度（仅运动轨迹为直线和环线时需要）
	public float	parentShiftTime;	//转移归属所需时间
	public float	parentShift;	//释放出释放者时距离偏移
	//特效
	public string	resourcePath;	//资源路径
	public float particleLayerFactor; //层级系数
	//攻击判定
	public int	damageLength;	//攻击段数
	public string	damageBoxs;	//攻击判定盒
	public string	toneId;	//投射物音效Id
	public string	launchEffectName;	//命中特效名
	public bool	groundRemain;	//是否承受地裂其中及之前效果
	
	public	ProjectileData() { }
	
	/// <summary>
	/// Needs at least 24 tab-separated columns read by position. TableUtil.LoadVector2 parses each
	/// of the three Vector2 fields from a single cell, so a vector never spans two columns.
	/// </summary>
	public	ProjectileData(string	line)
	{
		string[] values = line.Split('\t');
		Id = values[0];
		// Six enum columns are parsed as invariant floats and truncated to int, so "3.0" gives
		// member 3. An enum cast does no range check, so an undefined number still becomes an enum
		// value.
		pathType = (PathType)(int)(float.Parse(values[1], CultureInfo.InvariantCulture));
		attackTeamType = (AttackTeamType)(int)(float.Parse(values[2], CultureInfo.InvariantCulture));
		attackTargetType = (AttackTargetType)(int)(float.Parse(values[3], CultureInfo.InvariantCulture));
		rotateType = (RotateType)(int)(float.Parse(values[4], CultureInfo.InvariantCulture));
		passThroughType = (PassThroughType)(int)(float.Parse(values[5], CultureInfo.InvariantCulture));
		passnumber = int.Parse(values[6]);
		projectileOffset = TableUtil.LoadVector2(values[7]);
		boxType = (BoxType)(int)(float.Parse(values[8], CultureInfo.InvariantCulture));
		projectileBoxSize = TableUtil.LoadVector2(values[9]);
		degree = float.Parse(values[10], CultureInfo.InvariantCulture);
		particleOffset = TableUtil.LoadVector2(values[11]);
		delayTime = float.Parse(values[12], CultureInfo.InvariantCulture);
		distance = float.Parse(values[13], CultureInfo.InvariantCulture);
		speed = float.Parse(values[14], CultureInfo.InvariantCulture);
		parentShiftTime = float.Parse(values[15], CultureInfo.InvariantCulture);
		parentShift = float.Parse(values[16], CultureInfo.InvariantCulture);
		resourcePath = values[17];
		particleLayerFactor = float.Parse(values[18], CultureInfo.InvariantCulture);
		damageLength = int.Parse(values[19]);
		// Kept as raw text rather than parsed here, unlike the other numeric columns.
		damageBoxs = values[20];
		toneId = values[21];
		launchEffectName = values[22];
		// Any cell other than exactly "0", including an empty one, sets groundRemain to true.
		groundRemain = values[23] == "0" ? false : true;
	}
}
public class ProjectileDataManager
{
	public static	void	GenerateData(out List<ProjectileData> list, out Dictionary<string, ProjectileData> dictionary)
	{
		list = new List<ProjectileData>();
		dictionary = new Dictionary<string, ProjectileData>();
		
		string	fileHeadPath = PathUtil.GetTableDataPath();
		string	filename = "ProjectileData";
		string	fullName = string.Format("{0}{1}", fileHeadPath, filename);
		TextAsset	textAsset = Resources.Load(fullName, typeof(TextAsset)) as TextAsset;
		
		string[]	lines = textAsset.text.Split('\n');
		for (int i=0; i<lines.Length; ++i)
		{
			// Only spaces and carriage returns are trimmed, so an empty trailing column before a
			// Windows line ending survives as an empty last value.
			string	line = lines[i].Trim(' ', '\r');
			if (line.Trim().Length <= 0)
				continue;
			
			ProjectileData	data = new ProjectileData(line);
			list.Add(data);
		}
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}
}
