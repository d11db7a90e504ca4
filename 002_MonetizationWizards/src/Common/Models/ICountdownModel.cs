namespace Common.Models
{
    /// <summary>
    /// The countdown shown with a time-limited offer.
    /// </summary>
    public interface ICountdownModel
    {
    }
}
