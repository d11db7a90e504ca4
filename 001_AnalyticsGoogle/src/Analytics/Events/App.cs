/*
 * Two application tags: Fvc is 0, and so the default value, and Fvd is 1.
 */
namespace Analytics.Events
{
	public enum App
	{
		Fvc,
		Fvd,
	}
}
