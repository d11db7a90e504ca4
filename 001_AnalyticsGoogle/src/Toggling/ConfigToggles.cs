namespace Toggling
{
	/// <summary>
	/// The free edition of the downloader.
	/// </summary>
	public class FreeFvdConfigToggle
	{
	}

	/// <summary>
	/// The free downloader that goes with the web downloader service.
	/// </summary>
	public class FreeFvdForWebDownloaderConfigToggle
	{
	}
}
