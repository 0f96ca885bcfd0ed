/*
 * Wraps a caller-supplied action and an optional predicate as a WPF ICommand. Execute passes the
 * parameter to the action, and CanExecute asks the predicate or answers true when there is none.
 * The owner must call RaiseCanExecuteChanged whenever the predicate's answer may change, because
 * nothing else raises the event.
 */
using System;
using System.Windows.Input;

namespace MVVMBase {
 public class DelegateCommand : System.Windows.Input.ICommand {
    private System.Func<object, bool> canExecute;
    private System.Action<object> executeAction;

    public DelegateCommand(System.Action<object> executeAction) : this(executeAction, null) {
        
    }

    public DelegateCommand(System.Action<object> executeAction, System.Func<object, bool> canExecute){
        // Only the action is required; a null predicate leaves the command always enabled.
        if (executeAction == null){
            throw new System.ArgumentNullException("executeAction");
        }

        this.executeAction = executeAction;
        this.canExecute = canExecute;
    }

    public bool CanExecute(object parameter){
        bool result = true;
        System.Func<object, bool> theCanExecute = canExecute;

        if (theCanExecute != null){
            result = theCanExecute(parameter);
        }

        return result;
    }

    public event System.EventHandler CanExecuteChanged;

    public void RaiseCanExecuteChanged(){
        System.EventHandler handler = CanExecuteChanged;
        if (handler != null){
            handler(this, new System.EventArgs());
        }
    }
      public void Execute(object parameter){
        executeAction(parameter);
      } 
    }
 }
