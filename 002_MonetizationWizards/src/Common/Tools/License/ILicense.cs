/*
 * Contract for a license that exposes its key as a string.
 */
namespace Common.Tools.License
{
    public interface ILicense
    {
        string Key { get; }
    }
}
