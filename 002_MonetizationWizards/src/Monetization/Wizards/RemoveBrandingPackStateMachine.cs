/*
 * Wraps a Stateless machine that models the selling flow. Initial leads either to the offer window
 * or directly to the installed-key view. The offer and discount offer lead to a PayPal or
 * FastSpring URL state, and those lead on to key entry. Key entry, the success dialog and the
 * installed-key view all close into Completed. Parameterised triggers are registered once in the
 * constructor and kept in two dictionaries, so the Fire overloads can look them up by trigger
 * value.
 */
using System;
using System.Collections.Generic;
using Common.Tools;
using Monetization.Model;
using Stateless;
using State = Monetization.Wizards.RemoveBrandingPackSellingState;
using Trigger = Monetization.Wizards.RemoveBrandingPackStateMachineTrigger;

namespace Monetization.Wizards
{
    /// <summary>
    /// The flow of the Remove Branding Pack selling wizard. Entering a state raises its event
    /// through the executor. A trigger fired from an event handler is queued and runs once the
    /// current transition has finished.
    /// </summary>
    public class RemoveBrandingPackStateMachine : IRemoveBrandingPackStateMachine
    {
        private readonly IExecutor _executor;
        private readonly StateMachine<State, Trigger> _stateMachine;
        /// <summary>
        /// Holds only the two payment-button triggers; calling Fire(trigger, offer) with any other
        /// trigger throws KeyNotFoundException from the dictionary lookup.
        /// </summary>
        private readonly Dictionary<Trigger, StateMachine<State, Trigger>.TriggerWithParameters<IOffer>> _offerTriggers =
            new Dictionary<Trigger, StateMachine<State, Trigger>.TriggerWithParameters<IOffer>>();
        /// <summary>
        /// Holds the four string-carrying key triggers, which Fire(trigger, key) looks up in the
        /// same way.
        /// </summary>
        private readonly Dictionary<Trigger, StateMachine<State, Trigger>.TriggerWithParameters<string>> _keyTriggers =
            new Dictionary<Trigger, StateMachine<State, Trigger>.TriggerWithParameters<string>>();

        public event EventHandler OfferShow;
        public event EventHandler DiscountOfferShow;
        public event EventHandler EnterKeyShow;
        public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        public event EventHandler SuccessDialog;
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        public event Action Completed;

