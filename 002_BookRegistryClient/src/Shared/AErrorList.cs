/*
 * Holds a list of error or warning messages and renders them as a Blazor component. Every setter
 * method assigns ErrorMessages, and that property's setter calls StateHasChanged, so each change
 * triggers a re-render. The outer div is always emitted. It is empty with no messages, holds one
 * inner div with one message, and holds a table with one row per message with more.
 * GetAggregatedMessage joins the non-blank messages into a single string for callers that need
 * text rather than markup.
 */
using TELRENEX;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Components.CompilerServices;

namespace BookRegistry.Client.Shared
   {
    /// <summary>
    /// List of error messages or warnings.
    /// </summary>
    public class AErrorList : AComponent
    {
       #region Constants
       /// <summary>
       /// Mutable static default read by the PointerSign initializer, so changing it affects only
       /// components constructed afterwards.
       /// </summary>
       public static string             DefaultPointerSign                  = "♦";
       #endregion 

       #region Properties
       public  ElementReference?        HRefElement                         { get; protected set; }
       #endregion

       #region Parameters
       [Parameter] public string        ContainerId                         { get; set; }
       [Parameter] public string        ContainerClasses                    { get; set; }
       [Parameter] public string        ContainerStyle                      { get; set; }
       [Parameter] public string        TableClasses                        { get; set; }
       [Parameter] public string        TableStyle                          { get; set; }
       [Parameter] public string        PointerTDClasses                    { get; set; }
       [Parameter] public string        PointerTDStyle                      { get; set; }
       [Parameter] public string        PointerSpanClasses                  { get; set; }
       [Parameter] public string        PointerSpanStyle                    { get; set; }
       [Parameter] public string        MessageTDClasses                    { get; set; }
       [Parameter] public string        MessageTDStyle                      { get; set; }
       [Parameter] public string        MessageDivClasses                   { get; set; }
       [Parameter] public string        MessageDivStyle                     { get; set; }
       /// <summary>
       /// A null PointerSign removes the whole pointer column, both the sign cell and the spacer
       /// cell, from every row.
       /// </summary>
       [Parameter] public string        PointerSign                         { get; set; }  = DefaultPointerSign;

       /// <summary>
       /// An Override value replaces the built-in base class instead of being added to it (see the
       /// helpers below).
       /// </summary>
       [Parameter]  public string       OverrideTableClasses                { get; set; }
       [Parameter]  public string       OverridePointerTDClasses            { get; set; }
       [Parameter]  public string       OverridePointerSpanClasses          { get; set; }
       [Parameter]  public string       OverrideMessageTDClasses            { get; set; }
       [Parameter]  public string       OverrideMessageDivClasses           { get; set; }
       [Parameter]  public string       OverrideSpanClasses                 { get; set; }

       /// <summary>
       /// Unmatched attributes are spread onto the outer div before id, class and style are added.
       /// </summary>
       [Parameter(CaptureUnmatchedValues = true)]
       public Dictionary<string, object> Attributes                         { get; set; }

       #endregion

       #region Property Helpers
       /// <summary>
       /// Combined with TableClasses at render. For example, TableClasses "wide" yields
       /// "error_list_TABLE wide", and a null TableClasses yields "error_list_TABLE " with a
       /// trailing space.
       /// </summary>
       public string TableBaseClasses =>
            this.OverrideTableClasses ?? "error_list_TABLE";

       public string PointerTDBaseClasses
          => this.OverridePointerTDClasses ?? "error_list_PointerTD";

       public string PointerSpanBaseClasses =>
            this.OverridePointerSpanClasses ?? "error_list_PointerSPAN";

       public string MessageTDBaseClasses =>
            this.OverrideMessageTDClasses ?? "error_list_MessageTD";

       public string MessageDivBaseClasses =>
            this.OverrideMessageDivClasses ?? "error_list_MessageDIV";

       #endregion 

       #region Translated Error Messages
       public bool HasErrors 
          => this.ErrorCount > 0;

       public int ErrorCount 
          => this.ErrorMessages.Count; 

       /// <summary>
       /// Starts as an empty array so that ErrorCount and the getters work before any message is
       /// set. The property setter itself does not replace null, but the Set methods do.
       /// </summary>
       private IReadOnlyList<string>  _ErrorMessages_ = new string[0];
       public IReadOnlyList<string>  ErrorMessages
       {
           get => this._ErrorMessages_;
           // Re-rendering is requested on every assignment, even when the same list is assigned
           // again.
           set { this._ErrorMessages_ = value; StateHasChanged( );  }
       }

       /// <summary>
       /// Null when the list is empty.
       /// </summary>
       public string FirstErrorMessage
          => this.HasErrors ? this.ErrorMessages[ 0 ] : null;

       /// <summary>
       /// Throws only when there are no entries at all. If every entry is blank,
       /// GetAggregatedMessage returns an empty string, not null, so nothing is thrown.
       /// </summary>
       [HStrictResult]
       public string AggregatedMessageNN
          =>   GetAggregatedMessage( )
            ?? throw new InvalidOperationException( @"Error list does not have expected messages (""AErrorList"")." );

       public string GetAggregatedMessage( )
          => this.GetAggregatedMessage( false );

       /// <summary>
       /// Skips null, empty and whitespace-only entries and trims trailing whitespace only. For
       /// example, ["a  ", " ", "b"] gives "a", a newline and "b". With separateItems true, an
       /// extra blank line separates them.
       /// </summary>
       public string GetAggregatedMessage( bool separateItems )
       {
          if ( ! this.HasErrors )
             return null;

          var sb = new StringBuilder( );

          foreach ( var m in this.ErrorMessages )
          {
             if ( ! string.IsNullOrWhiteSpace( m ) )
             {
                // A separator is written only before the second and later kept items, so the
                // result never starts or ends with a newline.
                if ( sb.Length > 0 )
                {
                   sb.AppendLine( );
                   if ( separateItems )
                      sb.AppendLine( );
                }

                sb.Append( m.TrimEnd( ) );
             }
          }

          return sb.ToString( );
       }

       public void Clear( ) => this.ErrorMessages = new string[0];

       /// <summary>
       /// Stores the given list without filtering or trimming, so blank entries still count toward
       /// ErrorCount and get their own row. Null becomes an empty array. Returns whether any
       /// message is now held.
       /// </summary>
       public bool SetErrorMessages( IReadOnlyList<string> errorMessages )
       {
          this.ErrorMessages = errorMessages ?? new string[0];

          return this.HasErrors;
       }

       /// <summary>
       /// Unlike SetErrorMessages, this drops blank entries and trims trailing whitespace. For
       /// example, ["x ", "", null] becomes ["x"] and returns true, and an input made only of
       /// blanks becomes empty and returns false.
       /// </summary>
       public bool SetErrorMessagesFrom( IEnumerable<string> errorMessages )
       {
          if ( errorMessages == null )
          {
             this.Clear( );
             return false;
          }

          var em = new List<string>( );

          foreach ( var m in errorMessages )
             if ( ! string.IsNullOrWhiteSpace( m ) )
                em.Add( m.TrimEnd( ) );

          this.ErrorMessages = em.ToArray( );

          return this.HasErrors;
       }

       /// <summary>
       /// Only null clears. An empty string is stored as one message, so ErrorCount becomes 1 and
       /// an empty message div is rendered.
       /// </summary>
       public bool SetError( string errorMessage )
       {
          if ( errorMessage != null )
             this.SetSingleMessage( errorMessage );
          else
             this.Clear( );

          return this.HasErrors;
       }

       /// <summary>
       /// Stores the message as is, with no blank check, and returns it so a caller can use the
       /// text in the same expression.
       /// </summary>
       public string SetSingleMessage( string errorMessage )
       {
          this.ErrorMessages = new[ ]{ errorMessage };

          return errorMessage;
       }
       #endregion

       #region Rendering
       /// <summary>
       /// The sequence numbers are fixed for each source position, as Blazor diffing requires. Each
       /// branch uses its own range so the one-message and many-message layouts never share
       /// numbers.
       /// </summary>
       protected override void BuildRenderTree( RenderTreeBuilder __builder )
       {
          try
          {
             __builder.OpenElement( 0, "div" );
             __builder.AddMultipleAttributes( 1, RuntimeHelpers.TypeCheck( this.Attributes ) );
             __builder.AddAttribute( 2, "id", this.ContainerId );
             __builder.AddAttribute( 3, "class", this.ContainerClasses );
             __builder.AddAttribute( 4, "style", this.ContainerStyle );
             // A single message is rendered as a plain div, so no pointer sign or table appears.
             if ( this.ErrorCount == 1 )
             {
                __builder.OpenElement( 5, "div" );
                __builder.AddAttribute( 6, "class", this.MessageDivBaseClasses + " " + this.MessageDivClasses );
                __builder.AddAttribute( 7, "style", this.MessageDivStyle );
                __builder.AddContent( 8, this.FirstErrorMessage );
                __builder.CloseElement( );
             }

             // Two or more messages switch to the table layout. The HasErrors test inside is
             // therefore always true here.
             if ( this.ErrorCount > 1 )
             {
                __builder.OpenElement( 9, "table" );
                __builder.AddAttribute( 10, "class", this.TableBaseClasses + " " + this.TableClasses ); ;
                __builder.AddAttribute( 11, "style", this.TableStyle );
                __builder.OpenElement( 12, "tbody" );
             
                if ( this.HasErrors )
                {
                   foreach ( var m in this.ErrorMessages )
                   {
                      __builder.OpenElement( 13, "tr" );
             
                      // The pointer cell holds a span with the sign. After it comes a literal
                      // whitespace run and a non-breaking-space cell that spaces the sign from the
                      // text.
                      if ( this.PointerSign != null )
                      {
                         __builder.OpenElement( 14, "td" );
                         __builder.AddAttribute( 15, "class", this.PointerTDBaseClasses + " " + this.PointerTDClasses );
                         __builder.AddAttribute( 16, "style", this.PointerTDStyle );
                         __builder.OpenElement( 17, "span" );
                         __builder.AddAttribute( 18, "class", this.PointerSpanBaseClasses + " " + this.PointerSpanClasses );
                         __builder.AddAttribute( 19, "style", this.PointerSpanStyle );
                         __builder.AddContent( 20, this.PointerSign );
                         __builder.CloseElement( );
                         __builder.CloseElement( );
                         __builder.AddMarkupContent( 21, "\r\n         " );
                         __builder.AddMarkupContent( 22, "<td>&nbsp;</td>" );
                      }
             
                      __builder.OpenElement( 23, "td" );
                      __builder.AddAttribute( 24, "class", this.MessageTDBaseClasses + " " + this.MessageTDClasses );
                      __builder.AddAttribute( 25, "style", this.MessageTDStyle );
                      // AddContent writes the message as text, so any markup in a message is shown
                      // literally rather than interpreted.
                      __builder.AddContent( 26, m );
                      __builder.CloseElement();
             
                      __builder.CloseElement( );
                   }
                }
             
                __builder.CloseElement( );
                __builder.CloseElement();   
             }

             __builder.CloseElement( );
          }
          catch ( Exception ex )
          {
             // An exception thrown while building the tree is passed to the shared rendering error
             // handler together with this component's type and is not rethrown.
             TELRENEX.UComponentBase.ProcessRenderingError( this.GetType(), ex, fromComponent: true );
          }
       }
       #endregion
    }
}
