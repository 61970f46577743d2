using System.Windows;
using System.Windows.Controls;

namespace XamlCalcApp.FrameworkExtensions
{
    /// <summary>
    /// Template for WPF pages/windows
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// Has to be included, because this class will be used as a type in ViewModelCore.
        /// In ViewModelCore, authom. instanciated ViewModels will get assigned a value for this property
        /// </summary>
        object DataContext { get; set; }
    }
}
