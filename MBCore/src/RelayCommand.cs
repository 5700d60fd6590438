/*
 * ICommand implementation that runs a supplied delegate, optionally gated by a predicate.
 */
using System;
using System.Windows.Input;

namespace Bridenex
{
    public class RelayCommand : ICommand
    {

        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // execute is required; a null throws at construction rather than on first use.
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameters)
        {
            // With no predicate, CanExecute returns true for every parameter.
            return _canExecute == null || _canExecute(parameters);
        }

        public event EventHandler CanExecuteChanged;


        public void Execute(object parameters)
        {
            // Execute does not call CanExecute itself before running the delegate.
            _execute(parameters);
        }
    }
}
