// Stand-in for billing: the PayPal, FastSpring and in-app FastSpring payment systems, which print
// the checkout they open and leave the payment unpaid, and the in-app compatibility checker, which
// answers what the host sets.
using System;
using System.Collections.Generic;
using Common.Tools;
using Monetization.Payments;

namespace Stubs
{
    public class CheckoutPaymentSystem : IPaymentSystem
    {
        private readonly string _name;

        public IList<IPaymentInfo> Payments { get; } = new List<IPaymentInfo>();

        public CheckoutPaymentSystem(string name)
        {
            _name = name;
        }

        public void Pay(IPaymentInfo paymentInfo)
        {
            Payments.Add(paymentInfo);
            Console.WriteLine(_name + " checkout opened for " + ConsoleNavigator.Describe(paymentInfo.Offer) + ", payment " + paymentInfo.Id + ": unpaid");
        }
    }

    public class InAppCompatibilityChecker : ICompatibilityChecker
    {
        public bool Compatible { get; set; }

        public bool IsCompatible()
        {
            return Compatible;
        }
    }
}
