using System;
using System.Windows.Input;

namespace SLMLicenseProfiler.ViewModel
{
    /// <summary>
    /// Command of a view model that runs a delegate.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Variables

        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="execute">what the command does</param>
        /// <param name="canExecute">whether it can run; always when null</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion

        #region ICommand Members

        /// <summary>
        /// Raised when WPF asks the commands to check again whether they can run.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        #endregion
    }
}
