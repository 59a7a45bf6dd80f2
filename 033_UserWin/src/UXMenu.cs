/*
 * Appends routed commands and separators to the item list of a WPF menu, optionally putting a
 * separator before a command.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace UserWin
{
    public static class UXMenu
    {
        static UXMenu()
        {
            UserWin_Library.Access();
        }

        public static void AppendCommand(MenuBase menu, RoutedCommand command)
        {
            AppendCommand(menu, command, false);
        }

        public static void AppendCommand(MenuBase menu, RoutedCommand command, bool separate)
        {
            // A separator is added only when items already exist, so an empty menu never starts
            // with one.
            if (separate && menu.Items.Count > 0)
            {
                AppendSeparator(menu);
            }

            // The command object itself becomes the menu item.
            menu.Items.Add(command);
        }

        public static void AppendSeparator(MenuBase menu)
        {
            menu.Items.Add(new Separator());
        }
    }
}
