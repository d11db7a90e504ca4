using System;
using System.Collections.Concurrent;

namespace ConfigCommon
{
	/// <summary>
	/// The toggles switched on for this run of the application.
	/// </summary>
	public static class Configuration
	{
		private static readonly ConcurrentDictionary<Type, bool> EnabledToggles = new ConcurrentDictionary<Type, bool>();

		public static void Enable<T>()
		{
			EnabledToggles[typeof(T)] = true;
		}

		public static bool IsEnabled<T>()
		{
			return EnabledToggles.ContainsKey(typeof(T));
		}
	}
}
