using System.ComponentModel;

namespace XamlCalcApp.FrameworkExtensions
{
    /// <summary>
    /// Base class for the ViewModels of WPF pages/windows
    /// </summary>
    public abstract class ViewModelCore<T> : INotifyPropertyChanged where T : IView
    {
        /// <summary>
        /// Keeps the view and assigns this ViewModel to its DataContext
        /// </summary>
        /// <param name="view">The view; may be null, to be checked by the derived ViewModel</param>
        protected ViewModelCore(T view)
        {
            // DataContext is set before the derived constructor body runs, so derived state is
            // still unset at that moment.
            View = view;

            if (view != null)
                view.DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T View { get; private set; }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is read only once, so a listener removed between the check and the call
            // cannot cause a null invocation.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
