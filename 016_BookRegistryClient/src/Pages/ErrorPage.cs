/*
 * Page at the /error route whose lifecycle overrides add nothing beyond the base class.
 */
using TELRENEX;
using TELRENEX.Helpers;
using Microsoft.AspNetCore.Components;

namespace BookRegistry.Client.Pages
{
    [Route( "/error" )]
    public class ErrorPage : APageComponent
    {
        protected override void OnInitialized()
        {
            base.OnInitialized();
        }

        protected override void On_Load()
        {
        }
    }
}
