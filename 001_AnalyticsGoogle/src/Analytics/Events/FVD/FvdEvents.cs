/*
 * Fvd events for parsing, downloads, launches and remote experiment checks. Each keeps its
 * constructor arguments unchanged, and the using System line supplies TimeSpan.
 */
using System;

namespace Analytics.Events.FVD
{
	public class YoutubeParsingSucceedEvent : IEvent
	{
	}

	public class YoutubeParsingFailedEvent : IEvent
	{
		/// <summary>
		/// The failing URL is stored as given, with no parsing or length limit.
		/// </summary>
		public string ErrorUrl { get; private set; }

		public YoutubeParsingFailedEvent(string errorUrl)
		{
			ErrorUrl = errorUrl;
		}
	}

	public class MaxDownloadsCountAtSameTimeEvent : IEvent
	{
		/// <summary>
		/// Any int is accepted, including zero or negative values.
		/// </summary>
		public int Count { get; private set; }

		public MaxDownloadsCountAtSameTimeEvent(int count)
		{
			Count = count;
		}
	}

	public class FvdApplicationLaunchEvent : IEvent
	{
		public string ShortAppName { get; private set; }

		public string AppVersion { get; private set; }

		public FvdApplicationLaunchEvent(string shortAppName, string appVersion)
		{
			ShortAppName = shortAppName;
			AppVersion = appVersion;
		}
	}

	public class FreeFvdForWebDownloaderApplicationLaunchEvent : IEvent
	{
	}

	public class FreeFvdForWebDownloaderApplicationCloseEvent : IEvent
	{
	}

	public class FreeFvdForWebDownloaderDownloadCompleteEvent : IEvent
	{
	}

	public class PasteUrlEvent : IEvent
	{
	}

	public class RemoteExperimentDeterminationEvent : IEvent
	{
		/// <summary>
		/// The status is a free string here, unlike the enum used by
		/// PayabilityRateDeterminationEvent, and TimerElapsed has no range check.
		/// </summary>
		public string DeterminationStatus { get; private set; }

		public TimeSpan TimerElapsed { get; private set; }

		public RemoteExperimentDeterminationEvent(string determinationStatus, TimeSpan timerElapsed)
		{
			DeterminationStatus = determinationStatus;
			TimerElapsed = timerElapsed;
		}
	}
}
