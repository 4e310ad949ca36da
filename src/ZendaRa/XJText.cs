using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
	/// <summary>
	/// A localised label: writes the text of textKey into the Text beside it.
	/// The key is set from code (ChangeLocalizationText), which then calls SetValue.
	/// </summary>
	public class XJText : MonoBehaviour
	{
		public int textKey;

		public void SetValue()
		{
			GetComponent<Text>().text = LTLocalization.GetText(textKey.ToString());
		}

		/// <summary>
		/// Applies the current key again.
		/// </summary>
		public void Init()
		{
			SetValue();
		}
	}
}
