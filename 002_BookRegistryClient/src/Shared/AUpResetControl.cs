using TELRENEX;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BookRegistry.Client.Shared
   {
    /// <summary>
    /// Implement 'up' reset control using hypertext reference with upward arrow. 
    /// It is attached to a DropDownList control and performs an 'up' reset upon that control.
    /// </summary>
    public class AUpResetControl : AComponent
    {
       #region StaticData 
       public static char DefaultResetSign = '↑';
       public static string DefaultContainerStyle = "display: inline";
       #endregion 

       /// <summary>
       /// Kept in step with the target's up-reset back-reference by the Target setter.
       /// </summary>
       private AComponent _Target_;

       #region ARefElement as Parameters
       #region Properties
       public  ElementReference?        HRefElement                         { get; protected set; }

       [Parameter] public char          ResetSign                           { get; set; }  = DefaultResetSign;
       [Parameter] public bool           Enabled                            { get; set; }  = true;
       [Parameter] public string         HRefId                             { get; set; }
       /// <summary>
       /// Specifies one or more classes separated by space used to customize HTML anchor element of the link.
       /// </summary>
       [Parameter] public string         HRefClasses                        { get; set; }
       /// <summary>
       /// Specifies custom CSS style to be used as an extension to that specified by the 'HRefClasses' property.
       /// </summary>
       [Parameter] public string         HRefStyle                          { get; set; }
       [Parameter] public string         HRef                               { get; set; }
       [Parameter] public string         Title                              { get; set; }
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

       #region Targeting
       /// <summary>
       /// Registers this control through the up-reset slot, separately from a plain reset control,
       /// so one target can carry both.
       /// </summary>
       public AComponent Target 
       {
          get => this._Target_; 
          set
          {
             // The old target is detached only when this control is still its registered up-reset
             // control and a different non-null target replaces it; setting null leaves the old
             // link in place.
             if (    ( this.Target != null )
                  && ( this.Target != value )
                  && ( value != null )
                  && ( this.Target?.Interop_OuterUpResetControl == this )
                )
               this.Target.Interop_OuterUpResetControl = null; // Detaching former target

             this._Target_ = value;
             if ( value != null )
                value.Interop_OuterUpResetControl = this;

             this.StateHasChanged( );
           }
       }

       /// <summary>
       /// Has no TargetType fallback, unlike the plain reset control, so an unset or other target
       /// gets the generic "#reset" and "Reset".
       /// </summary>
       public bool IsDropDownListTargeted =>
                   ( this.Target is ADropDownList )
                || ( this.Target is ADropDownList_IdName );
       #endregion
       #endregion

       #region Methods
       /// <summary>
       /// Generates mouse left-button click on the underlying HTML element. The element must already exist within application DOM.
       /// </summary>
       /// <returns>
       /// 'true' if interopertation succeded, otherwise 'false'.
       /// </returns>
       public bool Click( )
          => this.Enabled ? TELRENEX.UHtmlElement.Click( this.HRefElement ) : false;
       #endregion 

       #region Properties
       protected string HRefElement_EDClass   => this.Enabled ? "a_upreset_control_EnabledA" : "a_upreset_control_DisabledA";

       protected string DefaultHRef
       {
          get
          {
             if ( this.Target is ADropDownList )
               return ADropDownList.ResetHRefValue;

             if ( this.Target is ADropDownList_IdName )
                return ADropDownList_IdName.ResetHRefValue;

             // Already covered by the two type checks above, so this branch adds no case of its
             // own.
             if ( this.IsDropDownListTargeted )
                return ADropDownList.ResetHRefValue;

             return "#reset";
          }
       }

       protected string DefaultTitle
       {
          get
          {
             if ( this.Target is ADropDownList )
                return ADropDownList.ResetHRefTitle;

             if ( this.Target is ADropDownList_IdName )
                return ADropDownList_IdName.ResetHRefTitle;

             if ( this.IsDropDownListTargeted )
                return ADropDownList.ResetHRefTitle;

             return "Reset";
          }

       }
       #endregion 

       #region ARefElement Event Handlers
       /// <summary>
       /// On 'click' client side event:
       ///    When enabled, performs an 'up' reset of the target control;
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

                // Calls the up-reset on the target rather than a full reset; the user actions run
                // afterwards.
                this.Target?.Interop_UpReset( );

                this.OnClick_Invoke( e );
             }, "HRefElement_OnClick" );

       /// <summary>
       /// On 'focus' client side event:
       ///    When enabled, gives focus to the target control;
       ///    Performs user-defined 'on_focus' actions.
       /// </summary>
       /// <param name="e">
       /// Standard focus event arguments.
       /// </param>
       private void HRefElement_OnFocus( FocusEventArgs e )
          => this.go_nt( ( ) =>
             {
                if ( ! this.Enabled )
                   return;

                // Focus is redirected to the target before the user's focus actions run.
                this.Target?.Interop_Focus( );

                this.OnFocus_Invoke( e );
             }, "HRefElement_OnFocus" );
       #endregion

       #region AComponent virtuals
       public override bool Interop_Click( )
          => this.Click( );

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

       /// <summary>
       /// The main UI element of the control.
       /// </summary>
       public override ElementReference? MainElement => this.HRefElement;
       #endregion


       #region AComponent Rendering 
       protected override void BuildRenderTree( Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder )
       {
          try
          {
             __builder.OpenElement( 0, "a" );
             __builder.AddAttribute( 1, "id", this.HRefId );
             __builder.AddAttribute( 2, "href", this.HRef ?? this.DefaultHRef );
             __builder.AddAttribute( 3, "class", this.HRefElement_EDClass + " " + this.HRefClasses );
             // Keeps the up-reset sign out of keyboard tab order, just as the plain reset control
             // does.
             __builder.AddAttribute( 4,  "tabindex", "-1" );
             __builder.AddAttribute( 5,  "title", this.Title ?? this.DefaultTitle );
             __builder.AddAttribute( 6,  "style", this.HRefStyle );
             __builder.AddAttribute( 7, "disabled", this.Enabled ? null : "true" );
             __builder.AddAttribute( 8,  "onclick",        EventCallback.Factory.Create<MouseEventArgs>( this, this.HRefElement_OnClick ) );
             // Stops the browser from following the href, so clicking only triggers the up-reset
             // and the user actions.
             __builder.AddEventPreventDefaultAttribute( 9, "onclick", true );
             __builder.AddAttribute( 10,"onfocus",        EventCallback.Factory.Create<FocusEventArgs>( this, this.HRefElement_OnFocus ) );
             __builder.AddMultipleAttributes( 11, this.Attributes );
             __builder.AddElementReferenceCapture( 12, __value => {this.HRefElement = __value;} );
             __builder.AddContent( 13, this.ResetSign );
             __builder.CloseElement( );
          }
          catch ( Exception e )
          {
             TELRENEX.UComponentBase.ProcessRenderingError( GetType() , e, fromComponent: true);
          }
       }
       #endregion
    }
}
