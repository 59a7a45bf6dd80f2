/*
 * Appends items to a WPF menu or context menu, adding the command object itself as the item,
 * optionally preceded by a separator.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;


namespace LorvoZo
{


  public static class XHMenu
  {
    static XHMenu()
    {
      LorvoZo_Windows.Access();
    }


    public static void AppendCommand(MenuBase menu, RoutedCommand command)
    {
      AppendCommand(menu, command, false);
    }


    public static void AppendCommand(MenuBase menu, RoutedCommand command, bool separate)
    {
      // No separator goes before the first item, so an empty menu never starts with one.
      if (separate && menu.Items.Count > 0)
        AppendSeparator(menu);

      menu.Items.Add(command);
    }


    public static void AppendSeparator(MenuBase menu)
    {
      menu.Items.Add(new Separator());
    }
  }


}
