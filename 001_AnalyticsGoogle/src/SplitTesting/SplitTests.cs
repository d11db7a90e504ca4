using System;
using System.Collections.Concurrent;

namespace SplitTesting
{
	/// <summary>
	/// The split tests the application runs, each with the group this user was put in.
	/// </summary>
	public static class SplitTests
	{
		private static readonly ConcurrentDictionary<Type, SplitTestGroup> Groups = new ConcurrentDictionary<Type, SplitTestGroup>();

		public static void Add<T>(SplitTestGroup group)
		{
			Groups[typeof(T)] = group;
		}

		public static bool WasAdded<T>()
		{
			return Groups.ContainsKey(typeof(T));
		}

		public static SplitTestGroup GetSplitTestGroupFor<T>()
		{
			return Groups[typeof(T)];
		}
	}
}
