using System;
using System.Windows.Input;

namespace Ixtelin.Synapse3.ViewModelCommon
{
    /// <summary>
    /// Command that hands its parameter on to an action, it is always executable
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;

        public RelayCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        /// <summary>
        /// No change is ever announced, which fits CanExecute always returning true. Handlers that
        /// are added are dropped.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The parameter is passed on as it is, possibly null. The host's rename button passes
            // the text box's string.
            execute(parameter);
        }
    }
}
