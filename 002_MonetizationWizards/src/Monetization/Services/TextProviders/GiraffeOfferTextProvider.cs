namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// The text of the discount ("Giraffe") offer: the format gets the discount in percent, the
    /// discount price and the currency sign, in that order.
    /// </summary>
    public class GiraffeOfferTextProvider
    {
        public string Text { get; private set; }

        public GiraffeOfferTextProvider(string format, int discount, decimal discountPrice, string currencySign)
        {
            Text = string.Format(format, discount, discountPrice, currencySign);
        }
    }
}
