/*
 * Book details component code that shortens names and focuses the close button after loading.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace BookRegistry.Client.Components
{
    public partial class BookInfo : AComponent
    {
        protected Shared.AButton CloseButton;

        public static string GetDisplayName(string bookName) {
            // Keeps the trimmed text after the first colon, so "A: B" becomes "B"; a name without
            // a colon is returned unchanged.
            int authorIdx = bookName.IndexOf(':');
            return (authorIdx >= 0 ? bookName.Substring(authorIdx + 1).Trim() : bookName);
        }

        protected override async Task On_AfterLoad_A() {
            CloseButton.Focus();
        }
    }
}
