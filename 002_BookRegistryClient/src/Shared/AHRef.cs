using System;
using System.Collections.Generic;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using TELRENEX;

namespace BookRegistry.Client.Shared
   {
    /// <summary>
    /// Anchor hypertext reference element. Accepts H P P properties mostly to be accepted by embedded anchor "a" element
    /// </summary>
    public class AHRef : AComponent
    {
       #region Framework shortcuts
       /// <summary>
       /// The navigation manager is taken from the shared service locator, so it is the same for
       /// all links.
       /// </summary>
       private static Microsoft.AspNetCore.Components.NavigationManager NAV  => Services.NavigationManager;
       #endregion 
             
       public  ElementReference?        HRefElement                         { get; protected set; }

       [Parameter] public RenderFragment ChildContent                       { get; set; }

       #region Properties
       [Parameter] public bool           Enabled                            { get; set; }  = true;
       [Parameter] public string         ID                                 { get; set; }
       [Parameter] public string         HRef                               { get; set; }
       [Parameter] public string         Classes                            { get; set; }
       [Parameter] public string         Style                              { get; set; }
       [Parameter] public string         Title                              { get; set; }
       [Parameter] public bool           Focusable                          { get; set; }  = true;
       [Parameter] public string         AccessKey                          { get; set; }
       [Parameter] public int?           TabIndex                           { get; set; }  
       /// <summary>
       /// When false, the href is still rendered but clicks never navigate, because the default
       /// click action is always prevented.
       /// </summary>
       [Parameter] public bool           NavigateAuto                       { get; set; }
       /// <summary>
       /// Specifies on-click action to be performed.
       /// </summary>
       [Parameter] public Action         ON_Click                           { get; set; }
       /// <summary>
       /// Specifies on-focus action to be performed.
       /// </summary>
       [Parameter] public Action         ON_Focus                           { get; set; }
       /// <summary>
       /// Specifies on-click asynchronous action to be performed.
       /// </summary>
       [Parameter] public EventCallback  ON_Click_A                         { get; set; }
       /// <summary>
       /// Specifies on-focus asynchronous action to be performed.
       /// </summary>
       [Parameter] public EventCallback  ON_Focus_A                         { get; set; }
       /// Dictionary is used to allow arbitrary additional attributes to be provided to the component.
       [Parameter(CaptureUnmatchedValues = true)]
       public Dictionary<string, object> Attributes                         { get; set; }
       #endregion

       /// <summary>
       /// A disabled link reports false without touching the DOM; the element reference is only set
       /// after the first render.
       /// </summary>
       public bool Click( )
          => this.Enabled ? TELRENEX.UHtmlElement.Click( this.HRefElement ) : false;

       public  bool Focus( ) => this.Enabled ? TELRENEX.UHtmlElement.Focus( this.HRefElement ) : false;

       public bool DeferredFocus( ) 
          => this.Enabled ? TELRENEX.UHtmlElement.DeferredFocus( this.HRefElement ) : false;
       public bool DeferredFocus( int milliseconds ) 
          => this.Enabled ? TELRENEX.UHtmlElement.DeferredFocus( this.HRefElement, milliseconds ) : false;

       /// <summary>
       /// Enabled and disabled state are styled through these two classes, placed ahead of the
       /// caller's Classes.
       /// </summary>
       protected string HRefElement_EDClass 
          => this.Enabled ? "a_href_EnabledA" : "a_href_DisabledA";

       /// <summary>
       /// On 'click' client side event:
       ///    When enabled, navigates to HRef if NavigateAuto is set;
       ///    Performs user-defined 'on_click' actions.
       /// </summary>
       /// <param name="e">
       /// Standard mouse event arguments.
       /// </param>
       private void HRefElement_OnClick( MouseEventArgs e )
          => this.go_nt( ( ) =>
          {
             if ( ! this.Enabled )
                return;

             // The navigation runs before the user actions, so those actions execute while the
             // navigation is already under way.
             if ( this.NavigateAuto && this.HRef != null )
                NAV.NavigateTo( this.HRef );

             this.OnClick_Invoke( e );
          }, "HRefElement_OnClick" );

       /// <summary>
       /// On 'focus' client side event:
       ///    When enabled and focusable, performs user-defined 'on_focus' actions;
       ///    otherwise moves the focus to the page background.
       /// </summary>
       /// <param name="e">
       /// Standard focus event arguments.
       /// </param>
       private void HRefElement_OnFocus( FocusEventArgs e )
          => this.go_nt( ( ) =>
          {
             if ( ! this.Enabled )
                return;

             // A link that is not focusable still receives focus when clicked by mouse; the focus
             // is pushed away so it does not stay on the link.
             if ( this.Focusable )
                this.OnFocus_Invoke( e );
             else
                UPage.FocusBackground( );
          }, "HRefElement_OnFocus" );
       

       /// <summary>
       /// Indicates whether the control is enabled.
       /// When control is enabled, 'Enabled' parameter is 'true' and HTML element 'disabled' property
       /// (HRefElement.disabled) is not set to 'true'.
       /// </summary>
       public override bool IsEnabled
          => this.Enabled && TELRENEX.UHtmlElement.IsEnabled( this.HRefElement );

       /// <summary>
       /// The main UI element of the control.
       /// </summary>
       public override ElementReference? MainElement 
          => this.HRefElement;
       public override bool Interop_Focus( )
          => this.Focus( );
       public override bool Interop_DeferredFocus( ) 
          => this.DeferredFocus( );
       public override bool Interop_Click( )
          => this.Click( );

       /// <summary>
       /// The synchronous action runs first; the asynchronous callback is started but not awaited,
       /// so its completion and errors are not observed here.
       /// </summary>
       private void OnClick_Invoke( MouseEventArgs e )
       {
          this.ON_Click?.Invoke( );
          this.ON_Click_A.InvokeAsync( e );
       }

       private void OnFocus_Invoke( FocusEventArgs e )
       {
          this.ON_Focus?.Invoke( );
          this.ON_Focus_A.InvokeAsync( e );
       }

       #region AComponent Rendering 
       protected override void BuildRenderTree( Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder )
       {
          try
          {
             __builder.OpenElement( 0, "a" );
             __builder.AddMultipleAttributes( 1, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck( this.Attributes ) );
             __builder.AddAttribute( 2, "id", this.ID );
             __builder.AddAttribute( 3, "href", this.HRef );
             __builder.AddAttribute( 4, "class", this.HRefElement_EDClass + " " + this.Classes );
             __builder.AddAttribute( 5, "style", this.Style );
             // A null value omits the attribute entirely; an anchor has no native disabled
             // behaviour, so the Enabled checks in the handlers are what actually block actions.
             __builder.AddAttribute( 6, "disabled", this.Enabled ? null : "true" );
             __builder.AddAttribute( 7, "title", this.Title );
             // When not focusable, tabindex -1 removes the link from tab order; with a null
             // TabIndex the attribute is left out and the browser default applies.
             __builder.AddAttribute( 8, "tabindex", this.Focusable ? this.TabIndex : -1 );
             __builder.AddAttribute( 9, "accesskey", this.AccessKey );
             __builder.AddAttribute( 10, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>( this, this.HRefElement_OnClick ) );
             // Prevents the browser from following href itself; only NavigateAuto leads to
             // navigation.
             __builder.AddEventPreventDefaultAttribute( 11, "onclick", true );
             __builder.AddAttribute( 12, "onfocus", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>( this, this.HRefElement_OnFocus ) );
             // The captured reference is what Click, Focus and DeferredFocus work on; it is null
             // until the first render completes.
             __builder.AddElementReferenceCapture( 13, __value => {this.HRefElement = __value;} );
             __builder.AddContent( 14, this.ChildContent );
             __builder.CloseElement( );
          }
          catch ( Exception e )
          {
             TELRENEX.UComponentBase.ProcessRenderingError( GetType() , e, fromComponent: true );
          }
       }
       #endregion
    }
}
