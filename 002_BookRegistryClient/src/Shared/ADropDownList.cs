/*
 * Renders a single-select drop-down as a Blazor component inside a one-row table, with an error
 * frame around the select element and an optional reset link beside it. Callers hold a list of
 * arbitrary objects and a selection index from -1 (nothing chosen) to the last item. The rendered
 * select carries one extra hidden option at position 0, so every exchange with the browser shifts
 * the index by one. Selection changes come from the browser's change event, from code through
 * SelectedIndex or SetItems, and from the Delete key or the reset links; most of these paths
 * update the stored index, run the validation callback into the error frame and raise both the
 * plain and EventCallback handlers. The error members work only after the first render has
 * captured the error frame.
 */
using TELRENEX;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using A = BookRegistry.Client.Shared;



namespace BookRegistry.Client.Shared
{
   /// <summary>
   /// The AComponent overrides further down expose the select as MainElement and the active reset
   /// link as AdditionalElement. The Interop_ members let outer reset controls read the error text
   /// and drive focus and resets on this list.
   /// </summary>
   public class  ADropDownList : AComponent
   {  //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      [Parameter] public    string        ContainerId                { get; set; }
      [Parameter] public    string        ContainerClasses           { get; set; }
      [Parameter] public    string        ContainerStyle             { get; set; }
      /// <summary>
      /// ContainerStyle_0 is written first and ContainerStyle after a "; " in the container's style
      /// attribute. With the default and no ContainerStyle, the result is "display: inline; ".
      /// </summary>
      [Parameter] public    string        ContainerStyle_0           { get; set; }       = DefaultContainerStyle;
      //--------------------------------------------------------------------------------
      [Parameter] public    string        SelectId                   { get; set; }
      [Parameter] public    string        SelectClasses              { get; set; }
      /// <summary>
      /// Placed between the enabled/disabled class and SelectClasses in the select's class list; a
      /// null value only leaves an extra space there.
      /// </summary>
      [Parameter] public    string        SelectClasses_0            { get; set; }       = DefaultSelectClasses;
      [Parameter] public    string        SelectStyle                { get; set; }
      /// <summary>
      /// Joined in front of SelectStyle with "; ", in the same way as the container style.
      /// </summary>
      [Parameter] public    string        SelectStyle_0              { get; set; }       = DefaultSelectStyle;
      [Parameter] public    string        OptionClasses              { get; set; }
      [Parameter] public    string        OptionStyle                { get; set; }
      /// <summary>
      /// Used only for the option at the stored index. When null, the selected option falls back to
      /// OptionClasses, and SelectedOptionStyle falls back to OptionStyle in the same way.
      /// </summary>
      [Parameter] public    string        SelectedOptionClasses      { get; set; }
      [Parameter] public    string        SelectedOptionStyle        { get; set; }
      //--------------------------------------------------------------------------------
      public                ElementReference?
                                          SelectElement              { get; protected set; }
      //--------------------------------------------------------------------------------
      [Parameter] public    string        ResetHRefId                { get; set; }
      /// <summary>
      /// Fixed href given to whichever reset link is rendered; it is static, so every instance uses
      /// the same value.
      /// </summary>
      public    static      string        ResetHRefValue            => "#reset-item";
      [Parameter] public    string        ResetHRefClasses           { get; set; }
      [Parameter] public    string        ResetHRefStyle             { get; set; }
      public    static      string        ResetHRefTitle            => "Reset list item";
      //--------------------------------------------------------------------------------
      [Parameter] public    string        Title                      { get; set; }
      [Parameter] public    string        AccessKey                  { get; set; }
      [Parameter] public    int?          TabIndex                   { get; set; }

      /// <summary>
      /// When null, each option caption is the item's ToString(); otherwise the named member is
      /// read from each item, as GetItemCaption shows.
      /// </summary>
      [Parameter] public    string        ItemCaptionFieldName       { get; set; }

      /// <summary>
      /// Chooses which link is rendered and which reset the Delete key performs. Values other than
      /// Reset and UpReset leave the reset cell empty.
      /// </summary>
      [Parameter] public    ResetControlType  ResetControlType      { get; set; }

      /// <summary>
      /// Read only once, on the first parameter set. Later changes to this parameter do not replace
      /// Items.
      /// </summary>
      [Parameter] public    IReadOnlyList<object>      
                                          InitialItems               { get; set; }
      /// <summary>
      /// Applied together with InitialItems on the first parameter set. It is ignored when there
      /// are no items, leaving the index at -1.
      /// </summary>
      [Parameter] public    bool          SelectFirstItemOnInit      { get; set; }

