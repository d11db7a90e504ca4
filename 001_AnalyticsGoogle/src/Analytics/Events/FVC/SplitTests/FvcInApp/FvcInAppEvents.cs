/*
 * Loading and timing events. All of them implement IEvent with no split test group, and each
 * stores its arguments unchanged.
 */
using System;

namespace Analytics.Events.FVC.SplitTests.FvcInApp
{
	public class WarmupFinishedEvent : IEvent
	{
		/// <summary>
		/// Whole seconds as an int, so the caller decides how fractions are rounded or dropped.
		/// </summary>
		public int LoadingTimeInSeconds { get; private set; }

		public WarmupFinishedEvent(int loadingTimeInSeconds)
		{
			LoadingTimeInSeconds = loadingTimeInSeconds;
		}
	}

	public class InternetExplorerVersionEvent : IEvent
	{
		/// <summary>
		/// System.Version, brought in by the using System line; a null reference is stored as is.
		/// </summary>
		public Version Version { get; private set; }

		public InternetExplorerVersionEvent(Version version)
		{
			Version = version;
		}
	}

	public class StartLoadingEvent : IEvent
	{
		/// <summary>
		/// Start, success and failure share PackName, so one load can be matched across the three
		/// only by that string. Only success carries a duration.
		/// </summary>
		public string PackName { get; private set; }

		public StartLoadingEvent(string packName)
		{
			PackName = packName;
		}
	}

	public class SuccessLoadingEvent : IEvent
	{
		public int LoadingTimeInSeconds { get; private set; }

		public string PackName { get; private set; }

		public SuccessLoadingEvent(int loadingTimeInSeconds, string packName)
		{
			LoadingTimeInSeconds = loadingTimeInSeconds;
			PackName = packName;
		}
	}

	public class FailureLoadingEvent : IEvent
	{
		public string PackName { get; private set; }

		public FailureLoadingEvent(string packName)
		{
			PackName = packName;
		}
	}
}
