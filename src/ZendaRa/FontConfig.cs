/*
 * Serialized font entries, looked up by fontName after Init runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa
{
	[System.Serializable]
	public class FontConfig
	{
		public List<FontObject> fontObjectList;
		public Dictionary<string, FontObject> fontObjectDictionary;

		public void Init()
		{
			// ToDictionary throws if two entries share a fontName.
			fontObjectDictionary = fontObjectList.ToDictionary(fo => fo.fontName, fo => fo);
		}
	}
}
