/*
 * Two MVVM building blocks: an abstract view-model base that raises PropertyChanged and can check
 * property names in debug builds, and an ICommand that wraps an execute delegate and an optional
 * can-execute delegate. Views bind to the notification event and to commands, and raising either
 * event stays in the caller's hands.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace MVVMBase
{
    /// <summary>
    /// ViewModelBase provides a convenient way to abstract away the code to implement INotifyPropertyChanged listener
    /// and cleanup pattern from ViewModels. 
    /// When inheriting from this class, keep in mind that you can directly call VerifyPropertyName (from INotifyPropertyChanged) to verify your property name.
    /// Call RaisePropertyChanged to dispatch (raise) PropertyChange events. 
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged Members

        protected ViewModelBase()
        {
            // The setter is private, so every subclass gets the throwing behaviour of
            // VerifyPropertyName.
            ThrowOnInvalidPropertyName = true;
        }

        #region virtual Dispatching methods

        public virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied first so that a handler removed between the null check and
            // the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                var arguments = new PropertyChangedEventArgs(propertyName);
                handler(this, arguments);
            }
        }

        #endregion virtual Dispatching methods

        protected bool ThrowOnInvalidPropertyName { get; private set; }

        #region Global Debugger Notifications

        /// <summary>
        /// Because of Conditional("DEBUG"), calls are compiled away when DEBUG is not defined, so
        /// release builds pay nothing.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // TypeDescriptor finds public properties by name and returns null for a misspelt or
            // non-public one.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string str = "Invalid property name: " + propertyName;
                if (ThrowOnInvalidPropertyName)
                {
                    throw new Exception(str);
                }
            }
        }
        #endregion
    }

    #region Commands -DelegateCommand

    //--------------------------DelegateCommand---------------------------------------//

    public class DelegateCommand : ICommand
    {
        private Func<object, bool> canExecute;
        private Action<object> executeAction;

        public DelegateCommand(Action<object> executeAction)
            : this(executeAction, null)
        {
        }

        /// <summary>
        /// executeAction is required and canExecute is optional.
        /// </summary>
        public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecute)
        {
            if (executeAction == null)
            {
                throw new ArgumentNullException("executeAction");
            }
            this.executeAction = executeAction;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate, the command is always executable.
            bool result = true;
            Func<object, bool> canExecuteHandler = canExecute;
            if (canExecuteHandler != null)
            {
                result = canExecuteHandler(parameter);
            }
            return result;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Nothing raises this event automatically, so callers must call it when the canExecute
        /// result may have changed.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            EventHandler canExecuteChangedHandler = CanExecuteChanged;
            if (canExecuteChangedHandler != null)
            {
                canExecuteChangedHandler(this, new EventArgs());
            }
        }

        public void Execute(object parameter)
        {
            // CanExecute is not checked here, so bound controls are expected to check it first.
            executeAction(parameter);
        }
    }
   

    #endregion Commands -DelegateCommand
}