      /// <summary>
      /// When false, the select gets the disabled attribute, key handling and reset clicks do
      /// nothing, and Focus and DeferredFocus return false.
      /// </summary>
      [Parameter]  public   bool          Enabled                    { get; set; }       = true;

      /// <summary>
      /// None omits the reset cell entirely. PlaceOnly renders the link hidden so it still takes up
      /// space. Available also lets the Delete key trigger the reset of the chosen type.
      /// </summary>
      [Parameter]  public   ElementPresence
                                          ResetPresence              { get; set; }       = DefaultResetPresence;
                            /// <summary>
                            /// Always the first class on the select, chosen by Enabled alone.
                            /// </summary>
                            protected  string
                                          SelectElement_EDClass     => Enabled ? "a_dropdown_list_EnabledSELECT" : "a_dropdown_list_DisabledSELECT";
                            /// <summary>
                            /// Only PlaceOnly changes the style. For example, with ResetHRefStyle
                            /// "color: red" the link gets "visibility: hidden; color: red", and
                            /// with a blank style just "visibility: hidden". Otherwise
                            /// ResetHRefStyle passes through unchanged.
                            /// </summary>
                            protected  string ResetControlStyle
                                       { get => ResetPresence != ElementPresence.PlaceOnly ? ResetHRefStyle
                                                                                            : "visibility: hidden" + (string.IsNullOrWhiteSpace(ResetHRefStyle) ? "" : ("; "+ResetHRefStyle));
                                       }

      /// <summary>
      /// Null leaves the Delete key to the reset presence rules, false blocks it, and true lifts
      /// the block; see SelectElement_OnKeyDown.
      /// </summary>
      [Parameter]  public   bool?         AllowResetFromKeyboard     { get; set; }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      [Parameter]  public   System.Action ON_SelectIndex             { get; set; }
      [Parameter]  public   System.Action ON_Change                  { get; set; }
      [Parameter]  public   System.Action<KeyboardEventArgs>
                                          ON_KeyDown                 { get; set; }
      [Parameter]  public   System.Action ON_Focus                   { get; set; }
      [Parameter]  public   System.Action ON_Blur                    { get; set; }

      [Parameter]  public   EventCallback ON_SelectIndex_A           { get; set; }
      [Parameter]  public   EventCallback ON_Change_A                { get; set; }
      [Parameter]  public   EventCallback<KeyboardEventArgs>
                                          ON_KeyDown_A               { get; set; }
      [Parameter]  public   EventCallback ON_Focus_A                 { get; set; }
      [Parameter]  public   EventCallback ON_Blur_A                  { get; set; }
      //--------------------------------------------------------------------------------
      [Parameter]  public   InputValidationCallback_SelectedIdx
                                          InputValidationCallback    { get; set; }
      /// <summary>
      /// Passed to the error frame as its InitialMessage, so an error can show before any
      /// validation has run.
      /// </summary>
      [Parameter]  public   string        InitialErrorMessage        { get; set; }


