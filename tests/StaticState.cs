using System.Collections;
using System.Reflection;
using ConfigCommon;
using SplitTesting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
	/// <summary>
	/// Split tests and toggles are process-wide, so each test starts with none of them.
	/// </summary>
	public static class StaticState
	{
		public static void Reset()
		{
			Clear(typeof(SplitTests));
			Clear(typeof(Configuration));
		}

		private static void Clear(System.Type type)
		{
			foreach (var field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			{
				((IDictionary)field.GetValue(null)).Clear();
			}
		}
	}
}
