/*
 * Loads the Profile tab-separated table from Resources and builds one Profile per non-blank line
 * through its line constructor. It returns the rows as a list in file order and as a dictionary
 * keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using ZendaRa;

public class ProfileManager
{
	public static	void	GenerateData(out List<Profile> list, out Dictionary<string, Profile> dictionary)
	{
		list = new List<Profile>();
		dictionary = new Dictionary<string, Profile>();
		
		string	fileHeadPath = PathUtil.GetTableDataPath();
		string	filename = "Profile";
		string	fullName = string.Format("{0}{1}", fileHeadPath, filename);
		TextAsset	textAsset = Resources.Load(fullName, typeof(TextAsset)) as TextAsset;
		
		string[]	lines = textAsset.text.Split('\n');
		for (int i=0; i<lines.Length; ++i)
		{
			string	line = lines[i].Trim(' ', '\r');
			if (line.Trim().Length <= 0)
				continue;
			
			Profile	data = new Profile(line);
			list.Add(data);
		}
		// Duplicate Ids throw ArgumentException.
		dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
	}
}