      /// <summary>
      /// Collects every attribute that matches no declared parameter and spreads it on the outer
      /// div, before the explicit id, class and style attributes.
      /// </summary>
      [Parameter(CaptureUnmatchedValues = true)] public   Dictionary<string,object>
                                          Attributes                 { get; set; }
      //--------------------------------------------------------------------------------
                      protected  AErrorFrame
                                          ErrorFrame;
      //--------------------------------------------------------------------------------
      public                     AResetControl
                                          OuterResetControl          { get; set; }
      //-----
                      protected  AResetControl
                                          ResetControl; 
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public                     AUpResetControl
                                          OuterUpResetControl        { get; set; }
      //-----
                      protected  AUpResetControl
                                          UpResetControl; 
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
                   public   static  string DefaultContainerStyle = "display: inline";
                   /// <summary>
                   /// These statics feed the parameter initializers above, which run at
                   /// construction. A change affects instances constructed afterwards, not existing
                   /// ones.
                   /// </summary>
                   public   static  string DefaultSelectClasses = null;
                   public   static  string DefaultSelectStyle = null;
                   /// <summary>
                   /// With None as the default, no reset cell is rendered unless a caller sets
                   /// ResetPresence.
                   /// </summary>
                   public   static  ElementPresence
                                   DefaultResetPresence = ElementPresence.None;
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public ADropDownList()
      { AvoidThickRendering = true; }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public object GetItemObject(int itemIdx)
      { if (!itemIdx.IsBetween(0, ItemCount-1))
            throw new System.ArgumentOutOfRangeException($"Extracted item index ({itemIdx}) is not in allowed range: [{0}..{ItemCount-1}] (\"ADropDownList\").");
        // Reached only after the range check, which allows 0..ItemCount-1. Unlike the selection
        // setters, -1 is rejected here, because no item stands behind it.
        return Items[itemIdx];
      }
      /// <summary>
      /// A null item also fails the is T test, so it throws HArgumentTypeException rather than
      /// returning default(T). A boxed int read as long fails the same way.
      /// </summary>
      public T GetItem<T>(int itemIdx)
      { object value = GetItemObject(itemIdx);
        if (!(value is T))
            throw new HArgumentTypeException("Wrong generic type was specified for item extraction (\"ADropDownList\").");
        return (T)value;
      }
      /// <summary>
      /// Unlike GetItemObject, this method does not range-check the index before reading Items. The
      /// render loop, its only caller here, passes 0..ItemCount-1.
      /// </summary>
      public string GetItemCaption(int itemIdx)
      { object item = Items[itemIdx];
        if (ItemCaptionFieldName == null) return item.ToString();

        // GetInstanceValue reads the member named by ItemCaptionFieldName from the item. If that
        // yields null, the caption falls back to the item's own ToString().
        object captionObj = (item).GetInstanceValue(ItemCaptionFieldName);
        return captionObj?.ToString() ?? item.ToString();
      }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public IReadOnlyList<object>
                       Items
      { get => _Items_;
        // Assigning Items goes through SetItems with selectFirstItem false. It therefore always
        // clears the selection to -1, resets the error and raises no selection, change or
        // validation event.
        set => SetItems(value);
      } IReadOnlyList<object> _Items_ = new object[0];
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public bool SetItems(IReadOnlyList<object> items, 
                           bool selectFirstItem = false)
      { if (items == null)
           items = new object[0];
        // With selectFirstItem true and three items the index is 0; with an empty or null list it
        // stays -1, since there is no first item.
        var selectedIdx = selectFirstItem && items.Count > 0 ? 0 : -1;
        // Forwards to the int overload. A bool second argument binds to the overload above
        // instead, so callers pass an int to request a specific index.
        return SetItems(items, selectedIdx);
      }
      public bool SetItems(IReadOnlyList<object> items, 
                           [HOptionalThroughMinusOne] int selectedIdx)
      { _Items_ = items ?? new object[0];
        // Unlike SetSelectedIndex, an out-of-range index is not an error here. With 3 items,
        // selectedIdx 5 or -7 becomes -1 and the method returns false.
        if (!selectedIdx.IsBetween(-1, ItemCount-1))
            selectedIdx = -1;
        // The field is written directly, so the browser select is not touched, no handler or
        // validation runs, and the selected option comes from the next render through
        // SelectedIndexValue.
        _SelectedIndex_ = selectedIdx;
        UpdateForRendering();
       /*
        * После сброса списка в новом списке может и не быть ошибок. 
        * Сбрасываем старые ошибки (если были):
        */
        ResetError();
       //
        return selectedIdx >= 0;
      }
      /// <summary>
      /// ToArray takes a snapshot of the source list, so later edits to sourceItems do not change
      /// Items. The item objects themselves are shared, not cloned.
      /// </summary>
      public bool 
      CopyItemsFrom(IReadOnlyList<object> sourceItems,
                    bool selectFirstItem = false)
       => SetItems(sourceItems != null ? sourceItems.ToArray() : new object[0], 
                   selectFirstItem);
      /// <summary>
      /// Follows the int overload of SetItems: an out-of-range selectedIdx becomes -1 instead of
      /// throwing.
      /// </summary>
      public bool
      CopyItemsFrom(IReadOnlyList<object> sourceItems,
                    [HOptionalThroughMinusOne] int selectedIdx)
       => SetItems(sourceItems != null ? sourceItems.ToArray() : new object[0], 
                   selectedIdx);
      //--------------------------------------------------------------------------------
      public void Clear()
      { Items = new object[0]; }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public int ItemCount => Items.Count;
      public bool HasItems => ItemCount > 0;
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
                  [HOptionalThroughMinusOne]
      public virtual int 
                       SelectedIndex
      { get => _SelectedIndex_;
        // Assigning SelectedIndex runs the full SetSelectedIndex path with validation. An index
        // outside -1..ItemCount-1 throws ArgumentOutOfRangeException rather than being clamped.
        set => SetSelectedIndex(value);
      } //-----
                  /// <summary>
                  /// Holds the virtual index: -1 means nothing chosen and 0..ItemCount-1 means an
                  /// item. The browser's select index is this value plus one.
                  /// </summary>
                  protected
         int _SelectedIndex_= -1;
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public bool IsSelected => SelectedIndex >= 0;
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public bool SetSelectedIndex(int index, bool validateInputIfChanged = true)
      {
         // Converts the virtual index to the select index, throwing for anything outside
         // -1..ItemCount-1. For example, -1 becomes 0, the hidden placeholder, and 2 becomes 3,
         // the third real item.
         int selectIdx = ToSelectItemIndex(index);
        // The range check above throws before this call, so a bad index leaves both the browser
        // and the stored index unchanged. The browser is written before the field is updated.
        JS.Invoke("ADropDownList_SetSelectedIndex", SelectElement, selectIdx);
       //
        int newIndex = selectIdx - 1;
        // Compared against the old stored value, so setting the same index again validates nothing
        // and raises no event, though the browser call above still runs.
        bool indexChanged = newIndex != _SelectedIndex_;
        _SelectedIndex_ = newIndex;
        // The non-short-circuit & on two bools gives the same result as && here. Validation runs
        // only when the index really changed and the caller asked for it.
        if (indexChanged & validateInputIfChanged)
            ValidateInput();
        // ON_SelectIndex is raised after validation, so handlers see the updated ErrorMessage.
        // ON_Change is not raised on this path; only the change event and the reset methods raise
        // it.
        if (indexChanged)
            OnSelectIndex_Invoke();
        // Reports whether an item is now selected, not whether anything changed.
        return index >= 0;
      }
      //--------------------------------------------------------------------------------
      public void Reset(bool validateInputIfChanged = true)
       => SetSelectedIndex(-1, validateInputIfChanged);
      //--------------------------------------------------------------------------------
      public bool SelectFirstItem(bool validateInputIfChanged = true)
      { if (HasItems)
        return SetSelectedIndex(0, validateInputIfChanged);
        // With no items, nothing is written and false is returned.
        return false;
      }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
            public object
                          SelectedItem
      => IsSelected ? Items[SelectedIndex] : null;
      //--------------------------------------------------------------------------------
            public T
      GetSelectedItem<T>() where T : class
      =>   IsSelected ? GetItem<T>(SelectedIndex) : null;
      //--------------------------------------------------------------------------------
            public T?
      GetSelectedItemValue<T>() where T : struct
      =>   IsSelected ? GetItem<T>(SelectedIndex) : (T?)null;
    //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
               protected int
         SelectedIndexValue => _SelectedIndex_;
      //--------------------------------------------------------------------------------
         protected bool
         IsIndexInValidRange(int virtualItemIdx)
       => virtualItemIdx.IsBetween(-1, ItemCount-1);
      //--------------------------------------------------------------------------------
         protected void
         VerifyAssignedIndex(int virtualIndexToSet)
       { ToSelectItemIndex(virtualIndexToSet); }
      //--------------------------------------------------------------------------------
         protected int
         ToSelectItemIndex(int virtualIndexToSet)
       { if (!IsIndexInValidRange(virtualIndexToSet))
            throw new System.ArgumentOutOfRangeException($"Assigned item index ({virtualIndexToSet}) is not in allowed range: [{-1}..{ItemCount-1}] (\"ADropDownList\").");
        // With 4 items, the valid inputs -1..3 give 0..4, matching the five rendered options: the
        // placeholder plus four items.
        return virtualIndexToSet+1; }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      protected override void OnAfterRender(bool firstRender)
      {
        // The body is passed to base.go_nt with a label, as every event handler here is. The reset
        // links get this list as Target after each render, because their references are captured
        // only while rendering and are null when no link is rendered.
        base.go_nt(()=>{
         base.OnAfterRender(firstRender);
         if (ResetControl != null) ResetControl.Target = this;
         if (UpResetControl != null) UpResetControl.Target = this;
         }, "OnAfterRender");
      }

