/*
 * Page at /authorization holding references to two edit boxes, their reset controls, an error list
 * and a submit button. Auto-focus targets the user-name box, and submit refills the error list.
 */
using TELRENEX;
using TELRENEX.Helpers;
using BookRegistry.Client.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;

namespace BookRegistry.Client.Pages
{
    [Route( "/authorization" )]
    public class AuthorizationPage : APageComponent
    {
        protected AEditBox UserNameEdit;

        protected AEditBox PasswordEdit;

        protected AResetControl ResetControl_UserName;

        protected AResetControl ResetControl_Password;

        protected AErrorList ErrorList;

        protected AButton SubmitButton;


        protected override void On_Load()
        {
        }

        protected override void On_AutoFocus()
        {
            // The reference is null until the box has rendered. The focus task is discarded, not
            // awaited.
            if ( UserNameEdit is not null ) _ = UserNameEdit.FocusAsync();
        }

        protected async Task SubmitButton_OnClick()
        {
            // Clearing first keeps entries from piling up across repeated clicks.
            ErrorList.ClearItems();
            ErrorList.AddItem( "error_1", MessageType.Error );
            ErrorList.AddItem( "error_2", MessageType.Error );

            await Task.CompletedTask;
        }
    }
}
