namespace Monetization.Model
{
    public enum OfferType
    {
        OneYear,
        Unlimited,
    }

    public enum PackType
    {
        RemoveBranding,
    }

    /// <summary>
    /// The product names the payment systems sell.
    /// </summary>
    public static class Products
    {
        public const string RemoveBranding = "RemoveBranding";
    }
}
