/*
 * Pairs an offer with a Guid that identifies one payment, through an interface and an immutable
 * class that stores both as given.
 */
using System;
using Monetization.Model;

namespace Monetization.Payments
{
    public interface IPaymentInfo
    {
        Guid Id { get; }

        IOffer Offer { get; }
    }

    public class PaymentInfo : IPaymentInfo
    {
        public Guid Id { get; private set; }

        public IOffer Offer { get; private set; }

        public PaymentInfo(Guid id, IOffer offer)
        {
            Id = id;
            Offer = offer;
        }
    }
}
