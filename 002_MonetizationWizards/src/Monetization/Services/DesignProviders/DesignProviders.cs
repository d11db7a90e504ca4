namespace Monetization.Services.DesignProviders
{
    /// <summary>
    /// The look of the offer window.
    /// </summary>
    public interface IOfferDesignProvider
    {
    }

    /// <summary>
    /// The look of the discount offer window.
    /// </summary>
    public interface IDiscountOfferDesignProvider
    {
    }
}
