// Stand-in for Unity Ads (UnityEngine.Advertisements): always supported and ready; a shown ad finishes one frame later
// and reports ShowResult.Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static List<Action<ShowResult>> shown = new List<Action<ShowResult>>();

		static Advertisement()
		{
			EngineHost.FrameTick += Finish;
			EngineHost.Resetting += () => { isInitialized = false; shown.Clear(); };
		}

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			shown.Add(showOptions != null ? showOptions.resultCallback : null);
		}

		/// <summary>
		/// Every queued ad reports Finished at the next frame tick; Unity Ads can also report
		/// Skipped or Failed.
		/// </summary>
		static void Finish()
		{
			Action<ShowResult>[] now = shown.ToArray();
			shown.Clear();
			foreach (Action<ShowResult> callback in now)
				if (callback != null) callback(ShowResult.Finished);
		}
	}
}
