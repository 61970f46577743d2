using System;
using System.Windows; // to get access to things like Point, Size and the window functionality
using System.Windows.Controls; // to get access to things like Label, Stackpanel, etc.
using System.Windows.Input; // to get access to things like Key and MouseButton
using System.Windows.Media; // to get access to things like Brush
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using XamlCalcApp.FrameworkExtensions;

namespace XamlGeometryApp
{
    #region ViewModel

    internal class MainWindowViewModel : ViewModelCore<MainView>
    {
        private MainModel _model = null;


        public MainWindowViewModel()
            : base(MainView.Instance)
        {
            // MainView.Instance must already be set when this view model is built. Otherwise
            // construction throws here, before a MainModel is created.
            if (View == null)
                throw new NullReferenceException("MainWindowViewModel::ctr(): The 'View' property must not be " +
                                                 "null! Subsequent functionality depends on it.");
            // The model is created only after the view check passes.
            _model = new MainModel();
        }


    }

    public class MainModel
    {
        public MainModel()
        {

        }
    }

    #endregion
}
