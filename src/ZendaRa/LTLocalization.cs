using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// The game's texts by key, from the table "Localization" (key, then text), read on first use.
	/// </summary>
	public static class LTLocalization
	{
		private static Dictionary<string, string> textDictionary;

		public static string GetText(string key)
		{
			if(textDictionary == null)
			{
				textDictionary = new Dictionary<string, string>();
				TextAsset textAsset = Resources.Load<TextAsset>(PathUtil.GetTableDataPath() + "Localization");
				foreach(string row in textAsset.text.Split('\n'))
				{
					string lineText = row.Trim(' ', '\r');
					if(lineText.Trim().Length > 0)
					{
						string[] values = lineText.Split('\t');
						textDictionary.Add(values[0], values[1]);
					}
				}
			}
			return textDictionary[key];
		}
	}
}
