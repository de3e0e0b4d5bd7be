using System;

namespace SydeNex.ViewModels;

/// <summary>
/// Encapsulates the action for this button so that is can be implemented in the ViewModel.
/// </summary>
public class DelegateCommand : System.Windows.Input.ICommand
{
    public Action CommandAction { get; set; }

    public Func<bool> CanExecuteFunc { get; set; }

    /// <summary>
    /// Gets invoked when the button is pressed and invokes the easy-to-bind-to delegate.
    /// </summary>
    public void Execute(object parameter)
    {
        // CommandAction must be set before the command runs; a null action throws here.
        CommandAction();
    }

    /// <summary>
    /// Returns True unless overridden.
    /// </summary>
    public bool CanExecute(object parameter)
    {
        // With no CanExecuteFunc, the command is always enabled.
        return CanExecuteFunc == null || CanExecuteFunc();
    }

    /// <summary>
    /// Happens to link this button to the CommandManager.
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
        // Handlers are attached to CommandManager.RequerySuggested, so WPF re-queries CanExecute
        // whenever the CommandManager suggests it. This class never raises the event itself.
        add => System.Windows.Input.CommandManager.RequerySuggested += value;
        remove => System.Windows.Input.CommandManager.RequerySuggested -= value;
    }
}
