/*
 * Pairs a font asset with the name FontConfig looks it up by.
 */
using UnityEngine;

namespace ZendaRa
{
	[System.Serializable]
	public class FontObject
	{
		public string fontName;
		public Font font;
	}
}
