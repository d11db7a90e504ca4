/*
 * Contract for validating a license key, with a flag that asks for an online check.
 */
namespace Common.Tools.License
{
    public interface ILicenseChecker
    {
        KeyValidationResult CheckKey(string key, bool checkOnline);
    }
}
