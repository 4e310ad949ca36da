using System;

namespace ZendaRa
{
	/// <summary>
	/// The arguments of the guide events: the step id, the guided area, or the whole step row.
	/// </summary>
	public class GuideEvent : EventArgs
	{
		public string id;
		public string areaName;
		public GuideData guideData;

		public GuideEvent(string id)
		{
			this.id = id;
		}

		public GuideEvent(string id, string areaName)
		{
			this.id = id;
			this.areaName = areaName;
		}

		public GuideEvent(GuideData guideData)
		{
			this.id = guideData.Id;
			this.guideData = guideData;
		}
	}
}
