/*
 * Eight empty marker events for main window banners, popups and buttons. From code in
 * Analytics.Events.FVC, the bare name MainWindowEvents finds this namespace, not the static class
 * of the same name.
 */
namespace Analytics.Events.FVC.MainWindowEvents
{
	public class WebPackPopupShowEvent : IEvent
	{
	}

	public class RemoveBrandingOutputConvertClickedEvent : IEvent
	{
	}

	public class RemoveBrandingOutputFormShownEvent : IEvent
	{
	}

	public class GoldPackBannerShowEvent : IEvent
	{
	}

	public class GoldPackBannerInstallClickedEvent : IEvent
	{
	}

	public class SubtitlesPackBannerShowEvent : IEvent
	{
	}

	public class SubtitlesPackBannerInstallClickedEvent : IEvent
	{
	}

	public class DonateClickedEvent : IEvent
	{
	}
}
