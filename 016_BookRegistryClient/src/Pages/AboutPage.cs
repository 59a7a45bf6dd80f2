/*
 * Page at the /about route holding four fixed block-title strings as readonly fields. Its On_Load
 * override is empty, so the page loads no data.
 */
using TELRENEX;
using TELRENEX.Helpers;
using BookRegistry.Client.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace BookRegistry.Client.Pages
{
    [Route( "/about" )]
    public class AboutPage : APageComponent
    {
        protected readonly string BlockTitle_Internals = "Internals";

        protected readonly string BlockTitle_AtServerSide = "At Server Side";

        protected readonly string BlockTitle_InsideDatabase = "Inside Database";

        protected readonly string BlockTitle_Resume = "Resume";


        protected override void On_Load()
        {
        }
    }
}
