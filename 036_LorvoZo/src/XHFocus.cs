using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace LorvoZo
  {
  /// <summary>
  ///   Utility class for moving and setting keyboard focus.
  /// </summary>
  ///
  public static class
    XHFocus
    {
    #region StrictFocus
    /// <summary>
    ///   Sets keyboard input focus to the specified <see cref="DependencyObject"/>.
    /// </summary>
    /// <param name="element">Target element to give the focus to.</param>
    /// <exception cref="XHOperationFailedException">
    ///   If specified <paramref name="element"/> could not be given focus.
    /// </exception>
    /// <remarks>
    ///   <para>
    ///     The operation is synchronous in the sense that it waits until the focus is actually moved.
    ///   </para>
    /// </remarks>
    /// <seealso cref="IInputElement.Focus"/>
    /// <seealso cref="StrictMoveToFirstElementOf"/>
    ///
    public static void
    StrictFocus(UIElement element)
      {
      StrictFocusEx(element);
      }
    #endregion

    #region MoveToFirstElementOf
    /// <summary>
    ///   Moves keyboard input focus to the first focusable element in the specified
    ///   <see cref="DependencyObject">container</see>.
    /// </summary>
    /// <param name="element">Target element container.</param>
    /// <returns>true if focus indeed moved; otherwise - false.</returns>
    /// <exception cref="System.ArgumentNullException">
    ///   If <paramref name="element"/> is a null reference.
    /// </exception>
    /// <seealso cref="StrictMoveToFirstElementOf"/>
    ///
    public static bool
    MoveToFirstElementOf(UIElement element)
      {
      XHArgChecking.VerifyNotNull(element);
      // Returns false when the container has nothing focusable. It does not throw.
      return element.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
      }
    #endregion

    #region StrictMoveToFirstElementOf
    /// <summary>
    ///   Moves keyboard input focus to the first focusable element in the specified
    ///   <see cref="DependencyObject">container</see>.
    /// </summary>
    /// <param name="element">Target element container.</param>
    /// <exception cref="System.ArgumentNullException">
    ///   If <paramref name="element"/> is a null reference.
    /// </exception>
    /// <exception cref="XHOperationFailedException">
    ///   If keyboard focus could not be moved.
    /// </exception>
    /// <seealso cref="MoveToFirstElementOf"/>
    /// <seealso cref="StrictFocus"/>
    ///
    public static void
    StrictMoveToFirstElementOf(UIElement element)
      {
      // Null is rejected in MoveToFirstElementOf with ArgumentNullException before any focus
      // attempt.
      if (!MoveToFirstElementOf(element))
        throw new XHOperationFailedException("Can not move keyboard focus.");
      }

    #endregion

    #region StrictFocusEx
    /// <summary>
    ///   Sets keyboard input focus to the specified <see cref="UIElement"/>.
    /// </summary>
    /// <param name="element">Target element to give the focus to.</param>
    /// <exception cref="System.ArgumentNullException">
    ///   If <paramref name="element"/> is a null reference.
    /// </exception>
    /// <exception cref="XHOperationFailedException">
    ///   If specified <paramref name="element"/> could not be given focus.
    /// </exception>
    /// <remarks>
    ///   <para>
    ///     The operation is synchronous in the sense that it waits until the focus is actually moved.
    ///   </para>
    /// </remarks>
    /// <example>The following example gives a text box a focus:
    /// <list type="table">
    ///   <listheader>
    ///     <term>Example illustration</term>
    ///     <description><see cref="StrictFocusEx"/> example</description>
    ///   </listheader>
    /// </list>
    /// <code>
    ///   XHFocus.StrictFocusEx(textBox);
    /// </code>
    /// </example>
    /// <seealso cref="StrictFocus"/>
    ///
    public static void
    StrictFocusEx(object element)
      {
      XHArgChecking.VerifyNotNull(element);

      // The cast throws InvalidCastException for a non-UIElement argument. A false return from
      // Focus is turned into XHOperationFailedException.
      if (!((UIElement) element).Focus())
        throw XHOpFailedExceptionCreator.Create("Can not set keyboard focus to element: \"{0}\".", element);
      }
    #endregion

    //------------------------------------------------------------------------
    // Local routines
    //

    #region Constructors
    static XHFocus()
      {
      LorvoZo_Windows.Access();
      }
    #endregion

    }
  }
