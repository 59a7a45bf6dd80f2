using System.Windows;
using System.Windows.Input;

namespace LorvoZo
  {
  /// <summary>
  ///   Command support utilities.
  /// </summary>
  ///
  public static class
    XHCommand
    {
    //------------------------------------------------------------------------
    // Suppress
    //

    #region Suppress
    /// <summary>
    ///   Suppress a command.
    /// </summary>
    /// <param name="element">Specifies a "bind target" for the command.</param>
    /// <param name="command">Specifies a command for which always CanExecute is false.</param>
    public static void
    Suppress(UIElement element, ICommand command)
      {
      // There is no Executed handler. The binding only answers CanExecute with false and marks it
      // handled, so the query stops at this element.
      element.CommandBindings.Add(new CommandBinding(command, null, SuppressCommand_Handler));
      }

    #endregion

    //------------------------------------------------------------------------
    // Non-throwing command execution
    //
    #region TryExecute
    /// <summary>
    ///   Executes the command only if command's <see cref="ICommand.CanExecute">CanExecute</see> method returns <b>true</b>.
    /// </summary>
    /// <param name="command">The command object.</param>
    ///
    public static bool
    TryExecute(RoutedCommand command)
      {
      return TryExecute(false, command);
      }

    /// <summary>
    ///   Executes the command only if command's <see cref="ICommand.CanExecute">CanExecute</see> method returns <b>true</b>.
    /// </summary>
    /// <param name="command">The command object.</param>
    /// <param name="parameter">Event data corresponding to the command.</param>
    ///
    public static bool
    TryExecute(RoutedCommand command, object parameter)
      {
      return TryExecute(false, command, parameter);
      }

    /// <summary>
    ///   Executes the command only if command's <see cref="ICommand.CanExecute">CanExecute</see> method returns <b>true</b>.
    /// </summary>
    /// <param name="command">The command object.</param>
    /// <param name="parameter">Event data corresponding to the command.</param>
    /// <param name="target">Target element.</param>
    ///
    public static bool
    TryExecute(RoutedCommand command, object parameter, IInputElement target)
      {
      return TryExecute(false, command, parameter, target);
      }

    //

    /// <summary>
    ///   Executes the command only if command's <see cref="ICommand.CanExecute">CanExecute</see> method returns <b>true</b>.
    /// </summary>
    /// <param name="playDisabledSound">
    ///   Specifies whether a sound signal should be played in the case if
    ///   command cannot be executed.
    /// </param>
    /// <param name="command">The command object.</param>
    ///
    public static bool
    TryExecute(bool playDisabledSound, RoutedCommand command)
      {
      return TryExecute(playDisabledSound, command, null);
      }

    /// <summary>
    ///   Executes the command only if command's <see cref="ICommand.CanExecute">CanExecute</see> method returns <b>true</b>.
    /// </summary>
    /// <param name="playDisabledSound">
    ///   Specifies whether a sound signal should be played in the case if
    ///   command cannot be executed.
    /// </param>
    /// <param name="command">The command object.</param>
    /// <param name="parameter">Event data corresponding to the command.</param>
    ///
    public static bool
    TryExecute(bool playDisabledSound, RoutedCommand command, object parameter)
      {
      return TryExecute(playDisabledSound, command, parameter, null);
      }

    /// <summary>
    ///   Executes the command only if command's <see cref="ICommand.CanExecute">CanExecute</see> method returns <b>true</b>.
    /// </summary>
    /// <param name="playDisabledSound">
    ///   Specifies whether a sound signal should be played in the case if
    ///   command cannot be executed.
    /// </param>
    /// <param name="command">The command object.</param>
    /// <param name="parameter">Event data corresponding to the command.</param>
    /// <param name="target">Target element.</param>
    ///
    public static bool
    TryExecute(bool playDisabledSound, RoutedCommand command, object parameter, IInputElement target)
      {
      // CanExecute is checked first, so Execute is never called on a command that reports it
      // cannot run. When target is null, WPF routes from the focused element.
      if (command.CanExecute(parameter, target))
        {
        command.Execute(parameter, target);
        return true;
        }

      // The sound plays only when the flag is true.
      if (playDisabledSound)
        XHSound.PlayDisabled();

      return false;
      }
    #endregion

    //----------------------------------------------------------------------------
    // Local routines
    //

    #region SuppressCommand_Handler
    /// <summary>
    ///   Handles the CanExecute event.
    /// </summary>
    /// <param name="sender">Event origin object.</param>
    /// <param name="e">Event data.</param>
    ///
    public static void
    SuppressCommand_Handler(object sender, CanExecuteRoutedEventArgs e)
      {
      // Handled stops the query from routing further, so no outer binding can re-enable the
      // command.
      e.CanExecute = false;
      e.Handled    = true;
      }
    #endregion

    //------------------------------------------------------------------------
    // Constructors
    //
    #region Constructors
    static XHCommand()
      {
      LorvoZo_Windows.Access();
      }
    #endregion

    }
  }
