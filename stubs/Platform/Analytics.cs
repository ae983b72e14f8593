// Stand-in for the analytics service GoogleAnalyticsHandler reports to: screens and events are
// logged and kept in Reports.
using System.Collections.Generic;
using UnityEngine;

namespace Platform
{
	public static class Analytics
	{
		public static readonly List<string> Reports = new List<string>();

		/// <summary>
		/// pKind is "screen" or "event"; pValue is left out where the report has none.
		/// </summary>
		public static void Report(string pKind, string pName, string pValue = null)
		{
			string lReport = pKind + " " + pName + (pValue != null ? " " + pValue : "");
			Reports.Add(lReport);
			Debug.Log("Analytics: " + lReport);
		}

		public static void Reset()
		{
			Reports.Clear();
		}
	}
}
