/*
 * Builds the remove branding pack's text providers from the constant resource texts, returning a
 * new instance on every call.
 */
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.Services.TextProviders
{
    public class RemoveBrandingPackTextProvidersFactory
    {
        public PackFormsTextProvider CreatePackFormsTextProvider()
        {
            return new PackFormsTextProvider(
                Resources.Monetization.RemoveBrandingPackTitle,
                Resources.Monetization.RemoveBrandingPackSuccessMessage);
        }

        public PackFeaturesTextProvider CreatePackFeaturesTextProvider()
        {
            // The feature list is a one-element array, which is fixed in size, so adding to it
            // through IList throws.
            return new PackFeaturesTextProvider(new[]
            {
                Resources.Monetization.RemoveBrandingPackFeatureNoLogo,
            });
        }
    }
}
