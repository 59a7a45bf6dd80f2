/*
 * Renders a select element over a list of IIdNameItemView items and tracks a selected index, where
 * -1 means no selection; each option shows the item's Name. Selection can be read as index, item,
 * Id or Name, and set by index or by Guid Id. Items come from InitialItems when parameters are
 * first set, and later through Items, SetItems or CopyItemsFrom; outside initialization, new
 * contents are copied into a stored list. Setting the selection notifies and, outside
 * initialization, validates only on a real change. After the first render, JS interop fills in the
 * selected item and registers a blur callback that returns through a static JSInvokable method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Microsoft.JSInterop;
using CommonHelpers.WASM;
using static CommonHelpers.WASM.CommonFunctions;
using TELRENEX;

namespace BookRegistry.Client.Shared
{
  public class ADropDownList_IdName : AComponent
  {
    /// <summary>
    /// Captured from the rendered AErrorFrame, so it is null before the first render, and
    /// ErrorFrameNN throws until then.
    /// </summary>
    protected AErrorFrame ErrorFrame;
    protected AResetControl ResetControl;
    protected AUpResetControl UpResetControl;

    /// <summary>
    /// Fallback classes used when SelectClasses_0 is null; being static, a change affects every
    /// instance at its next render.
    /// </summary>
    public static string DefaultSelectClasses = "acontrol acontrol-success";
    public static string DefaultSelectStyle = "";
    public static string DefaultContainerStyle = "";
   
    public static ElementPresence DefaultResetPresence =
      ElementPresence.AlwaysPresent;

    /// <summary>
    /// Set by the element reference capture on the select; before the first render it is null, and
    /// that null is passed to the focus and change interop calls.
    /// </summary>
    public ElementReference? SelectElement { get; protected set; } = null;
    public static string ResetHRefValue { get => "#"; }
    public static string ResetHRefTitle { get => "Reset"; }

    // I/O:
    [Parameter]
    public string ContainerId { get; set; } = null;
    [Parameter]
    public string ContainerClasses { get; set; } = null;
    [Parameter]
    public string ContainerStyle_0 { get; set; } = null;
    /// <summary>
    /// Normalized and completed with ContainerStyle_0, or with DefaultContainerStyle when that is
    /// null, to form the inner container's Style.
    /// </summary>
    [Parameter]
    public string ContainerStyle { get; set; } = null;

    [Parameter]
    public string SelectId { get; set; } = null;
    [Parameter]
    public string SelectClasses_0 { get; set; } = null;
    [Parameter]
    public string SelectClasses { get; set; } = null;

    [Parameter]
    public string SelectStyle_0 { get; set; } = null;
    [Parameter]
    public string SelectStyle { get; set; } = null;

    [Parameter]
    public string OptionClasses { get; set; } = null;

    [Parameter]
    public string OptionStyle { get; set; } = null;

    [Parameter]
    public string SelectedOptionClasses { get; set; } = null;
    [Parameter]
    public string SelectedOptionStyle { get; set; } = null;

    // Reset:
    // For "Reset Control":
    [Parameter]
    public string ResetHRefId { get; set; } = null;
    [Parameter]
    public string ResetHRefClasses { get; set; } = null;
    [Parameter]
    public string ResetHRefStyle { get; set; } = null;

    [Parameter]
    public string Title { get; set; } = null;
    [Parameter]
    public string AccessKey { get; set; } = null;

    // null == default:
    [Parameter]
    public int? TabIndex { get; set; } = null;

    [Parameter]
    public bool Enabled { get; set; } = true;
  
    [Parameter]
    public ElementPresence ResetPresence { get; set; } =
      DefaultResetPresence;

    [Parameter]
    public ResetControlType ResetControlType { get; set; } =
      ResetControlType.UpperResetControl;

    // Other:
    [Parameter]
    public System.Collections.Generic.IReadOnlyList<
      IIdNameItemView> InitialItems
    { get; set; } = null;

    /// <summary>
    /// Also read by the Items setter, so when this is true every later assignment to Items
    /// reselects the first item.
    /// </summary>
    [Parameter]
    public bool SelectFirstItemOnInit { get; set; } = false;

    /// <summary>
    /// Only an explicit true adds the __internal_UpReset attribute; null and false behave alike.
    /// </summary>
    [Parameter]
    public bool? AllowResetFromKeyboard { get; set; } = null;

    // Events:
    [Parameter]
    public System.Action ON_SelectIndex { get; set; } = null;

    [Parameter]
    public System.Action ON_Change { get; set; } = null;

    [Parameter]
    public System.Action<KeyboardEventArgs> ON_KeyDown
    { get; set; } = null;

    [Parameter]
    public System.Action ON_Focus { get; set; } = null;

    [Parameter]
    public System.Action ON_Blur { get; set; } = null;

    [Parameter]
    public EventCallback ON_SelectIndex_A { get; set; }

    [Parameter]
    public EventCallback ON_Change_A { get; set; }

    [Parameter]
    public EventCallback<KeyboardEventArgs> ON_KeyDown_A
    { get; set; }

    [Parameter]
    public EventCallback ON_Focus_A { get; set; }

    [Parameter]
    public EventCallback ON_Blur_A { get; set; }

    [Parameter]
    public InputValidationCallback_SelectedGuid
      InputValidationCallback
    { get; set; } = null;

    // Error:
    [Parameter]
    public string InitialErrorMessage { get; set; } = null;

    // Attributes:
    [Parameter(CaptureUnmatchedValues = true)]
    public Dictionary<string, object> Attributes { get; set; } =
      null;

    /// <summary>
    /// Cascaded as a fixed value to the content inside this component, and exposed through the
    /// Interop_OuterResetControl override.
    /// </summary>
    public AResetControl OuterResetControl { get; set; } = null;
    public AUpResetControl OuterUpResetControl { get; set; } = null;

    /// <summary>
    /// Outside initialization, SetItems creates an empty List here when this is null and copies new
    /// contents in with CopyFrom, so on that path the caller's list is not stored.
    /// </summary>
    private IReadOnlyList<IIdNameItemView> _items = null;
    public IReadOnlyList<IIdNameItemView> Items
    {
      get => _items;

      // SetItems' result is dropped, so an assignment refused during JS rendering goes unnoticed
      // by the caller.
      set => SetItems(value, SelectFirstItemOnInit);
    }

    public int ItemCount => (_items == null ? 0 : _items.Count);

    public bool HasItems => (_items != null && _items.Count > 0);

    /// <summary>
    /// -1 means no selection; it starts at 0, so a list adopted during initialization begins with
    /// its first entry selected.
    /// </summary>
    private int _selectedIndex = 0;

    [CommonHelpers.WASM.HOptionalThroughMinusOne]
    public int SelectedIndex
    {
      get => _selectedIndex;
      // Stores the value and notifies even when it is unchanged, and never runs ValidateInput,
      // unlike SetSelectedIndex.
      set
      {
        ValidateParameterSetSelectedIndex(value, nameof(SelectedIndex));
        _selectedIndex = value;
        OriginateChangeNotification();
      }
    }

    public bool IsSelected => (_selectedIndex > -1);

    /// <summary>
    /// Null when nothing is selected, when there is no list, or when the index lies beyond the
    /// list. Otherwise it is the selected item's Id; with index 1 this is the Id of the second
    /// item.
    /// </summary>
    public Guid? SelectedId
    {
      get
      {
        int virtualIndex = SelectedIndex;

        if (virtualIndex < 0) // No Selection
          return null;

        if (_items == null || virtualIndex >= _items.Count) // No items
          return null;

        IIdNameItemView item = _items[virtualIndex];
        return item.Id;
      }
    }

    /// <summary>
    /// Uses the same guards as SelectedId and returns the item itself.
    /// </summary>
    public IIdNameItemView SelectedItem
    {
      get
      {
        int virtualIndex = SelectedIndex;

        if (virtualIndex < 0) // No Selection
          return null;

        if (_items == null || virtualIndex >= _items.Count) // No items
          return null;

        IIdNameItemView item = _items[virtualIndex];
        return item;
      }
    }

    /// <summary>
    /// A null from these guards cannot be told apart from a selected item whose Name is null.
    /// </summary>
    public string SelectedName
    {
      get
      {
        int virtualIndex = SelectedIndex;

        if (virtualIndex < 0) // No Selection
          return null;

        if (_items == null || virtualIndex >= _items.Count) // No items
          return null;

        IIdNameItemView item = _items[virtualIndex];
        return item.Name;
      }
    }

    /// <summary>
    /// Returns false only when ValidateMethodSetSelectedIndex rejects the index. An unchanged index
    /// returns true with no notification and no validation.
    /// </summary>
    public bool SetSelectedIndex(int index,
      bool validateInputIfChanged = true
    )
    {
      if (!ValidateMethodSetSelectedIndex(index, nameof(SetSelectedIndex)))
        return false;

      bool indexChanged = index != _selectedIndex;
      _selectedIndex = index;

      if (indexChanged)
      {
        OriginateChangeNotification();

        if ((!IsInitializing) && validateInputIfChanged)
          ValidateInput();
      }

      return true;
    }

    public void Reset(bool validateInputIfChanged = true)
    {
      // -1 when AllowReset is true, otherwise 0.
      int targetIdx = (AllowReset ? -1 : 0);
      SetSelectedIndex(targetIdx, validateInputIfChanged);
    }

    public bool SelectFirstItem(bool validateInputIfChanged = true)
    {
      if (_items == null || _items.Count == 0)
        return false;

      // Validation is taken out of SetSelectedIndex and run here, so it runs on every successful
      // call outside initialization, even when 0 was already selected.
      bool result = SetSelectedIndex(0, false /*No Validation Here*/ );

      if (result && (!IsInitializing) && validateInputIfChanged)
        ValidateInput();

      return result;
    }

    private string _errorMessage = null;
    public string ErrorMessage
    {
      get => _errorMessage;

      set
      {
        // Normalizing before the comparison means a value equal to the stored message after
        // normalization causes no rerender.
        string value_n = value.NormalizeString();

        if (value_n != _errorMessage)
        {
          _errorMessage = value_n;

          // In WebAssembly with deferred rendering allowed, the rerender is deferred; otherwise it
          // is immediate.
          if (this.IsWasm && AllowDeferredRendering)
            DeferredStateHasChanged();
          else
            StateHasChanged();
        }
      }
    }

    public bool HasError
    {
      get => !string.IsNullOrEmpty(_errorMessage);
    }

    public ADropDownList_IdName() : base() { }

    /// <summary>
    /// Returns null for -1 and any other index outside 0 to Count-1.
    /// </summary>
    public IIdNameItemView GetItem(int itemIdx)
    {
      if (!IsIndexInValidRange(itemIdx))
        return null;

      IIdNameItemView result = _items[itemIdx];
      return result;
    }

    /// <summary>
    /// Returns default for an index outside 0 to Count-1 instead of throwing.
    /// </summary>
    public Guid GetItemId(int itemIdx)
    {
      if (!IsIndexInValidRange(itemIdx))
        return default;

      Guid result = _items[itemIdx].Id;
      return result;
    }

    /// <summary>
    /// Returns null when the index is out of range; an in-range item with a null Name also returns
    /// null.
    /// </summary>
    public string GetItemName(int itemIdx)
    {
      if (!IsIndexInValidRange(itemIdx))
        return null;

      string result = _items[itemIdx].Name;
      return result;
    }

    public bool SetItems(
      IReadOnlyList<IIdNameItemView> items,
      bool selectFirstItem = false
    )
    {
      // During initialization only the first list is taken, by reference; later calls return true
      // and change nothing, including the selection.
      if (IsInitializing)
      {
        if (_items == null)
          _items = items;

        return true;
      }

      // Refused with false while JS rendering is in progress.
      if (IsJsRenderingInProgress)
        return false;

      if (_items == null)
        _items = new List<IIdNameItemView>();

      // A failed copy returns false before the selection is touched.
      bool result = _items.CopyFrom(items);
      if (!result)
        return false;

      // Without selectFirstItem, an index outside -1 to Count-1 becomes 0. For example, index 5
      // with a new list of 2 moves to 0. No render is requested on this path.
      if (selectFirstItem == false &&
        (_selectedIndex < -1 || _selectedIndex >= items.Count))
      {
        _selectedIndex = 0;
      }

      // With selectFirstItem, the index is forced to 0, a render is requested, and in WebAssembly
      // the change handler is started without being awaited.
      if (selectFirstItem)
      {
        _selectedIndex = 0;
        StateHasChanged();

        if (this.IsWasm)
        {
          _ = wasmc_ADropDownList_OnChangeAsync(SelectElement);
        }
      }

      return true;
    }

    public bool SetItems(
      IReadOnlyList<IIdNameItemView> items,
      [CommonHelpers.WASM.HOptionalThroughMinusOne] int selectedIdx
    )
    {
      // Unlike the bool overload, an out-of-range index maps to -1 here. During initialization the
      // index is applied only with the first list; with 3 items, selectedIdx 3 gives -1.
      if (IsInitializing)
      {
        if (_items == null)
        {
          _items = items;

          if (selectedIdx < -1 || selectedIdx >= items.Count)
            _selectedIndex = -1;
          else
            _selectedIndex = selectedIdx;
        }

        return true;
      }

      if (IsJsRenderingInProgress)
        return false;

      if (_items == null)
        _items = new List<IIdNameItemView>();

      int oldSelectedIdx = _selectedIndex;
      int newSelectedIdx =
        (selectedIdx < -1 || selectedIdx >= items.Count ?
          -1 : selectedIdx);

      // When the selection stays the same, only the items are copied and no render or change
      // handler follows; the copy's result is returned.
      if (newSelectedIdx == oldSelectedIdx)
      {
        System.Diagnostics.Debug.WriteLine(
          "No Rendering: OldSelectedIdx == NewSelectedIdx;" +
          Environment.NewLine +
          $"DropDownList: Type = {this.GetType().Name}, " +
          $"UniqueId = {this.UniqueId}.");

        return _items.CopyFrom(
          items, out bool itemsChanged);
      }

      // Items are copied before the new index is stored, so a failed copy leaves the old selection
      // in place.
      if (!_items.CopyFrom(items, out bool change))
        return false;

      _selectedIndex = newSelectedIdx;
      StateHasChanged();

      if (IsWasm)
      {
        _ = wasmc_ADropDownList_OnChangeAsync(SelectElement);
      }

      return true;
    }

    /// <summary>
    /// ToList materializes the sequence first, so a lazy query is evaluated once, here, and any
    /// IEnumerable is accepted.
    /// </summary>
    public bool CopyItemsFrom(
      System.Collections.Generic.IEnumerable<IIdNameItemView> sourceItems,
      bool selectFirstItem = false)
    {
      return SetItems(sourceItems.ToList(), selectFirstItem);
    }

    public bool CopyItemsFrom(
       System.Collections.Generic.IEnumerable<IIdNameItemView> sourceItems,
      [CommonHelpers.WASM.HOptionalThroughMinusOne] int selectedIdx)
    {
      return SetItems(sourceItems.ToList(), selectedIdx);
    }

    /// <summary>
    /// An empty list with -1 clears both; if nothing was selected already, no render is requested.
    /// </summary>
    public void Clear()
    {
      SetItems(new IIdNameItemView[] { }, -1);
    }

    /// <summary>
    /// A null id, or an id not found in the list, resolves to -1, so an unknown id clears the
    /// selection. Guid equality compares values.
    /// </summary>
    public bool SetSelectedId(Guid? id,
      bool validateInputIfChanged = true)
    {
      int newSelectedIdx = id == null ? -1 :
        _items.FirstIndex((t) => t.Id.Equals(id.Value), -1);

      bool result =
        ValidateMethodSetSelectedIndex(newSelectedIdx,
        nameof(SetSelectedId));

      if (!result)
        return false;

      // An unchanged index returns true; only a real change notifies and, outside initialization,
      // validates.
      bool indexChanged = newSelectedIdx != _selectedIndex;

      if (!indexChanged)
        return true;

      _selectedIndex = newSelectedIdx;
      OriginateChangeNotification();

      if ((!IsInitializing) && validateInputIfChanged)
        ValidateInput();

      return true;
    }

    /// <summary>
    /// Unlike SetSelectedId, an id that is not in the list returns false and leaves the current
    /// selection untouched.
    /// </summary>
    public bool TrySelectId(Guid id,
      bool validateInputIfChanged = true)
    {
      int newSelectedIdx =
        _items.FirstIndex((t) => t.Id.Equals(id), -1);

      if (newSelectedIdx < 0)
        return false;

      bool result =
        ValidateMethodSetSelectedIndex(newSelectedIdx,
        nameof(TrySelectId));

      if (!result)
        return false;

      bool indexChanged = newSelectedIdx != _selectedIndex;

      if (!indexChanged)
        return true;

      _selectedIndex = newSelectedIdx;
      OriginateChangeNotification();

      if ((!IsInitializing) && validateInputIfChanged)
        ValidateInput();

      return true;
    }

    public void SetError(string message)
    {
      ErrorMessage = message.Normalized();
    }

    public void ResetError()
    {
      if (HasError)
        ErrorMessage = null;
    }

    public bool ValidateInput()
    {
      // Blocks on the asynchronous validation interop and returns its result synchronously.
      return Interop_ValidateInput().GetAwaiter().GetResult();
    }

    public bool Focus()
    {
      return Interop_Focus();
    }

    public bool DeferredFocus()
    {
      return Interop_DeferredFocus();
    }

    /// <summary>
    /// Returns the task's result if delayed focus has already finished. Otherwise it returns true
    /// at once without waiting, so true does not prove focus has happened.
    /// </summary>
    public bool DeferredFocus(
      int milliseconds)
    {
      var focusTask = Interop_DeferredFocus(milliseconds);
      return focusTask.IsCompleted ?
        focusTask.GetAwaiter().GetResult() : true;
    }

    protected int SelectedIndexValue => _selectedIndex;

    /// <summary>
    /// Only 0 to Count-1 count as valid; -1, though a legal selection, fails here.
    /// </summary>
    protected bool IsIndexInValidRange(int virtualItemIdx)
    {
      if (_items == null ||
        virtualItemIdx < 0 || virtualItemIdx >= _items.Count)
        return false;

      return true;
    }

    /// <summary>
    /// Throws for anything outside -1 to Count-1. It needs a non-null _items, which
    /// ToSelectItemIndex checks first.
    /// </summary>
    protected void VerifyAssignedIndex(int virtualIndexToSet)
    {
      if (virtualIndexToSet < -1 || virtualIndexToSet >= _items.Count)
      {
        throw new Exception(
          nameof(VerifyAssignedIndex) + Environment.NewLine +
          "Assigned item index: " + virtualIndexToSet +
          " is out of valid range of [-1 ... " + _items.Count.ToString() +
          "]." + Environment.NewLine +
          "DropDownList: Type = " + this.GetType().Name + ", " +
          "UniqueId = " + this.UniqueId + ".");
      }
    }

    /// <summary>
    /// Non-negative indexes pass through after verification. -1 stays -1 with no items or when a
    /// null option is allowed, and otherwise becomes 0. For example, 4 items and no null option
    /// turn -1 into 0.
    /// </summary>
    protected int ToSelectItemIndex(int virtualIndexToSet)
    {
      if (_items == null)
        throw new Exception(
          nameof(ToSelectItemIndex) + ": ItemSource is null." +
          Environment.NewLine +
          "DropDownList: Type = " + GetType().Name + ", " +
          "UniqueId = " + UniqueId + ".");

      VerifyAssignedIndex(virtualIndexToSet);

      if (virtualIndexToSet > -1)
        return virtualIndexToSet;

      if (!HasItems)
        return -1; // No items - nothing to select;

      if (AllowNullOptionItem)
        return virtualIndexToSet; // Actual index will be = -1.

      return 0; // The first item must be selected.
    }

    /// <summary>
    /// Joined to the classes after a space, so an enabled select ends with a trailing space.
    /// </summary>
    protected string SelectElement_EDClass =>
      (Enabled ? "" : "disabled");

    protected string ResetControlStyle =>
      (Enabled ? "" : "pointer-events: none;");

    protected AErrorFrame ErrorFrameNN
    {
      get
      {
        if (ErrorFrame == null)
          throw new Exception(
            nameof(ErrorFrameNN) + ": " +
            "ErrorFrame is not assigned yet." + Environment.NewLine +
            "DropDownList: Type = " + GetType().Name + ", " +
            "UniqueId = " + UniqueId + ".");

        return ErrorFrame;
      }
    }

    protected override void OnAfterRender(bool firstRender)
    {
      base.OnAfterRender(firstRender);

      // Interop setup runs once, after the first render, when the select element reference exists.
      if (!firstRender)
        return;

      Interop_set_selected_item_content();

      System.Diagnostics.Debug.WriteLine(
        "JS Interop: Invoking registration function " +
        "'{ADropDownList}.{invoke_after_attach_callback}' for the " +
        "element Id = '" + UniqueId + "'...");

      // Registers the blur callback under UniqueId and passes the .NET object reference for calls
      // back into this instance.
      this.InvokeTwoWayInteropCall(
        "ADropDownList.invoke_after_attach_callback",
        UniqueId,
        "ADropDownList_OnBlur_Callback",
        DOTNET_OBJECT_REFERENCE);
    }

    protected override void On_FirstParametersSet()
    {
      // Applies InitialItems with SelectFirstItemOnInit and requests a render regardless of
      // SetItems' result.
      SetItems(InitialItems, SelectFirstItemOnInit);
      StateHasChanged();
    }

    /// <summary>
    /// Finds the instance of this type by UniqueId and starts its blur handler without awaiting it.
    /// </summary>
    [JSInvokable]
    public static void wasm_ADropDownList_IdName_OnBlur(
      string uniqueId
    )
    {
      ADropDownList_IdName ddList = FindComponentById(uniqueId)
        as ADropDownList_IdName;
      _ = ddList.wasmc_ADropDownList_OnBlur(ddList.SelectElement);
    }

    public override bool IsEnabled => Enabled;

    public override ElementReference? MainElement => SelectElement;
    public override ElementReference? AdditionalElement => null;

    public override string Interop_ErrorMessage => _errorMessage;

    public override AResetControl Interop_OuterResetControl
    {
      get => OuterResetControl;
      set => OuterResetControl = value;
    }

    public override AUpResetControl Interop_OuterUpResetControl
    {
      get => OuterUpResetControl;
      set => OuterUpResetControl = value;
    }

    public override bool Interop_Focus()
    {
      bool result = InteropMethod_Focus(SelectElement);
      return result;
    }

    public override bool Interop_DeferredFocus()
    {
      bool result = InteropMethod_DeferredFocus(SelectElement);
      return result;
    }

    public override bool Interop_Reset()
    {
      bool result = Interop_Internal_Reset(0);
      return result;
    }

    public override bool Interop_UpReset()
    {
      bool result = Interop_Internal_UpReset(0);
      return result;
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
      IReadOnlyList<IIdNameItemView> items = _items;

      // *** addattr:
      Dictionary<string, object> attr =
        (Attributes == null ? new Dictionary<string, object>() :
        (ApplyDefaults(Attributes).ToDictionary(t => t.Key,
        t => t.Value)));
      // Attributes pass through ApplyDefaults into a new dictionary each render, so these
      // additions never modify the Attributes parameter.
      attr.AddAttribute("id", SelectId);
      attr.AddAttribute("class",
        SelectClasses.Normalized().CompleteWith(
        SelectClasses_0 ?? DefaultSelectClasses) + " " +
        SelectElement_EDClass);
      attr.AddAttribute("title", Title);
      attr.AddAttribute("accesskey", AccessKey);
      attr.AddAttribute("tabindex", TabIndex);
      attr.AddAttribute("style",
        SelectStyle.Normalized().
        CompleteWith(SelectStyle_0 ?? DefaultSelectStyle));
      attr.AddAttribute("onchange", OnChange);
      attr.AddAttribute("onkeydown", OnKeyDown);
      // Hands the select a callback that runs Reset with default validation.
      attr.AddAttribute("__internal_Reset",
         EventCallback.Factory.Create<KeyboardEventArgs>(
         this, __e => Reset()));

      if (AllowResetFromKeyboard.HasValue &&
        AllowResetFromKeyboard.Value == true)
      {
        attr.AddAttribute("__internal_UpReset",
          EventCallback.Factory.Create<KeyboardEventArgs>(
          this, __e => UpReset()));
      }

      attr.AddAttribute("onfocusin", OnFocus);
      attr.AddAttribute("onfocusout", OnBlur);
      // The current index and the selected option's class and style are written as attributes on
      // every render.
      attr.AddAttribute("__internal_selected_item", SelectedIndex);
      attr.AddAttribute("__internal_SelectedOptionClass",
        SelectedOptionClasses);
      attr.AddAttribute("__internal_SelectedOptionStyle",
        SelectedOptionStyle);

      __builder.OpenComponent<DivContainer>(0);
      __builder.AddAttribute(1, "ChildContent",
      (RenderFragment)((__builder2) =>
      {
        // This component, the error frame and the outer reset controls are cascaded with IsFixed
        // true, so descendants are not notified of later changes. ErrorFrame is null on the first
        // render, since its capture happens afterwards.
        __builder2.OpenComponent<CascadingValue<ADropDownList_IdName>>(2);
        __builder2.AddAttribute(3, "Value", this);
        __builder2.AddAttribute(4, "IsFixed", ((bool)(true)));
        __builder2.AddAttribute(5, "ChildContent",
        (RenderFragment)((__builder3) =>
        {
          __builder3.OpenComponent<CascadingValue<AErrorFrame>>(7);
          __builder3.AddAttribute(8, "Value", ErrorFrame);
          __builder3.AddAttribute(9, "IsFixed", ((bool)(true)));
          __builder3.AddAttribute(10, "ChildContent",
            (RenderFragment)((__builder4) =>
            {
              __builder4.OpenComponent<AResetControl>(12);
              __builder4.AddAttribute(13, "HRefId", (string)ResetHRefId);
              __builder4.AddAttribute(14, "HRefClasses",
                (string)ResetHRefClasses);
              __builder4.AddAttribute(15, "HRefStyle",
                (string)ResetHRefStyle);
              __builder4.AddAttribute(16, "ResetPresence",
                ResetPresence);
              __builder4.AddAttribute(17, "ResetControlType",
                ResetControlType);
              __builder4.AddComponentReferenceCapture(18, __value =>
              {
                this.ResetControl = (AResetControl)__value;
              });
              __builder4.CloseComponent();
              __builder4.AddMarkupContent(19, "\r\n  ");

              __builder4.OpenComponent<CascadingValue<AResetControl>>(20);
              __builder4.AddAttribute(21, "Value", OuterResetControl);
              __builder4.AddAttribute(22, "IsFixed", ((bool)(true)));
              __builder4.AddAttribute(23, "ChildContent",
                (RenderFragment)((__builder5) =>
                {
                  __builder5.OpenComponent<
                    CascadingValue<AUpResetControl>>(24);
                  __builder5.AddAttribute(25, "Value",
                    OuterUpResetControl);
                  __builder5.AddAttribute(26, "IsFixed",
                    ((bool)(true)));
                  __builder5.AddAttribute(27, "ChildContent",
                    (RenderFragment)((__builder6) =>
                    {
                      __builder6.OpenComponent<DivContainer>(29);
                      __builder6.AddAttribute(30, "Id", (string)ContainerId);
                      __builder6.AddAttribute(31, "Classes", (string)(ContainerClasses.Normalized().CompleteWith("")));
                      __builder6.AddAttribute(32, "Style", (string)(ContainerStyle.Normalized().CompleteWith(ContainerStyle_0 ?? DefaultContainerStyle)));
                      __builder6.AddAttribute(33, "ChildContent", (RenderFragment)((__builder7) =>
                      {
                        __builder7.OpenElement(34, "select");
                        __builder7.AddMultipleAttributes(35, attr);
                        __builder7.AddElementReferenceCapture(36, __value =>
                        {
                          this.SelectElement = __value;
                        }
                        );
                        if (items != null && items.Count > 0)
                        {
                          // Option values are list indexes, and the text is the item's Name, with
                          // no ItemCaptionFieldName lookup. The reused sequence numbers make the
                          // renderer match options by position.
                          for (int i = 0; i < items.Count; i++)
                          {
                            int idx = i;
                            __builder7.OpenElement(38, "option");
                            __builder7.AddAttribute(39, "class", (string)(OptionClasses ?? ""));
                            __builder7.AddAttribute(40, "value", (int)(idx));
                            __builder7.AddAttribute(41, "style", (string)(OptionStyle));
                            __builder7.AddMarkupContent(42, "\r\n                ");
                            __builder7.AddContent(43, items[idx].Name);
                            __builder7.AddMarkupContent(44, "\r\n              ");
                            __builder7.CloseElement();
                          }
                        }
                        __builder7.AddMarkupContent(45, "\r\n            ");
                        __builder7.CloseElement();
                        __builder7.AddMarkupContent(46, "\r\n          ");
                        __builder7.OpenComponent<AErrorFrame>(47);
                        __builder7.AddComponentReferenceCapture(48, __value =>
                        {
                          this.ErrorFrame = (AErrorFrame)__value;
                        }
                        );
                        __builder7.CloseComponent();
                        __builder7.AddMarkupContent(49, "\r\n        ");
                      }
                      ));
                      __builder6.CloseComponent();
                      __builder6.AddMarkupContent(50, "\r\n        ");
                      // The upper reset control comes after the container that holds the select
                      // and its error frame.
                      __builder6.OpenComponent<AUpResetControl>(51);
                      __builder6.AddAttribute(52, "HRefId", (string)ResetHRefId);
                      __builder6.AddAttribute(53, "HRefClasses", (string)ResetHRefClasses);
                      __builder6.AddAttribute(54, "HRefStyle", (string)ResetHRefStyle);
                      __builder6.AddAttribute(55, "ResetPresence", ResetPresence);
                      __builder6.AddAttribute(56, "ResetControlType", ResetControlType);
                      __builder6.AddComponentReferenceCapture(57, __value =>
                      {
                        this.UpResetControl = (AUpResetControl)__value;
                      }
                      );
                      __builder6.CloseComponent();
                      __builder6.AddMarkupContent(58, "\r\n      ");
                    }
                  ));
                  __builder5.CloseComponent();
                }
              ));
              __builder4.CloseComponent();
              __builder4.AddMarkupContent(59, "\r\n    ");
            }
          ));
          __builder3.CloseComponent();
          __builder3.AddMarkupContent(60, "\r\n  ");
        }
        ));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(61, "\r\n");
      }
      ));
      __builder.CloseComponent();
    }
  }
}
