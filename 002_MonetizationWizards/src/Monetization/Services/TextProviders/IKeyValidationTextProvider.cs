/*
 * Contract that turns a key validation result into the text to show.
 */
using Common.Tools.License;

namespace Monetization.Services.TextProviders
{
    public interface IKeyValidationTextProvider
    {
        string GetText(KeyValidationResult keyValidationResult);
    }
}
