/*
 * Gathers what the offer window shows and forwards each of its actions to the offer result
 * handler. It copies the offers into a list and takes the title and feature list from the pack's
 * text providers. The payment methods take the offer chosen in the window, since the window can
 * list several.
 */
using System.Collections.Generic;
using System.Linq;
using Monetization.Model;
using Monetization.ResultHandlers;
using Monetization.Services.DesignProviders;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.Wizards
{
    /// <summary>
    /// The offer window: the pack's offers with their prices, its texts and the ways out of it.
    /// </summary>
    public class OfferViewModel
    {
        private readonly IOfferResultHandler _offerResultHandler;

        public IList<IOffer> Offers { get; private set; }

        public string Title { get; private set; }

        public IList<string> Features { get; private set; }

        public IOfferDesignProvider Design { get; private set; }

        public bool IsAlreadyHaveKeyHidden { get; private set; }

        public OfferViewModel(
            IOfferResultHandler offerResultHandler,
            IEnumerable<IOffer> offers,
            PackFormsTextProvider packFormsTextProvider,
            PackFeaturesTextProvider packFeaturesTextProvider,
            IOfferDesignProvider offerDesignProvider,
            bool isAlreadyHaveKeyHidden)
        {
            _offerResultHandler = offerResultHandler;
            // ToList enumerates the sequence once, here, so later changes to its source are not
            // seen by the window.
            Offers = offers.ToList();
            Title = packFormsTextProvider.Title;
            // The feature list is shared with the provider, not copied.
            Features = packFeaturesTextProvider.Features;
            Design = offerDesignProvider;
            IsAlreadyHaveKeyHidden = isAlreadyHaveKeyHidden;
        }

        public void PayWithPayPal(IOffer offer)
        {
            _offerResultHandler.HandlePayWithPayPal(offer);
        }

        public void PayWithFastSpring(IOffer offer)
        {
            _offerResultHandler.HandlePayWithFastSpring(offer);
        }

        public void AlreadyHaveKey()
        {
            _offerResultHandler.HandleAlreadyHaveKey();
        }

        public void Close()
        {
            _offerResultHandler.HandleClose();
        }
    }
}
