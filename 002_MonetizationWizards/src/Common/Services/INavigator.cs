namespace Common.Services
{
    /// <summary>
    /// The wizard window: it shows one view model at a time.
    /// </summary>
    public interface INavigator
    {
        void NavigateTo(object viewModel);

        void Close();
    }
}
