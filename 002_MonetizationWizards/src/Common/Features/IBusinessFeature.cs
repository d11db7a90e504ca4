/*
 * Contract for a feature that reports whether it is applicable.
 */
namespace Common.Features
{
    public interface IBusinessFeature
    {
        bool IsApplicable();
    }
}