        public RemoveBrandingPackStateMachine(IExecutor executor, State initialState)
        {
            _executor = executor;
            // The starting state is chosen by the caller; for example Initial, from which only
            // OfferShow or EnterKeyInstalledShow are accepted.
            _stateMachine = new StateMachine<State, Trigger>(initialState, FiringMode.Queued);

            var payPal = _offerTriggers[Trigger.OfferPayPalButtonClicked] = _stateMachine.SetTriggerParameters<IOffer>(Trigger.OfferPayPalButtonClicked);
            var fastSpring = _offerTriggers[Trigger.OfferFastSpringButtonClicked] = _stateMachine.SetTriggerParameters<IOffer>(Trigger.OfferFastSpringButtonClicked);
            var typing = _keyTriggers[Trigger.EnterKeyTyping] = _stateMachine.SetTriggerParameters<string>(Trigger.EnterKeyTyping);
            var accept = _keyTriggers[Trigger.EnterKeyAccept] = _stateMachine.SetTriggerParameters<string>(Trigger.EnterKeyAccept);
            var installedShow = _keyTriggers[Trigger.EnterKeyInstalledShow] = _stateMachine.SetTriggerParameters<string>(Trigger.EnterKeyInstalledShow);
            _keyTriggers[Trigger.EnterKeyGetFreeKey] = _stateMachine.SetTriggerParameters<string>(Trigger.EnterKeyGetFreeKey);

            // Any trigger not permitted in the current state makes Stateless throw
            // InvalidOperationException, because no unhandled-trigger action is configured.
            _stateMachine.Configure(State.Initial)
                .Permit(Trigger.OfferShow, State.Offer)
                .Permit(Trigger.EnterKeyInstalledShow, State.EnterKeyInstalled);

            // Closing the offer does not end the flow; it moves to the discount offer.
            _stateMachine.Configure(State.Offer)
                .OnEntry(() => Raise(OfferShow))
                .Permit(Trigger.OfferPayPalButtonClicked, State.OpenPayPalUrl)
                .Permit(Trigger.OfferFastSpringButtonClicked, State.OpenFastSpringUrl)
                .Permit(Trigger.OfferAlreadyHaveKeyClicked, State.EnterKey)
                .Permit(Trigger.CloseClicked, State.DiscountOffer);

            // Here the same payment triggers lead to the FromDiscount states, so the state records
            // which window the payment started from. Close ends the flow.
            _stateMachine.Configure(State.DiscountOffer)
                .OnEntry(() => Raise(DiscountOfferShow))
                .Permit(Trigger.OfferPayPalButtonClicked, State.OpenPayPalUrlFromDiscount)
                .Permit(Trigger.OfferFastSpringButtonClicked, State.OpenFastSpringUrlFromDiscount)
                .Permit(Trigger.OfferAlreadyHaveKeyClicked, State.EnterKey)
                .Permit(Trigger.CloseClicked, State.Completed);

            // Both PayPal states can only be entered through the typed payPal trigger, so
            // OnEntryFrom always fires and always carries the offer that was clicked.
            foreach (var state in new[] { State.OpenPayPalUrl, State.OpenPayPalUrlFromDiscount })
            {
                _stateMachine.Configure(state)
                    .OnEntryFrom(payPal, offer => Raise(UrlPayPalOpening, new OfferAcceptedEventArgs(offer)))
                    .Permit(Trigger.UrlOpened, State.EnterKey);
            }

            // The FastSpring counterpart of the loop above, with the same guarantee that the entry
            // carries the offer.
            foreach (var state in new[] { State.OpenFastSpringUrl, State.OpenFastSpringUrlFromDiscount })
            {
                _stateMachine.Configure(state)
                    .OnEntryFrom(fastSpring, offer => Raise(UrlFastspringOpening, new OfferAcceptedEventArgs(offer)))
                    .Permit(Trigger.UrlOpened, State.EnterKey);
            }

            // The internal transitions keep the state and do not rerun OnEntry, so typing or
            // accepting a key never raises EnterKeyShow again. Get-key and get-free-key return to
            // the full Offer state even when key entry was reached from the discount offer, and
            // that re-raises OfferShow.
            _stateMachine.Configure(State.EnterKey)
                .OnEntry(() => Raise(EnterKeyShow))
                .InternalTransition(typing, (key, transition) => Raise(EnterKeyTyping, new KeyChangedEventArgs(key)))
                .InternalTransition(accept, (key, transition) => Raise(EnterKeyAccept, new KeyChangedEventArgs(key)))
                .Permit(Trigger.SuccessDialogShow, State.SuccessDialog)
                .Permit(Trigger.EnterKeyGetKey, State.Offer)
                .Permit(Trigger.EnterKeyGetFreeKey, State.Offer)
                .Permit(Trigger.CloseClicked, State.Completed);

            _stateMachine.Configure(State.SuccessDialog)
                .OnEntry(() => Raise(SuccessDialog))
                .Permit(Trigger.CloseClicked, State.Completed);

            // Reachable only from Initial through installedShow, so the key in the event is the
            // one passed to that Fire call.
            _stateMachine.Configure(State.EnterKeyInstalled)
                .OnEntryFrom(installedShow, key => Raise(EnterKeyInstalled, new KeyChangedEventArgs(key)))
                .Permit(Trigger.CloseClicked, State.Completed);

            // Completed has no permitted triggers, so any Fire after this point throws.
            _stateMachine.Configure(State.Completed)
                .OnEntry(() => _executor.Execute(() => Completed?.Invoke()));
        }

        public State CurrentState => _stateMachine.State;

        public void Fire(Trigger trigger)
        {
            _stateMachine.Fire(trigger);
        }

        public void Fire(Trigger trigger, IOffer offer)
        {
            // Throws KeyNotFoundException for triggers that carry no offer.
            _stateMachine.Fire(_offerTriggers[trigger], offer);
        }

        public void Fire(Trigger trigger, string key)
        {
            _stateMachine.Fire(_keyTriggers[trigger], key);
        }

        /// <summary>
        /// The delegate is read when the entry action runs. With an executor that defers work,
        /// handlers added or removed before the deferred action runs are not seen.
        /// </summary>
        private void Raise(EventHandler handler)
        {
            _executor.Execute(() => handler?.Invoke(this, EventArgs.Empty));
        }

        private void Raise<TEventArgs>(EventHandler<TEventArgs> handler, TEventArgs eventArgs)
        {
            _executor.Execute(() => handler?.Invoke(this, eventArgs));
        }
    }
}
