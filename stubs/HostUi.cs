// Stand-in for the host's UI: a wizard window that prints the view model it shows, a modal notify
// dialog that prints its message and is closed at once, and an executor that runs actions at once
// on the calling thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.DravotoDialogs;
using Common.Models;
using Common.Services;
using Common.Tools;
using Monetization.Model;
using Monetization.Wizards;

namespace Stubs
{
    public class ConsoleNavigator : INavigator
    {
        public object Current { get; private set; }

        public void NavigateTo(object viewModel)
        {
            Current = viewModel;
            Console.WriteLine("window: " + Describe(viewModel));
        }

        public void Close()
        {
            Current = null;
            Console.WriteLine("window closed");
        }

        public static string Describe(object viewModel)
        {
            switch (viewModel)
            {
                case OfferViewModel offer:
                    return offer.Title + " offer: " + string.Join(", ", offer.Offers.Select((o, i) => (i + 1) + ") " + Describe(o)));
                case DiscountOfferViewModel discountOffer:
                    return "discount offer: " + discountOffer.Text + " " + Describe(discountOffer.Offer);
                case EnterKeyViewModel enterKey when enterKey.IsInstalled:
                    return "installed key " + enterKey.Key;
                case EnterKeyViewModel enterKey:
                    return "key entry" + (enterKey.Key == null ? "" : " " + enterKey.Key + ": " + enterKey.ValidationText);
                default:
                    return "none";
            }
        }

        public static string Describe(IOffer offer)
        {
            return offer.Type + " " + offer.Currency.ToCurrencySign() + offer.Price.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class ConsoleNotifyDialogShower : INotifyDialogShower
    {
        public IList<string> Messages { get; } = new List<string>();

        public void Show(string message)
        {
            Messages.Add(message);
            Console.WriteLine("dialog: " + message);
        }
    }

    public class ImmediateExecutor : IExecutor
    {
        public void Execute(Action action)
        {
            action();
        }
    }
}