     /// <summary>
     /// Writes the backing fields directly rather than through SetItems or SelectedIndex. Those
     /// paths need the error frame and the select element, which are captured only during
     /// rendering.
     /// </summary>
     protected override void On_FirstParametersSet()
      {
           // A null InitialItems keeps the empty default list.
           if (InitialItems != null) _Items_ = InitialItems;
          //
           _SelectedIndex_ = (SelectFirstItemOnInit && HasItems ? 0
                                                               : -1);
         //
      }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
                [JSInvokable]
      public static void
      wasm_ADropDownList_OnBlur(string uniqueId)
      { UComponentBase.GetByUniqueId<ADropDownList>(uniqueId)?.SelectElement_OnBlur();
      }
      //--------------------------------------------------------------------------------
      private void SelectElement_OnChange()
      { base.go_nt(()=>{
         // The browser index is shifted back by one. Math.Max keeps the result at -1 or above, so
         // a browser value of -1 (no option selected) maps to -1 instead of -2; the placeholder at
         // 0 also maps to -1.
         _SelectedIndex_ = System.Math.Max(JS.Invoke<int>("ADropDownList_GetSelectedIndex", SelectElement)-1, -1);
         // Unlike SetSelectedIndex, this path raises ON_SelectIndex without comparing against the
         // old index and does not write back to the browser, which already holds the choice. The
         // order is selection event, validation, then ON_Change.
         OnSelectIndex_Invoke();
         ValidateInput();
         OnChange_Invoke();
         }, "SelectElement_OnChange");
      }
      //--------------------------------------------------------------------------------
      private void
      SelectElement_OnKeyDown(KeyboardEventArgs e)
      { go_nt(   ()=>{ if (!Enabled)
                       return;
                      //--------------
                      if (e.IsPureKey("Delete", "Del")) 
                       { var denyReset = AllowResetFromKeyboard.HasValue ? !AllowResetFromKeyboard.Value : false;
                        // denyReset is true only when AllowResetFromKeyboard is false, and
                        // forceReset only when it is true; null leaves both false. Delete is
                        // handled before the key handlers run, so they see the list after any
                        // reset. When Enabled is false, the early return above skips the handlers
                        // too.
                        var forceReset = AllowResetFromKeyboard.GetValueOrDefault();
                        //-----//--------
                        ResetControlType? rt = null;
                         // A reset type applies if this list shows an Available link of that type,
                         // or if an outer control of that type is attached and enabled.
                         if ((ResetPresence == ElementPresence.Available && ResetControlType == ResetControlType.Reset)
                              || OuterResetControl?.Enabled == true)
                               rt = ResetControlType.Reset;
                         // Checked after Reset, so when both apply, UpReset wins.
                         if ((ResetPresence == ElementPresence.Available && ResetControlType == ResetControlType.UpReset)
                              || OuterUpResetControl?.Enabled == true)
                               rt = ResetControlType.UpReset;
                        //----//-----
                         if (rt != null && !denyReset || forceReset)
                              switch (rt)
                              {  case A.ResetControlType.Reset:  ResetManually();   break;
                               // The condition above groups as (rt != null && !denyReset) ||
                               // forceReset. When rt is still null the switch matches no case, so
                               // forceReset alone triggers nothing. Reset clears the selection;
                               // UpReset selects the first item.
                               case A.ResetControlType.UpReset:  UpResetManually(); break;
                              }
                       }
                      //--------------
                      OnKeyDown_Invoke(e);
                      },
                "SelectElement_OnKeyDown");
      }
      //--------------------------------------------------------------------------------
      private void SelectElement_OnFocus()
      { base.go_nt(()=>{
         // Focus arrives as a Blazor event. Blur instead comes back through the static
         // JS-invokable method, which finds this instance by UniqueId and calls the blur handler
         // below.
         OnFocus_Invoke();
         }, "SelectElement_OnFocus");
      }
      //--------------------------------------------------------------------------------
      private void SelectElement_OnBlur()
      {
        base.go_nt(()=>{
         // Blur only raises the handlers; it changes neither the selection nor the error state.
         OnBlur_Invoke();
         }, "SelectElement_OnBlur");
      }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
       private void ResetManually()
       {  bool prevSelected = IsSelected;
          // Reset validates when the index changes. ON_Change is raised only if an item was
          // selected before, so resetting a list that is already empty is silent.
          Reset(validateInputIfChanged: true);
         //--------------------
         if (prevSelected)
           OnChange_Invoke();
       }
      //--------------------------------------------------------------------------------
      private bool ResetClicked()
      { if (!Enabled)
            return false;
        //--
          ResetManually();
          // Moves focus from the link back to the select. The result of Focus is ignored, and true
          // is returned whenever the list is enabled.
          UHtmlElement.Focus(SelectElement);
          return true;
      }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
       private void UpResetManually()
       {  int prevSelectedIdx = SelectedIndex;
          // With no items, SelectFirstItem writes nothing, so no ON_Change fires. If index 0 was
          // already selected, nothing changes either.
          SelectFirstItem(validateInputIfChanged: true);
          if (SelectedIndex != prevSelectedIdx)
              OnChange_Invoke();
       }
      //--------------------------------------------------------------------------------
      private bool UpResetClicked()
      { if (!Enabled)
            return false;
        //--
          UpResetManually();
          // Follows the same rules as ResetClicked: a disabled list returns false without touching
          // the selection or focus.
          UHtmlElement.Focus(SelectElement);
          return true;
      }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public string
      ErrorMessage
      { get => ErrorFrameNN.Message;
        // Both get and set go through ErrorFrameNN and throw InvalidOperationException until the
        // first render has captured the error frame.
        set => ErrorFrameNN.Message = value;
      }
      public bool HasError => ErrorFrameNN.HasError;
      //--------------------------------------------------------------------------------
      public void
      SetError(string message)
      { ErrorFrameNN.SetError(message); }
      public void
      ResetError()
      { ErrorFrameNN.ResetError(); }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public bool ValidateInput()
      { var res = ErrorMessage = InputValidationCallback?.Invoke(SelectedIndex);
        // The callback receives the virtual index (-1 for no selection) and returns an error text
        // or null. That text is stored in ErrorMessage, which also becomes the select's title.
        // Without a callback the message becomes null, so any earlier error is cleared and true is
        // returned.
        return res == null;
      }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      public bool Focus()
       => Enabled ? UHtmlElement.Focus(SelectElement) : false;
      //--------------------------------------------------------------------------------
      public bool DeferredFocus()
       => Enabled ? UHtmlElement.DeferredFocus(SelectElement) : false;
      /// <summary>
      /// Same as the parameterless form, but forwards the milliseconds argument to UHtmlElement. A
      /// disabled list returns false without calling it.
      /// </summary>
      public bool DeferredFocus(int milliseconds)
       => Enabled ? UHtmlElement.DeferredFocus(SelectElement, milliseconds) : false;
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      protected AErrorFrame ErrorFrameNN 
       { get => ErrorFrame ?? throw new System.InvalidOperationException("\"ErrorFrameNN\"-property is not available (\"ADropDownList\")."); }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //     A
            public override
      bool IsEnabled
       => Enabled && UHtmlElement.IsEnabled(SelectElement);
      //--------------------------------------------------------------------------------
            public override
      ElementReference?
      MainElement
      => SelectElement;
      //--------------------------------------------------------------------------------
            public override
      ElementReference?
      AdditionalElement
      => ResetControlType switch
           {  ResetControlType.Reset   => ResetControl?.MainElement,
             ResetControlType.UpReset => UpResetControl?.MainElement,
             _  => null
           };
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //     B
            public override
      string Interop_ErrorMessage
       => ErrorMessage;
      //--------------------------------------------------------------------------------
            public override
      AResetControl Interop_OuterResetControl
            { get =>     OuterResetControl;
              // Outer controls set here are checked by the Delete key handling, which resets only
              // when they report Enabled.
              set =>     OuterResetControl = value;
            }
      //-----
            public override
      AUpResetControl Interop_OuterUpResetControl
            { get =>     OuterUpResetControl;
              set =>     OuterUpResetControl = value;
            }
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //     C
            public override
      bool Interop_Focus()
       => Focus();
      //--------------------------------------------------------------------------------
            public override
      bool Interop_DeferredFocus()
       => DeferredFocus();
         //--------------------------------------------------------------------------------
            public override
      bool Interop_Reset()
       =>  ResetClicked();
            /// <summary>
            /// Interop_Reset and Interop_UpReset take the click paths. They respect Enabled, raise
            /// ON_Change when the selection changed, and move focus to the select.
            /// </summary>
            public override
      bool Interop_UpReset()
       =>  UpResetClicked();
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
      //--------------------------------------------------------------------------------
  private void OnSelectIndex_Invoke()
    { ON_SelectIndex?.Invoke();
      // The plain Action runs first, then the EventCallback. An EventCallback that was never set
      // is its default struct value, and invoking it does nothing, so it needs no null check.
      ON_SelectIndex_A.InvokeAsync();
    }
  private void OnChange_Invoke()
    { ON_Change?.Invoke();
      ON_Change_A.InvokeAsync();
    }
  private void OnKeyDown_Invoke(KeyboardEventArgs e)
    { ON_KeyDown?.Invoke(e);
      ON_KeyDown_A.InvokeAsync(e);
    }
  private void OnFocus_Invoke()
    { ON_Focus?.Invoke();
      ON_Focus_A.InvokeAsync();
    }
  private void OnBlur_Invoke()
    { ON_Blur?.Invoke();
      ON_Blur_A.InvokeAsync();
    }
  //--------------------------------------------------------------------------------
  //--------------------------------------------------------------------------------
  //--------------------------------------------------------------------------------
  //--------------------------------------------------------------------------------
  //--------------------------------------------------------------------------------
  //--------------------------------------------------------------------------------
  //     A - D
         protected override 
  void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
   {
    // Any exception while building the tree is caught and handed to
    // UComponentBase.ProcessRenderingError together with this component's type.
    try
    {
     // The layout is an outer div holding a one-row table. The first cell holds the error frame
     // around the select. When ResetPresence is not None, a cell with the reset link follows, then
     // an empty cell.
     __builder.OpenElement(0, "div");
__builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(Attributes));
__builder.AddAttribute(2, "id", ContainerId);
__builder.AddAttribute(3, "class", ContainerClasses);
// With ContainerStyle "width: 10em" and the default ContainerStyle_0, the result is "display:
// inline; width: 10em".
__builder.AddAttribute(4, "style", ContainerStyle_0 + "; " + ContainerStyle);
__builder.OpenElement(5, "table");
__builder.AddAttribute(6, "class", "a_dropdown_list_LayoutTABLE");
__builder.OpenElement(7, "tbody");
__builder.OpenElement(8, "tr");
__builder.OpenElement(9, "td");
__builder.AddAttribute(10, "class", "a_dropdown_list_SelectTD");
// The select is passed as ChildContent of AErrorFrame. The frame's reference is captured into
// ErrorFrame below, and every error member depends on it.
__builder.OpenComponent<AErrorFrame>(11);
__builder.AddAttribute(12, "InitialMessage", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(InitialErrorMessage));
__builder.AddAttribute(13, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenElement(14, "select");
                        __builder2.AddAttribute(15, "id", SelectId);
                        // The class order is enabled/disabled class, default classes, caller
                        // classes. With a null default and SelectClasses "wide", an enabled list
                        // gets "a_dropdown_list_EnabledSELECT  wide".
                        __builder2.AddAttribute(16, "class", SelectElement_EDClass + " " + SelectClasses_0 + " " + SelectClasses);
                        // While an error message is set, it replaces Title as the select's
                        // tooltip.
                        __builder2.AddAttribute(17, "title", ErrorMessage ?? Title);
                        __builder2.AddAttribute(18, "accesskey", AccessKey);
                        __builder2.AddAttribute(19, "style", SelectStyle_0 + "; " + SelectStyle);
                        __builder2.AddAttribute(20, "tabindex", TabIndex);
                        // A null value makes Blazor omit the attribute, so the select is disabled
                        // only when Enabled is false.
                        __builder2.AddAttribute(21, "disabled", Enabled ? null : "true");
                        // Blur is not wired as a Blazor event. The inline handler uses setTimeout
                        // to schedule a call to the static wasm_ADropDownList_OnBlur with this
                        // component's UniqueId; that method looks up the instance and ignores it
                        // if none is found.
                        __builder2.AddAttribute(22, "onblur", "setTimeout(()=>{ WASM.Invoke_1('wasm_ADropDownList_OnBlur','" + UniqueId + "') })");
                        __builder2.AddAttribute(23, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, SelectElement_OnChange));
                        __builder2.AddAttribute(24, "onkeydown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, SelectElement_OnKeyDown));
                        __builder2.AddAttribute(25, "onfocus", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, SelectElement_OnFocus));
                        // SelectElement is filled here during rendering; before the first render
                        // it is null.
                        __builder2.AddElementReferenceCapture(26, (__value) => {
              SelectElement = __value;
            }
          );
                        // The hidden placeholder at select index 0 stands for virtual index -1.
                        // This is why every index passed to or read from the browser is shifted by
                        // one.
                        __builder2.OpenElement(27, "option");
                        __builder2.AddAttribute(28, "style", "display: none");
                        __builder2.CloseElement();
                        // Item i becomes option i+1. Only the option equal to the stored virtual
                        // index gets the selected attribute and the selected-option class and
                        // style.
                        for(int itemIdx = 0 ; itemIdx < ItemCount ; itemIdx++)
                         { if (itemIdx == SelectedIndexValue)
                            {
                        __builder2.OpenElement(29, "option");
                        __builder2.AddAttribute(30, "class", SelectedOptionClasses ?? OptionClasses);
                        __builder2.AddAttribute(31, "style", SelectedOptionStyle ?? OptionStyle);
                        // A name-only attribute is added as a boolean true value, which marks this
                        // option as selected.
                        __builder2.AddAttribute(32, "selected");
                        __builder2.AddContent(33, GetItemCaption(itemIdx));
                        __builder2.CloseElement();
       } else {                
                        __builder2.OpenElement(34, "option");
                        __builder2.AddAttribute(35, "class", OptionClasses);
                        __builder2.AddAttribute(36, "style", OptionStyle);
                        __builder2.AddContent(37, GetItemCaption(itemIdx));
                        __builder2.CloseElement();
       }
      }
                        __builder2.CloseElement();
                    }
                )
                );
