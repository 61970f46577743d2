using System.Windows;

namespace XamlCalcApp.FrameworkExtensions
{
    public interface IView
    {
        object DataContext { get; set; }
    }
}
