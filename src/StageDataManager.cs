/*
 * Loads the StageData tab-separated table from Resources and builds one StageData per non-blank
 * line through its line constructor. It returns the rows as a list in file order and as a
 * dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using ZendaRa;

public class StageDataManager
{
	public static	void	GenerateData(out List<StageData> list, out Dictionary<string, StageData> dictionary)
	{
		list = new List<StageData>();
		dictionary = new Dictionary<string, StageData>();
		
		string	fileHeadPath = PathUtil.GetTableDataPath();
		string	filename = "StageData";
		string	fullName = string.Format("{0}{1}", fileHeadPath, filename);
		TextAsset	textAsset = Resources.Load(fullName, typeof(TextAsset)) as TextAsset;
		
		string[]	lines = textAsset.text.Split('\n');
		for (int i=0; i<lines.Length; ++i)
		{
			// Tabs at the line ends are kept, so empty edge columns keep their index.
			string	line = lines[i].Trim(' ', '\r');
			if (line.Trim().Length <= 0)
				continue;
			
			StageData	data = new StageData(line);
			list.Add(data);
		}
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}
}
