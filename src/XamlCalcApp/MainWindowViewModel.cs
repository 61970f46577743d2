/*
 * Exposes a calculator window's button commands and its display text for data binding. The
 * constructor passes MainView.Instance to the base, throws if View is then null, and wraps each of
 * the view's digit, decimal-dot and operator handlers in a RelayCommand. A bound button therefore
 * runs the view's method directly. CurrentValue holds the display text, starting at "0", and
 * raises a change notification only when the text actually changes.
 */
using Jalsafen.Utils;
using System;
using XamlCalcApp.FrameworkExtensions;

namespace XamlCalcApp
{
    class MainWindowViewModel : ViewModelCore<MainView>
    {
        private MainModel _model = null;
        /// <summary>
        /// Initial display text; the setter compares against it, so assigning "0" first raises no
        /// notification.
        /// </summary>
        private string _currentValue = "0";

        /// <summary>
        /// Each command property is assigned once in the constructor, and its auto-implemented
        /// private setter raises no change notification, so bindings must read it after
        /// construction.
        /// </summary>
        public RelayCommand NumberZero { get; private set; }
        
        public RelayCommand NumberOne { get; private set; }
        
        public RelayCommand NumberTwo { get; private set; }
        
        public RelayCommand NumberThree { get; private set; }
        
        public RelayCommand NumberFour { get; private set; }
        
        public RelayCommand NumberFife { get; private set; }
        
        public RelayCommand NumberSix { get; private set; }
        
        public RelayCommand NumberSeven { get; private set; }
        
        public RelayCommand NumberEight { get; private set; }
        
        public RelayCommand NumberNine { get; private set; }
        
        public RelayCommand NumberDecimalDot { get; private set; }
        
        public RelayCommand CalculateDivide { get; private set; }
        
        public RelayCommand CalculateMultiply { get; private set; }
        
        public RelayCommand CalculateSubtract { get; private set; }
        
        public RelayCommand CalculateAdd { get; private set; }
        
        public RelayCommand CalculateResult { get; private set; }

        public MainWindowViewModel()
            : base(MainView.Instance)
        {
            // The wiring below dereferences View for every command, so this check turns a missing
            // view into one descriptive error here.
            if (View == null)
                throw new NullReferenceException("MainWindowViewModel::ctr(): The 'View' property must not be null! Subsequent functionality depends on it.");

            _model = new MainModel();

            // Each command forwards to the view's matching handler as a method group, so the
            // button logic lives in the view rather than in this class.
            NumberZero = new RelayCommand(View.NumberZero_Action);
            NumberOne = new RelayCommand(View.NumberOne_Action);
            NumberTwo = new RelayCommand(View.NumberTwo_Action);
            NumberThree = new RelayCommand(View.NumberThree_Action);
            NumberFour = new RelayCommand(View.NumberFour_Action);
            NumberFife = new RelayCommand(View.NumberFife_Action);
            NumberSix = new RelayCommand(View.NumberSix_Action);
            NumberSeven = new RelayCommand(View.NumberSeven_Action);
            NumberEight = new RelayCommand(View.NumberEight_Action);
            NumberNine = new RelayCommand(View.NumberNine_Action);
            NumberDecimalDot = new RelayCommand(View.NumberDecimalDot_Action);

            CalculateDivide = new RelayCommand(View.CalculateDivide_Action);
            CalculateMultiply = new RelayCommand(View.CalculateMultiply_Action);
            CalculateSubtract = new RelayCommand(View.CalculateSubtract_Action);
            CalculateAdd = new RelayCommand(View.CalculateAdd_Action);
            CalculateResult = new RelayCommand(View.CalculateResult_Action);   
        }

        public string CurrentValue
        {
            get
            {
                return _currentValue;
            }
            set
            {
                // Equal text returns early, so re-assigning "12" over "12" raises no
                // PropertyChanged.
                if (_currentValue == value) return;

                _currentValue = value;
                // The name string must match the property name exactly, or bound controls will not
                // refresh.
                RaisePropertyChanged("CurrentValue");
            }
        }
    }
}
