/*
 * Defines the states, triggers, event-argument types and the interface of the Remove Branding Pack
 * selling state machine.
 */
using System;
using Monetization.Model;

namespace Monetization.Wizards
{
    public enum RemoveBrandingPackSellingState
    {
        Initial,
        Offer,
        DiscountOffer,
        /// <summary>
        /// The four URL states come in pairs, so the same payment can be told apart by whether it
        /// came from the offer or from the discount offer.
        /// </summary>
        OpenPayPalUrl,
        OpenFastSpringUrl,
        OpenPayPalUrlFromDiscount,
        OpenFastSpringUrlFromDiscount,
        EnterKey,
        SuccessDialog,
        EnterKeyInstalled,
        Completed,
    }

    public enum RemoveBrandingPackStateMachineTrigger
    {
        OfferShow,
        OfferPayPalButtonClicked,
        OfferFastSpringButtonClicked,
        OfferAlreadyHaveKeyClicked,
        CloseClicked,
        UrlOpened,
        /// <summary>
        /// EnterKeyTyping and EnterKeyAccept carry the key text and are handled without leaving the
        /// key-entry state.
        /// </summary>
        EnterKeyTyping,
        EnterKeyAccept,
        EnterKeyGetKey,
        EnterKeyGetFreeKey,
        SuccessDialogShow,
        /// <summary>
        /// Carries the installed key and is permitted only from the Initial state.
        /// </summary>
        EnterKeyInstalledShow,
    }

    public class OfferAcceptedEventArgs : EventArgs
    {
        /// <summary>
        /// The setter is private, so the offer is fixed when the arguments are created.
        /// </summary>
        public IOffer Offer { get; private set; }

        public OfferAcceptedEventArgs(IOffer offer)
        {
            Offer = offer;
        }
    }

    public class KeyChangedEventArgs : EventArgs
    {
        public string Key { get; private set; }

        public KeyChangedEventArgs(string key)
        {
            Key = key;
        }
    }

    public interface IRemoveBrandingPackStateMachine
    {
        event EventHandler OfferShow;
        event EventHandler DiscountOfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;

        RemoveBrandingPackSellingState CurrentState { get; }

        void Fire(RemoveBrandingPackStateMachineTrigger trigger);

        /// <summary>
        /// Accepts only the two payment-button triggers.
        /// </summary>
        void Fire(RemoveBrandingPackStateMachineTrigger trigger, IOffer offer);

        /// <summary>
        /// Accepts only the four key triggers; other triggers have no string-typed form.
        /// </summary>
        void Fire(RemoveBrandingPackStateMachineTrigger trigger, string key);
    }
}
