namespace Monetization.Payments
{
    public interface IPaymentSystem
    {
        /// <summary>
        /// Opens the checkout of this payment system for the offer.
        /// </summary>
        void Pay(IPaymentInfo paymentInfo);
    }
}
