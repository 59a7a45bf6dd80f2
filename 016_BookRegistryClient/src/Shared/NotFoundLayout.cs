/*
 * Layout that holds an element reference to a page-content div. Its lifecycle overrides add
 * nothing beyond the base layout class.
 */
using TELRENEX;
using TELRENEX.Helpers;
using BookRegistry.Client.Pages;
using Microsoft.AspNetCore.Components;

namespace BookRegistry.Client.Shared
{
    public class NotFoundLayout : ALayoutComponent
    {
        protected ElementReference PageContentDIV;

        protected override void OnInitialized()
        {
            base.OnInitialized();
        }

        protected override void On_Load()
        {
        }
    }
}
