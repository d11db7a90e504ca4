namespace Monetization.Payments
{
    /// <summary>
    /// Collects the parameters passed on to the payment pages.
    /// </summary>
    public interface IPaymentParametersBuilder
    {
        void SetAdditionalParameter(string name, string value);
    }
}
