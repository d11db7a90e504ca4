namespace Common.DravotoDialogs
{
    public interface INotifyDialogShower
    {
        /// <summary>
        /// Shows a modal message and returns once the user has closed it.
        /// </summary>
        void Show(string message);
    }
}
