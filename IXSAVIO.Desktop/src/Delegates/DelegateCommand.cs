/*
 * Wraps two caller-supplied delegates as a WPF command. WPF reads CanExecute again only after
 * InvokeCanExecuteChanged raises the event, so call it whenever the state that the can-execute
 * delegate checks changes.
 */
using System;
using System.Windows.Input;

namespace IXSAVIO.Desktop.Delegates
{
   public class DelegateCommand: ICommand
    {
        private readonly Action<object> _executeAction;
        private readonly Func<object, bool> _canExecuteAction;
        /// <summary>
        /// Both delegates are called without a null check, so passing null makes Execute or
        /// CanExecute throw.
        /// </summary>
        public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecuteAction)
        {
            this._executeAction = executeAction;
            this._canExecuteAction = canExecuteAction;
        }
        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter)
        {
            return _canExecuteAction(parameter);
        }
        public void Execute(object parameter)
        {
            _executeAction(parameter);

        }

        public void InvokeCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
