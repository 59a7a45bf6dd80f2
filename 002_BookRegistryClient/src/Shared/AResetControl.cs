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
    /// Implements reset control using hypertext reference with reset symbol. 
    /// It may be attached to either a DropDownList or an EditBox control or to both.
    /// </summary>
    public class AResetControl : AComponent
    {
       #region StaticData 
       public static char   DefaultResetSign             = 'X';
       public static string DefaultContainerStyle        = "display: inline";
       #endregion 

       /// <summary>
       /// Kept in step with the target's back-reference by the Target setter; do not assign this
       /// field directly.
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
       /// Registers this control as the target's outer reset control and re-renders.
       /// </summary>
       public AComponent Target 
       {
          get => this._Target_; 
          set
          {
             // The old target is detached only when this control is still its registered reset
             // control and a different non-null target replaces it. Setting null leaves the old
             // target still pointing here.
             if (    ( this.Target != null )
                  && ( this.Target != value )
                  && ( value != null )
                  && ( this.Target?.Interop_OuterResetControl == this )
                )
               this.Target.Interop_OuterResetControl = null; // Detaching former target

             this._Target_ = value;
             if ( value != null )
                value.Interop_OuterResetControl = this;

             this.StateHasChanged( );
           }
       }

       /// <summary>
       /// Lets the control pick the drop-down or edit-box reset link and title even when Target is
       /// unset or of another type.
       /// </summary>
       [Parameter] public ResetControlTarget TargetType                     { get; set; }

       /// <summary>
       /// A drop-down target wins over an edit box in DefaultHRef and DefaultTitle, because it is
       /// checked first.
       /// </summary>
       public bool IsDropDownListTargeted =>
                   ( this.Target is ADropDownList)
                || ( this.Target is ADropDownList_IdName)
                || ( this.TargetType  == ResetControlTarget.DropDownList );

       public bool IsEditBoxTargeted =>
                   ( this.Target is AEditBox )
                || (   this.TargetType  == ResetControlTarget.EditBox );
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
       protected string HRefElement_EDClass   => this.Enabled ? "a_reset_control_EnabledA" : "a_reset_control_DisabledA";

       /// <summary>
       /// Checks run from most to least specific; an ADropDownList_IdName target uses its own
       /// constants, while TargetType alone falls back to those of ADropDownList.
       /// </summary>
       protected string DefaultHRef
       {
          get
          {
             if ( this.Target is ADropDownList )
               return ADropDownList.ResetHRefValue;

             if ( this.Target is ADropDownList_IdName )
                return ADropDownList_IdName.ResetHRefValue;

             if ( this.IsDropDownListTargeted )
                return ADropDownList.ResetHRefValue;

             if ( this.IsEditBoxTargeted )
                return AEditBox.ResetHRefValue;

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

             if ( this.IsEditBoxTargeted )
                return AEditBox.ResetHRefTitle;

             return "Reset";
          }

       }
       #endregion 

       #region ARefElement Event Handlers
       /// <summary>
       /// On 'click' client side event:
       ///    When enabled, resets the target control;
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

                // The reset happens before the user actions run, so they see the target already
                // reset.
                this.Target?.Interop_Reset( );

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

                // Focus received by the link is passed on to the target; the link itself stays out
                // of tab order through tabindex -1.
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
             // Fixed at -1 so keyboard users tab straight from the target and never land on the
             // reset sign.
             __builder.AddAttribute( 4,  "tabindex", "-1" );
             __builder.AddAttribute( 5,  "title", this.Title ?? this.DefaultTitle );
             __builder.AddAttribute( 6,  "style", this.HRefStyle );
             __builder.AddAttribute( 7, "disabled", this.Enabled ? null : "true" );
             __builder.AddAttribute( 8,  "onclick",        EventCallback.Factory.Create<MouseEventArgs>( this, this.HRefElement_OnClick ) );
             // The href is only a marker for the browser and styling; following it is always
             // suppressed.
             __builder.AddEventPreventDefaultAttribute( 9, "onclick", true );
             __builder.AddAttribute( 10,"onfocus",        EventCallback.Factory.Create<FocusEventArgs>( this, this.HRefElement_OnFocus ) );
             __builder.AddMultipleAttributes( 11, this.Attributes );
             __builder.AddElementReferenceCapture( 12, __value => {this.HRefElement = __value;} );
             // The char is rendered as text content, so any single character may serve as the
             // sign.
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
