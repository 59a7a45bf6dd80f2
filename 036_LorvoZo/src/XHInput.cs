/*
 * Helpers for WPF input handling. Predicates classify key and mouse-button events by exact button
 * and modifier state. Modifier flags are rendered as "Ctrl+Alt+S"-style text, and key gestures
 * built from that text are later read back from a button's command to decorate its tooltip. The
 * tooltip helpers walk the logical tree through XHLogicalTreeHelper.ProcessNodes and change
 * matching elements in place. ProcessMessageQueueWithoutInput drains the thread's Win32 message
 * queue, using IsInputMessage to decide which messages are dispatched and which are discarded.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Documents;
using System.Collections.Generic;


namespace LorvoZo
{


  public static class XHInput
  {
    /// <summary>
    /// Runs once, before the first use of any member of this class.
    /// </summary>
    static XHInput()
    {
      LorvoZo_Windows.Access();
    }


    /// <summary>
    /// True only when the key matches and no modifier is held, so Shift+Enter does not count as a
    /// sole Enter.
    /// </summary>
    public static bool IsSoleKey(KeyEventArgs e, Key key)
    {
      return e.Key == key && e.KeyboardDevice.Modifiers == ModifierKeys.None;
    }


    public static bool IsSoleEnterKey(KeyEventArgs e)
    {
      return IsSoleKey(e, Key.Return);
    }


    public static bool IsSoleEscapeKey(KeyEventArgs e)
    {
      return IsSoleKey(e, Key.Escape);
    }


    /// <summary>
    /// Requires all five buttons to be released; the button-up checks use this because by then the
    /// released button already reads Released.
    /// </summary>
    public static bool IsNoneMouseButton(MouseButtonEventArgs e)
    {
      return e.LeftButton == MouseButtonState.Released && e.RightButton == MouseButtonState.Released &&
             e.MiddleButton == MouseButtonState.Released && e.XButton1 == MouseButtonState.Released && e.XButton2 == MouseButtonState.Released;
    }


    /// <summary>
    /// Left pressed and every other button released; a left press while the right button is held
    /// returns false.
    /// </summary>
    public static bool IsSoleLeftMouseButton(MouseButtonEventArgs e)
    {
      return e.LeftButton == MouseButtonState.Pressed && e.RightButton == MouseButtonState.Released && e.MiddleButton == MouseButtonState.Released &&
             e.XButton1 == MouseButtonState.Released && e.XButton2 == MouseButtonState.Released;
    }


    public static bool IsSoleRightMouseButton(MouseButtonEventArgs e)
    {
      return e.LeftButton == MouseButtonState.Released && e.RightButton == MouseButtonState.Pressed && e.MiddleButton == MouseButtonState.Released &&
             e.XButton1 == MouseButtonState.Released && e.XButton2 == MouseButtonState.Released;
    }


    public static bool IsSoleLeftMouseButtonSingleClick(MouseButtonEventArgs e)
    {
      return IsSoleLeftMouseButton(e) && e.ChangedButton == MouseButton.Left && e.ClickCount == 1;
    }


    public static bool IsSoleRightMouseButtonSingleClick(MouseButtonEventArgs e)
    {
      return IsSoleRightMouseButton(e) && e.ChangedButton == MouseButton.Right && e.ClickCount == 1;
    }


    /// <summary>
    /// ClickCount must be exactly 2, so a third rapid click (count 3) is not treated as a double
    /// click.
    /// </summary>
    public static bool IsSoleLeftMouseButtonDoubleClick(MouseButtonEventArgs e)
    {
      return IsSoleLeftMouseButton(e) && e.ChangedButton == MouseButton.Left && e.ClickCount == 2;
    }


    /// <summary>
    /// Since nothing reads Pressed after a lone release, "no button pressed" plus ChangedButton
    /// identifies a release of only the left button.
    /// </summary>
    public static bool IsSoleLeftMouseButtonUp(MouseButtonEventArgs e)
    {
      return IsNoneMouseButton(e) && e.ChangedButton == MouseButton.Left && e.ClickCount == 1;
    }


    public static bool IsSoleRightMouseButtonUp(MouseButtonEventArgs e)
    {
      return IsNoneMouseButton(e) && e.ChangedButton == MouseButton.Right && e.ClickCount == 1;
    }


    /// <summary>
    /// Output order is fixed at Ctrl, Alt, Shift, Windows whatever the flag combination;
    /// ModifierKeys.None yields an empty array.
    /// </summary>
    public static string[] ModifierKeysToDisplayStrings(ModifierKeys modifiers)
    {
      List<string> result = new List<string>();
      if ((modifiers & ModifierKeys.Control) != ModifierKeys.None)
        result.Add("Ctrl");

      if ((modifiers & ModifierKeys.Alt) != ModifierKeys.None)
        result.Add("Alt");

      if ((modifiers & ModifierKeys.Shift) != ModifierKeys.None)
        result.Add("Shift");

      if ((modifiers & ModifierKeys.Windows) != ModifierKeys.None)
        result.Add("Windows");

      return result.ToArray();
    }


    public static string ModifierKeysToDisplayString(ModifierKeys modifiers)
    {
      StringBuilder result = new StringBuilder();
      foreach (string str in ModifierKeysToDisplayStrings(modifiers))
      {
        // Separator goes only between names: Control|Shift gives "Ctrl+Shift", and None gives an
        // empty string.
        if (result.Length != 0)
          result.Append('+');

        result.Append(str);
      }

      return result.ToString();
    }


    public static string ModifierKeysToDisplayString(Key key, ModifierKeys modifiers)
    {
      // Modifiers come first although the key is format argument 0: Key.S with Control gives
      // "Ctrl+S"; with no modifiers only the key's enum name, such as "S", is returned.
      return (modifiers != ModifierKeys.None) ? string.Format("{1}+{0}", key, ModifierKeysToDisplayString(modifiers)) : key.ToString();
    }


    public static InputGestureCollection CreateInputs(Key key)
    {
      return CreateInputs(key, ModifierKeys.None);
    }


    public static InputGestureCollection CreateInputs(Key key, ModifierKeys modifiers)
    {
      InputGestureCollection result = new InputGestureCollection();
      // The display string stored here is what ExtractGestureDisplayString later returns for
      // tooltips.
      result.Add(new KeyGesture(key, modifiers, ModifierKeysToDisplayString(key, modifiers)));
      return result;
    }


    /// <summary>
    /// Returns null unless the element is a ButtonBase whose Command is a RoutedUICommand with a
    /// KeyGesture as its first gesture; MenuItem is not a ButtonBase, so menu items always give
    /// null.
    /// </summary>
    public static string ExtractGestureDisplayString(FrameworkElement element)
    {
      ICommand command = null;
      if (element is ButtonBase)
        command = ((ButtonBase) element).Command;

      RoutedUICommand routedUiCommand = null;
      if (command != null)
        routedUiCommand = command as RoutedUICommand;

      InputGestureCollection inputGestures = null;
      if (routedUiCommand != null)
        inputGestures = routedUiCommand.InputGestures;

      KeyGesture keyGesture = null;
      if (inputGestures != null && inputGestures.Count > 0)
        keyGesture = inputGestures[0] as KeyGesture;

      return (keyGesture != null) ? keyGesture.DisplayString : null;
    }


    [CLSCompliant(false)]
    public static bool IsInputMessage(uint code)
    {
      checked
      {
        // Compares the message code against fixed ranges and single values; only codes matching
        // one of them are treated as input.
        return XHOps.IsBetween<uint>(code, 512u, 526u) ||
               XHOps.IsBetween<uint>(code, 256u, 264u) ||
               XHOps.IsBetween<int>((int) code, 160, 169) ||
               XHOps.IsBetween<int>((int) code, 171, 173) ||
               XHOps.IsOneOf<int>((int) code, new int[] {672, 674}) ||
               XHOps.IsOneOf<int>((int) code, new int[] {281, 282});
      }
    }
    

    public static void ProcessMessageQueueWithoutInput()
    {
      // PeekMessage reads the calling thread's queue, so this has to run on the main thread.
      XHProgram.VerifyInMainThread();

      Win32.MSG msg;
      // PM_REMOVE takes each pending message off the queue, so input messages are dropped without
      // being dispatched; the loop ends once the queue is empty.
      while (Win32.PeekMessage(out msg, IntPtr.Zero, 0, 0, Win32.PM_REMOVE))
        if (!IsInputMessage(msg.message))
          Win32.DispatchMessage(ref msg);
    }



    public static bool ProvideMenuItemWithToolTip(MenuItem menuItem)
    {
      // An existing tooltip is never overwritten; the return value tells whether one was set.
      if (menuItem.ToolTip != null)
        return false;

      if (menuItem.Command is RoutedUICommand && ((RoutedUICommand) menuItem.Command).Text != null)
      {
        menuItem.ToolTip = ((RoutedUICommand) menuItem.Command).Text;
        return true;
      }

      return false;
    }


    public static void ProvideMenuItemsWithToolTips(MenuItem menuItem)
    {
      ProvideMenuItemsWithToolTips(menuItem, true);
    }


    public static void ProvideMenuItemsWithToolTips(MenuItem menuItem, bool processRoot)
    {
      ProvideMenuItemsWithToolTips(menuItem, processRoot, true);
    }


    public static void ProvideMenuItemsWithToolTips(MenuItem menuItem, bool processRoot, bool recursive)
    {
      XHLogicalTreeHelper.ProcessNodes(menuItem, processRoot, recursive, delegate(FrameworkElement element)
      {
        if (element is MenuItem)
          ProvideMenuItemWithToolTip((MenuItem) element);
      });
    }


    public static void ProvideMenuItemsWithToolTips(Menu menu)
    {
      ProvideMenuItemsWithToolTips(menu, true);
    }


    /// <summary>
    /// The menu itself is never passed to the callback (processRoot is false); only its MenuItem
    /// descendants receive tooltips.
    /// </summary>
    public static void ProvideMenuItemsWithToolTips(Menu menu, bool recursive)
    {
      XHLogicalTreeHelper.ProcessNodes(menu, false, recursive, delegate(FrameworkElement element)
      {
        if (element is MenuItem)
          ProvideMenuItemWithToolTip((MenuItem) element);
      });
    }


    public static bool ProvideToolTipWithGesture(FrameworkElement element)
    {
      // Only string tooltips are handled. After a successful call ToolTip holds a TextBlock, so a
      // repeated call returns false instead of appending the gesture twice.
      String text = element.ToolTip as String;
      if (text == null)
        return false;

      String gestureString = ExtractGestureDisplayString(element);
      if (gestureString == null)
        return false;

      // Builds, for example, "Save (Ctrl+S)", with the gesture text in bold.
      Span span = new Span(new Run(text));
      span.Inlines.Add(" (");
      span.Inlines.Add(new Bold(new Run(gestureString)));
      span.Inlines.Add(")");

      element.ToolTip = new TextBlock(span);
      return true;
    }


    public static void ProvideToolTipsWithGestures(FrameworkElement root)
    {
      ProvideToolTipsWithGestures(root, true);
    }


    public static void ProvideToolTipsWithGestures(FrameworkElement root, bool processRoot)
    {
      // Every FrameworkElement in the logical tree is tried; elements without a string tooltip or
      // a key gesture are left unchanged.
      XHLogicalTreeHelper.ProcessNodes(root, processRoot, delegate(FrameworkElement element)
      {
        ProvideToolTipWithGesture(element);
      });
    }
  }


}
