/*
 * A console driver for the wizard. It parses the entry point from the first argument and registers
 * both split tests: the one-click group follows a flag, and the other test is always disabled. It
 * sets in-app compatibility from a second flag and starts the wizard. The remaining arguments are
 * then replayed as clicks on whichever window the navigator shows. Afterwards it shuts down the
 * analytics sender and prints the fields of every hit the collect endpoint received.
 */
using System;
using System.Linq;
using Monetization.Wizards;
using SplitTesting;
using SplitTesting.Tests;
using Stubs;

namespace Example
{
    /// <summary>
    /// Plays the host: composes both parts with the stand-ins, opens the Remove Branding Pack
    /// wizard for the source given first and performs each following action as the user's click.
    /// </summary>
    public static class Program
    {
        private const string Usage =
            "usage: SOURCE [--one-click] [--in-app] ACTION...\n" +
            "  SOURCE: FromMenu, FromOutputProperties, FromPopupNotification or FromAfterConversionPopup\n" +
            "  ACTION: paypal N | fastspring N (offer N of the offer window), paypal | fastspring (discount offer),\n" +
            "          close, have-key, type KEY, accept, reactivate, get-key, get-free-key";

        public static int Main(string[] args)
        {
            // Matching is case-sensitive, and numeric strings also parse; for example, "2" gives
            // FromPopupNotification, and "9" gives an undefined value that is not rejected.
            if (args.Length == 0 || !Enum.TryParse(args[0], out RemoveBrandingPackPurchaseFormSource source))
            {
                Console.WriteLine(Usage);
                return 1;
            }

            var host = new Host();
            SplitTests.Add<RemoveBrandingOneClickSplitTest>(args.Contains("--one-click")
                ? RemoveBrandingOneClickSplitTest.Groups.Enabled
                : RemoveBrandingOneClickSplitTest.Groups.Disabled);
            SplitTests.Add<HalfVideoSplitTest>(HalfVideoSplitTest.Groups.Disabled);
            host.InAppCompatibility.Compatible = args.Contains("--in-app");

            var wizard = host.WizardFactory.CreateInstance(source);
            // Closes whatever window is still open. The check matters because in the one-click
            // path nothing may have been navigated to.
            wizard.Completed += completedSource =>
            {
                Console.WriteLine("completed: " + completedSource);
                if (host.Navigator.Current != null)
                {
                    host.Navigator.Close();
                }
            };
            Console.WriteLine("> start " + source);
            wizard.Start();

            // Flags are dropped wherever they appear, so an action argument starting with "--" is
            // dropped too.
            var actions = args.Skip(1).Where(a => !a.StartsWith("--")).ToList();
            while (actions.Count > 0)
            {
                var action = actions[0];
                actions.RemoveAt(0);
                string argument = null;
                // && binds tighter than ||, so the next word is taken for "type" whatever it is,
                // but for paypal or fastspring only when it is a number. For example, "paypal 2
                // close" consumes "2", while "paypal close" leaves close as the next action.
                if (actions.Count > 0 && (action == "type" || (action == "paypal" || action == "fastspring") && int.TryParse(actions[0], out _)))
                {
                    argument = actions[0];
                    actions.RemoveAt(0);
                }
                Console.WriteLine("> " + action + (argument == null ? "" : " " + argument));
                Perform(host, action, argument);
            }

            host.AnalyticsSender.HandleApplicationShutdown();
            Console.WriteLine("hits:");
            foreach (var hit in host.Collect.Hits)
            {
                // A field missing from a hit reads as null and prints as empty.
                Console.WriteLine("  tid=" + hit["tid"] + " ec=" + hit["ec"] + " ea=" + hit["ea"] + " el=" + hit["el"]);
            }
            return 0;
        }

        /// <summary>
        /// Clicks on the window that is shown, as the user would.
        /// </summary>
        private static void Perform(Host host, string action, string argument)
        {
            // The window is read once before acting, so each action applies to the window shown
            // when it began.
            var window = host.Navigator.Current;
            var offer = window as OfferViewModel;
            var discountOffer = window as DiscountOfferViewModel;
            var enterKey = window as EnterKeyViewModel;
            // Nonzero only on the offer window with a number in range. With two offers, "paypal 3"
            // gives 0, misses the discount cases because the argument is not null, and ends at the
            // message below.
            var number = int.TryParse(argument, out var n) && offer != null && n >= 1 && n <= offer.Offers.Count ? n : 0;

            switch (action)
            {
                case "paypal" when number > 0:
                    offer.PayWithPayPal(offer.Offers[number - 1]);
                    return;
                case "fastspring" when number > 0:
                    offer.PayWithFastSpring(offer.Offers[number - 1]);
                    return;
                case "paypal" when discountOffer != null && argument == null:
                    discountOffer.PayWithPayPal();
                    return;
                case "fastspring" when discountOffer != null && argument == null:
                    discountOffer.PayWithFastSpring();
                    return;
                case "close" when offer != null:
                    offer.Close();
                    return;
                case "close" when discountOffer != null:
                    discountOffer.Close();
                    return;
                case "close" when enterKey != null:
                    enterKey.Close();
                    return;
                // Tried only after no navigator window has matched. The == true comparison also
                // covers the case where no key wizard has been created yet.
                case "close" when host.AlreadyHaveKeyWizards.Last?.IsShown == true:
                    host.AlreadyHaveKeyWizards.Last.Close();
                    return;
                case "have-key" when offer != null:
                    offer.AlreadyHaveKey();
                    return;
                case "type" when enterKey != null && argument != null:
                    enterKey.Key = argument;
                    Console.WriteLine("window: " + ConsoleNavigator.Describe(enterKey));
                    return;
                case "accept" when enterKey != null:
                    enterKey.Accept();
                    // CanAccept is read after Accept, so the message reports the state the accept
                    // left behind.
                    Console.WriteLine(enterKey.CanAccept ? "key accepted" : "accept is disabled: no key has passed the check");
                    return;
                case "reactivate" when enterKey != null:
                    enterKey.ReactivateKey();
                    return;
                case "get-key" when enterKey != null:
                    enterKey.GetKey();
                    return;
                case "get-free-key" when enterKey != null:
                    enterKey.GetFreeKey();
                    return;
            }
            // Reached for unknown actions and for known actions whose window or argument does not
            // match.
            Console.WriteLine("not possible on the window shown (" + ConsoleNavigator.Describe(window) + "); expected\n" + Usage);
        }
    }
}
