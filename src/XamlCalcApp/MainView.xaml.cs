/*
 * Runs a four-function calculator whose display text lives in the view model's CurrentValue. Digit
 * and dot keys edit that text, and operator keys hand it to Calculate. Calculate keeps one stored
 * operand and one pending operator, so evaluation is strictly left to right with no precedence.
 * The _startNewNumber flag ties the two paths together: an operator sets it, and the next digit
 * clears it by replacing the display instead of appending.
 */
using System;
using System.Globalization;
using System.Windows;
using XamlCalcApp.FrameworkExtensions;

namespace XamlCalcApp
{
    public partial class MainView : Window, IView
    {
        /// <summary>
        /// Set by the constructor, so Instance returns the most recently constructed window.
        /// </summary>
        private static MainView _instance = null;
        private double _operand = 0;
        private char _pendingOperator = '='; // '=' while no operator is pending
        /// <summary>
        /// True right after an operator, so the next key starts a fresh number.
        /// </summary>
        private bool _startNewNumber = false;

        public MainView()
        {
            _instance = this;
            InitializeComponent();
        }

        public static MainView Instance { get { return _instance; } }

        [STAThread]
        public static void Main()
        {
            var application = new Application();
            var view = new MainView();

            // The object is not kept here, but the ViewModel property casts DataContext to
            // MainWindowViewModel, so this instance must end up as the view's DataContext.
            new MainWindowViewModel();
            application.Run(view);
        }

        private MainWindowViewModel ViewModel { get { return (MainWindowViewModel)DataContext; } }

        #region Number keys
        public void NumberZero_Action(object parameter)
        {
            AddDigit("0");
        }

        public void NumberOne_Action(object parameter)
        {
            AddDigit("1");
        }

        public void NumberTwo_Action(object parameter)
        {
            AddDigit("2");
        }

        public void NumberThree_Action(object parameter)
        {
            AddDigit("3");
        }

        public void NumberFour_Action(object parameter)
        {
            AddDigit("4");
        }

        public void NumberFife_Action(object parameter)
        {
            AddDigit("5");
        }

        public void NumberSix_Action(object parameter)
        {
            AddDigit("6");
        }

        public void NumberSeven_Action(object parameter)
        {
            AddDigit("7");
        }

        public void NumberEight_Action(object parameter)
        {
            AddDigit("8");
        }

        public void NumberNine_Action(object parameter)
        {
            AddDigit("9");
        }

        public void NumberDecimalDot_Action(object parameter)
        {
            var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // After an operator, a dot starts a fresh "0" plus separator entry; otherwise a second
            // separator is ignored.
            if (_startNewNumber)
                AddDigit("0" + separator);
            else if (!ViewModel.CurrentValue.Contains(separator))
                ViewModel.CurrentValue += separator;
        }

        private void AddDigit(string digit)
        {
            // Replacing a lone "0" avoids leading zeros: with "0" shown, pressing 7 displays "7",
            // not "07".
            if (_startNewNumber || ViewModel.CurrentValue == "0")
                ViewModel.CurrentValue = digit;
            else
                ViewModel.CurrentValue += digit;

            _startNewNumber = false;
        }
        #endregion

        #region Operator keys
        public void CalculateDivide_Action(object parameter)
        {
            Calculate('/');
        }

        public void CalculateMultiply_Action(object parameter)
        {
            Calculate('*');
        }

        public void CalculateSubtract_Action(object parameter)
        {
            Calculate('-');
        }

        public void CalculateAdd_Action(object parameter)
        {
            Calculate('+');
        }

        public void CalculateResult_Action(object parameter)
        {
            Calculate('=');
        }

        /// <summary>
        /// Computes the pending operator, if a number was entered after it or '=' was pressed, and keeps the next one.
        /// </summary>
        private void Calculate(char nextOperator)
        {
            double value;

            // Text that does not parse, for example an infinity from dividing by zero, makes the
            // key do nothing.
            if (!double.TryParse(ViewModel.CurrentValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                return;

            // Example: 5, +, 3, = gives 5+3=8. Pressing + then = right away computes 5+5=10,
            // because the display still shows the operand.
            if (_pendingOperator != '=' && (!_startNewNumber || nextOperator == '='))
            {
                switch (_pendingOperator)
                {
                    case '/': value = _operand / value; break;
                    case '*': value = _operand * value; break;
                    case '-': value = _operand - value; break;
                    case '+': value = _operand + value; break;
                }

                ViewModel.CurrentValue = value.ToString(CultureInfo.CurrentCulture);
            }
            else if (nextOperator == '=')
                return;

            // Two operators in a row skip evaluation and only swap the pending operator: 5, +, *
            // then 2, = gives 10.
            _operand = value;
            _pendingOperator = nextOperator;
            _startNewNumber = true;
        }
        #endregion
    }
}
