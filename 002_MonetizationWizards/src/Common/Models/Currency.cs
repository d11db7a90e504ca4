/*
 * The currencies an offer can be priced in, with the sign shown beside a price.
 */
namespace Common.Models
{
    public enum Currency
    {
        Usd,
        Eur,
    }

    public static class CurrencyExtensions
    {
        public static string ToCurrencySign(this Currency currency)
        {
            // Any value other than Eur maps to the dollar sign.
            return currency == Currency.Eur ? "€" : "$";
        }
    }
}
