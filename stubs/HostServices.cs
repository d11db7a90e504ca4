// Stand-ins for the host's own services that the selling wizard is composed with: the pack,
// prices and discount, currency, offers, payment parameters, key-validation texts, the Giraffe
// condition, design and countdown, offer analytics, key-activation statistics and the
// already-have-key wizard.
using System;
using System.Collections.Generic;
using Common.Features;
using Common.Models;
using Common.Tools.License;
using Monetization.Model;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.DesignProviders;
using Monetization.Services.TextProviders;
using Monetization.Wizards;

namespace Stubs
{
    public class HostPack : IPack, ILicense
    {
        public string Key { get; private set; }

        public bool IsInstalled => Key != null;

        public ILicense GetLicense()
        {
            return this;
        }

        public void Activate(string key)
        {
            Key = key;
            Console.WriteLine("pack activated");
        }
    }

    public class PriceProvider : ISubscriptionPricesProvider, IDiscountPriceProvider, IOfferCurrencyProvider
    {
        private readonly decimal _oneYearPrice;
        private readonly decimal _unlimitedPrice;
        private readonly int _discount;
        private readonly Currency _currency;

        public PriceProvider(decimal oneYearPrice, decimal unlimitedPrice, int discount, Currency currency)
        {
            _oneYearPrice = oneYearPrice;
            _unlimitedPrice = unlimitedPrice;
            _discount = discount;
            _currency = currency;
        }

        public decimal GetPrice(OfferType offerType)
        {
            return offerType == OfferType.OneYear ? _oneYearPrice : _unlimitedPrice;
        }

        public int GetDiscount()
        {
            return _discount;
        }

        public decimal GetDiscountPrice()
        {
            return Math.Round(_unlimitedPrice * (100 - _discount) / 100, 2);
        }

        public Currency GetCurrency()
        {
            return _currency;
        }
    }

    public class PackOffersFactory : IPackOffersFactory
    {
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;

        public PackOffersFactory(IOfferCurrencyProvider offerCurrencyProvider)
        {
            _offerCurrencyProvider = offerCurrencyProvider;
        }

        public IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            foreach (var offerType in new[] { OfferType.OneYear, OfferType.Unlimited })
            {
                yield return new Offer(subscriptionPricesProvider.GetPrice(offerType), Products.RemoveBranding,
                    PackType.RemoveBranding, offerType, _offerCurrencyProvider.GetCurrency(), null);
            }
        }
    }

    public class PaymentParametersBuilder : IPaymentParametersBuilder
    {
        public IDictionary<string, string> Parameters { get; } = new Dictionary<string, string>();

        public void SetAdditionalParameter(string name, string value)
        {
            Parameters[name] = value;
            Console.WriteLine("payment parameter " + name + "=" + value);
        }
    }

    public class KeyValidationTextProvider : IKeyValidationTextProvider
    {
        public string GetText(KeyValidationResult keyValidationResult)
        {
            return keyValidationResult.IsValid ? "the key is valid" : "the key is not valid";
        }
    }

    public class GiraffeCondition : IBusinessFeature
    {
        public bool Applicable { get; set; }

        public bool IsApplicable()
        {
            return Applicable;
        }
    }

    public class OfferDesign : IOfferDesignProvider, IDiscountOfferDesignProvider, ICountdownModel
    {
    }

    public class OfferAnalytics : IOfferAnalyticsSender, IDiscountOfferAnalyticsSender
    {
        public IList<string> Sent { get; } = new List<string>();

        public void SendShowOfferEvent(string packName, string source)
        {
            Sent.Add("show_offer " + packName);
        }

        public void SendPaySelectedEvent(IOffer offer, string paymentSystem, string source)
        {
            Sent.Add("pay_selected " + offer.Type + " " + paymentSystem);
        }

        public void SendShowDiscountOfferEvent(string packName)
        {
            Sent.Add("show_discount_offer " + packName);
        }

        public void SendPaySelectedDiscountEvent(IOffer offer, string paymentSystem)
        {
            Sent.Add("pay_selected_discount " + offer.Type + " " + paymentSystem);
        }
    }

    public class KeyActivationStatistics : IKeyActivationStatisticsSender
    {
        public IList<string> ActivatedKeys { get; } = new List<string>();

        public void SendKeyActivation(string key)
        {
            ActivatedKeys.Add(key);
        }
    }

    /// <summary>
    /// Shows the already-have-key wizard and completes it when the customer closes it.
    /// </summary>
    public class AlreadyHaveKeyWizard : IAlreadyHaveKeyWizard
    {
        public event Action Completed;

        public bool IsShown { get; private set; }

        public void Start()
        {
            IsShown = true;
            Console.WriteLine("window: already-have-key wizard");
        }

        public void Close()
        {
            IsShown = false;
            Console.WriteLine("window closed");
            Completed?.Invoke();
        }
    }

    public class AlreadyHaveKeyWizardFactory : IAlreadyHaveKeyWizardFactory
    {
        public AlreadyHaveKeyWizard Last { get; private set; }

        public IAlreadyHaveKeyWizard CreateInstance()
        {
            return Last = new AlreadyHaveKeyWizard();
        }
    }
}