// Everything that touches ErrorMessage, HasError, SetError or ResetError needs this capture to
// have happened.
__builder.AddComponentReferenceCapture(38, (__value) => {
      ErrorFrame = (AErrorFrame)__value;
    }
  );
__builder.CloseComponent();
__builder.CloseElement();
// None omits both the link cell and the trailing empty cell.
if (ResetPresence != ElementPresence.None) {
__builder.OpenElement(39, "td");
__builder.AddAttribute(40, "class", "a_dropdown_list_ResetHRefTD");
// Reset and UpReset are checked separately; for any other ResetControlType this cell is rendered
// empty.
if (ResetControlType == ResetControlType.Reset) {
__builder.OpenComponent<AResetControl>(41);
__builder.AddAttribute(42, "HRefId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ResetHRefId));
__builder.AddAttribute(43, "HRef", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ResetHRefValue));
__builder.AddAttribute(44, "HRefClasses", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ResetHRefClasses));
// ResetControlStyle hides the link when ResetPresence is PlaceOnly.
__builder.AddAttribute(45, "HRefStyle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ResetControlStyle));
__builder.AddAttribute(46, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ResetHRefTitle));
// Enabled is forwarded so the link follows the list's enabled state.
__builder.AddAttribute(47, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Enabled));
// OnAfterRender sets Target = this on the captured reference after each render.
__builder.AddComponentReferenceCapture(48, (__value) => {
        ResetControl = (AResetControl)__value;
      }
    );
__builder.CloseComponent();
}
// Receives the same parameters as the Reset link above; only the component type differs.
if (ResetControlType == ResetControlType.UpReset) {
__builder.OpenComponent<AUpResetControl>(49);
__builder.AddAttribute(50, "HRefId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ResetHRefId));
__builder.AddAttribute(51, "HRef", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ResetHRefValue));
__builder.AddAttribute(52, "HRefClasses", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ResetHRefClasses));
__builder.AddAttribute(53, "HRefStyle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ResetControlStyle));
__builder.AddAttribute(54, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ResetHRefTitle));
__builder.AddAttribute(55, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Enabled));
__builder.AddComponentReferenceCapture(56, (__value) => {
        UpResetControl = (AUpResetControl)__value;
      }
    );
__builder.CloseComponent();
}
__builder.CloseElement();
// The trailing empty cell is added only together with the reset cell.
__builder.AddMarkupContent(57, "\r\n         <td></td>");
}
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
     }
    catch (System.Exception thrownException)
    {
     UComponentBase.ProcessRenderingError(GetType(), thrownException, true);
    }
   }
//
//********************************************************
//********************************************************
//********************************************************
   }
}
