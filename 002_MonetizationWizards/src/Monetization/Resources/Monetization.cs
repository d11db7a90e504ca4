namespace Monetization.Resources
{
    /// <summary>
    /// The texts of the monetization windows. The Caramba text takes the discount in percent, the
    /// discount price and the currency sign.
    /// </summary>
    public static class Monetization
    {
        public const string CarambaForRemoveBrandingPack = "Caramba! {0}% off: remove the branding for only {2}{1}.";

        public const string RemoveBrandingPackTitle = "Remove Branding Pack";

        public const string RemoveBrandingPackSuccessMessage = "The Remove Branding Pack is activated.";

        public const string RemoveBrandingPackFeatureNoLogo = "No logo in your converted videos";
    }
}
