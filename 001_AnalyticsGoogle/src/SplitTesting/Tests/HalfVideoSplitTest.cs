/*
 * A split test whose Enabled and Disabled groups are shared static instances.
 */
namespace SplitTesting.Tests
{
	public class HalfVideoSplitTest
	{
		public static class Groups
		{
			public static readonly SplitTestGroup Enabled = new SplitTestGroup("Enabled");

			public static readonly SplitTestGroup Disabled = new SplitTestGroup("Disabled");
		}
	}
}
