/*
 * A named split test group whose name is fixed at construction.
 */
namespace SplitTesting
{
	public class SplitTestGroup
	{
		public string GroupName { get; private set; }

		public SplitTestGroup(string groupName)
		{
			GroupName = groupName;
		}
	}
}
