namespace Analytics.Events
{
	/// <summary>
	/// Events of the main window's menus. RemoveBranding is an item of the Help menu and so is
	/// nested in MenuHelp, but it does not derive from it.
	/// </summary>
	public static class MainWindowEvents
	{
		public class MenuHelp : IEvent
		{
			public class RemoveBranding : IEvent
			{
			}
		}
	}
}
