/*
 * Contract for code that reacts when the application shuts down.
 */
namespace Common.Tools
{
	public interface IApplicationShutdownHandler
	{
		void HandleApplicationShutdown();
	}
}
