// Stand-in for the Jalsafen.Utils library, which no package serves: a small working
// RelayCommand with only what XamlCalcApp calls. It always can execute.
using System;
using System.Windows.Input;

namespace Jalsafen.Utils
{
    public class RelayCommand : ICommand
    {
        private Action<object> _execute;

        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
