/*
 * Wraps a timeline's values for saving. The constructor copies the panel-level settings and
 * converts each tab into a TimeLinePanelPersistValues held in TabsValues, while the inherited
 * TabsValue list is hidden from XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ValviDex;
using WelreLio.Util;
using Xwt.Drawing;
using Xwt.Accessibility;
using Xwt;

namespace WelreLio.TimelineWidget
{
	/// <summary>
	/// Start of fields perstists
	/// </summary>
	public class TimelinePanelValues : TimelineValues
	{
		/// <summary>
		/// Excluded from XML; reading it always throws and assigning it is discarded, so only
		/// TabsValues holds the tabs here.
		/// </summary>
		[XmlIgnore]
		public override List<TimelineWidgetValues> TabsValue
		{
			get => throw new InvalidOperationException(Decode("", "±I_\u0001·ï\u009E\u000Ciy"));
			set { }
		}

		public List<TimeLinePanelPersistValues> TabsValues { get; set; }

		public TimelinePanelValues(TimelineValues source)
		{
			SelectedTabIndex = source.SelectedTabIndex;
			PanelHeight = source.PanelHeight;
			IsPanelOpen = source.IsPanelOpen;
			TimeScale = source.TimeScale;
			TabsValue = null;
			ScrollPosition = source.ScrollPosition;
			SelectedSplit = source.SelectedSplit;
			IsLocked = source.IsLocked;

			TabsValues = new List<TimeLinePanelPersistValues>();
			// The source must have a non-null TabsValue, or this loop throws
			// NullReferenceException.
			foreach (var tabValue in source.TabsValue)
			{
				TabsValues.Add(new TimeLinePanelPersistValues(tabValue));
			}
		}

		/// <summary>
		/// Uses the same XOR scheme as the splitter's helper, and b must hold at least four
		/// characters.
		/// </summary>
		static string Decode(string s, string b)
		{
			char k = (char)(b[0] + b[1] + b[2] + b[3]);
			char[] c = s.ToCharArray();
			for (int i = 0; i < c.Length; i++)
			{
				c[i] = (char)(c[i] ^ (k + i * 7) % 255);
			}
			return new string(c);
		}
	}
}
