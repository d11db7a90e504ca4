namespace Monetization.Services.TextProviders.PackForms
{
    /// <summary>
    /// The texts a pack's windows show: its title and the message shown once it is activated.
    /// </summary>
    public class PackFormsTextProvider
    {
        public string Title { get; private set; }

        public string SuccessMessage { get; private set; }

        public PackFormsTextProvider(string title, string successMessage)
        {
            Title = title;
            SuccessMessage = successMessage;
        }
    }
}
