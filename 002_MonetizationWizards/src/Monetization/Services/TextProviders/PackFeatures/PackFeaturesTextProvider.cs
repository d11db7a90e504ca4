using System.Collections.Generic;

namespace Monetization.Services.TextProviders.PackFeatures
{
    /// <summary>
    /// The list of what a pack gives, shown with its offers.
    /// </summary>
    public class PackFeaturesTextProvider
    {
        public IList<string> Features { get; private set; }

        public PackFeaturesTextProvider(IList<string> features)
        {
            Features = features;
        }
    }
}
