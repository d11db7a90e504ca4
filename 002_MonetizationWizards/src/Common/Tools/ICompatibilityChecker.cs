/*
 * Contract for a yes-or-no compatibility check.
 */
namespace Common.Tools
{
    public interface ICompatibilityChecker
    {
        bool IsCompatible();
    }
}
