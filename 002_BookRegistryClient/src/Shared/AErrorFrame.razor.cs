/*
 * Holds an optional error message and wraps its child content in a div whose class shows whether a
 * message is set. Assigning Message re-renders the frame and raises ON_SetMessage.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;






namespace BookRegistry.Client.Shared
  {
  public partial class AErrorFrame: AComponent
    {
    public ElementReference? FrameDivElement { get; protected set; } = null;



    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public string InitialMessage  { get; set; } =  null;



    [Parameter] public Action ON_SetMessage  { get; set; } =  null;



    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }






    private string _Message_ = null;
    public string Message
      {
      get => _Message_;
      set {
          _Message_ = value;
          StateHasChanged();
          OnSetMessage_Invoke();
          }
      }
    /// <summary>
    /// Any non-null message counts as an error, the empty string included.
    /// </summary>
    public bool HasError => Message != null;
    public void SetError(string message) => Message = message;
    public void ResetError() => Message = null;



    /// <summary>
    /// Seeds the message directly, skipping the re-render and ON_SetMessage that the setter would
    /// cause.
    /// </summary>
    protected override void On_FirstParametersSet()
      => _Message_ = InitialMessage;



    private void OnSetMessage_Invoke()
      {
      ON_SetMessage?.Invoke();
      }






    public override ElementReference? MainElement => FrameDivElement;
    }
  }
