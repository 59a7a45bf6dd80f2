/*
 * Renders a drop-down list whose items each have a Guid ID and a name, and keeps the choice as a
 * virtual index where -1 means nothing is chosen. The rendered select starts with a hidden
 * placeholder option, so a virtual index is the select index minus one. Changes made from code are
 * pushed into the DOM through JS interop, and user changes are read back from it. Selection
 * changes run the InputValidationCallback, whose message appears through the captured error frame,
 * and raise paired Action and EventCallback notifications. An own or outer reset or up-reset
 * control, or the Delete key, clears the choice or returns it to the first item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

using CommonHelpers.WASM;
using static TELRENEX.UComponentBase;
using static TELRENEX.UHtmlElement;
using static TELRENEX.UInput;

namespace BookRegistry.Client.Shared
{
/// <summary>
/// Wraps an HTML select in an error frame and offers selection by index or by Guid; members that go
/// through ErrorFrameNN throw until the first render has captured the frame, and that includes
/// SetItems through its ResetError call.
/// </summary>
public class ADropDownList_IdName : AComponent
{   public static string DefaultSelectClasses = null;
    public static string DefaultSelectStyle = null;
    public static string DefaultContainerStyle = "display: inline";
    /// <summary>
    /// None means no reset column is rendered at all.
    /// </summary>
    public static ElementPresence DefaultResetPresence = ElementPresence.None;
    public ADropDownList_IdName()
      : base()
      { this.AvoidThickRendering = true; // (it should be set before any rendering)
      }

// COMPONENT PROPERTIES for external users:
  public    ElementReference? SelectElement { get; protected set; }
  /// <summary>
  /// Captured when the AErrorFrame around the select renders; ErrorFrameNN throws while it is null.
  /// </summary>
  protected AErrorFrame ErrorFrame;
  /// <summary>
  /// Captured only when the matching ResetControlType is rendered; OnAfterRender points its Target
  /// back at this list.
  /// </summary>
  protected AResetControl ResetControl;
  protected AUpResetControl UpResetControl;

    /// <summary>
    /// Shared with ADropDownList, so both list kinds render the same reset link target and tooltip.
    /// </summary>
    public static string ResetHRefValue => ADropDownList.ResetHRefValue;
    public static string ResetHRefTitle => ADropDownList.ResetHRefTitle;

    // (* PARAMETERS *)
  [Parameter] public string ContainerId { get; set; }
  [Parameter] public string ContainerClasses { get; set; }
  /// <summary>
  /// The _0 parameters are base values joined ahead of the unsuffixed ones, with "; " for styles or
  /// a space for classes, so callers can add to the defaults without replacing them.
  /// </summary>
  [Parameter] public string ContainerStyle_0 { get; set; } = DefaultContainerStyle;
  [Parameter] public string ContainerStyle { get; set; }

  [Parameter] public string SelectId { get; set; }
  [Parameter] public string SelectClasses_0 { get; set; } = DefaultSelectClasses;
  [Parameter] public string SelectClasses { get; set; }
  [Parameter] public string SelectStyle_0 { get; set; } = DefaultSelectStyle;
  [Parameter] public string SelectStyle { get; set; }
  [Parameter] public string OptionClasses { get; set; }
  [Parameter] public string OptionStyle { get; set; }
  /// <summary>
  /// Applies only to the option rendered as selected; when null, the plain option class or style is
  /// used instead.
  /// </summary>
  [Parameter] public string SelectedOptionClasses { get; set; }
  [Parameter] public string SelectedOptionStyle { get; set; }

  [Parameter] public string ResetHRefId { get; set; }
  [Parameter] public string ResetHRefClasses { get; set; }
  [Parameter] public string ResetHRefStyle { get; set; }

  [Parameter] public string Title { get; set; }
  [Parameter] public string AccessKey { get; set; }
  [Parameter] public int? TabIndex { get; set; }
  [Parameter] public bool Enabled { get; set; } = true;
  /// <summary>
  /// Chooses between a Reset control, which clears the choice, and an UpReset control, which
  /// selects the first item.
  /// </summary>
  [Parameter] public ResetControlType ResetControlType { get; set; }
  /// <summary>
  /// Available shows the control, PlaceOnly renders it hidden but keeps its space, and None omits
  /// its column.
  /// </summary>
  [Parameter] public ElementPresence ResetPresence { get; set; } = DefaultResetPresence;

  /// <summary>
  /// Read only on the first parameter set; later changes of this parameter are ignored, so Items or
  /// SetItems must be used instead.
  /// </summary>
  [Parameter] public IReadOnlyList<IIdNameItemView> InitialItems { get; set; }
  /// <summary>
  /// false blocks the Delete-key reset; true or null let Delete reset when a reset control is
  /// available.
  /// </summary>
  [Parameter] public bool? AllowResetFromKeyboard { get; set; }
  /// <summary>
  /// Applied on the first parameter set: with a non-empty list index 0 is selected, otherwise
  /// nothing is.
  /// </summary>
  [Parameter] public bool  SelectFirstItemOnInit { get; set; } = true;

  /// <summary>
  /// Each notification has a synchronous Action and an EventCallback twin; both are raised, the
  /// Action first.
  /// </summary>
  [Parameter] public Action        ON_SelectIndex { get; set; }
  [Parameter] public Action        ON_Change { get; set; }
  [Parameter] public Action<KeyboardEventArgs> ON_KeyDown { get; set; }
  [Parameter] public Action        ON_Focus { get; set; }
  [Parameter] public Action        ON_Blur { get; set; }

  [Parameter] public EventCallback ON_SelectIndex_A { get; set; }
  [Parameter] public EventCallback ON_Change_A { get; set; }
  [Parameter] public EventCallback<KeyboardEventArgs> ON_KeyDown_A { get; set; }
  [Parameter] public EventCallback ON_Focus_A { get; set; }
  [Parameter] public EventCallback ON_Blur_A { get; set; }
  /// <summary>
  /// Receives the selected ID, or null when nothing is selected, and returns an error message,
  /// where null means valid.
  /// </summary>
  [Parameter] public InputValidationCallback_SelectedGuid InputValidationCallback { get; set; }
  [Parameter] public string InitialErrorMessage { get; set; }

  [Parameter(CaptureUnmatchedValues = true)]
  public Dictionary<string, object> Attributes { get; set; } // (user attributes are applied to the main container)

  /// <summary>
  /// Reset controls rendered outside this component; when enabled, they let the Delete key trigger
  /// their kind of reset even if no own reset control is shown.
  /// </summary>
  public AResetControl  OuterResetControl { get; set; }
  public AUpResetControl OuterUpResetControl { get; set; }

// SELECTED ITEM PROPERTIES for external users:
    private IReadOnlyList<IIdNameItemView> _Items_ = new IIdNameItemView[0];
    /// <summary>
    /// Virtual index: -1 for no selection, otherwise a position in _Items_.
    /// </summary>
    private int _SelectedIndex_ = -1;

    public IReadOnlyList<IIdNameItemView> Items
        { get { return _Items_; }
          // The setter replaces the list with no selection and raises no change event.
          set { SetItems(value, /*selectFirstItem*/false); }
        }
    public int  ItemCount    => Items.Count;
    public bool HasItems     => ItemCount > 0;

    [HOptionalThroughMinusOne]
    public int  SelectedIndex { get { return _SelectedIndex_; }
                                set { SetSelectedIndex(value, /*validateInputIfChanged*/true); }
                              }
    public bool IsSelected  => SelectedIndex >= 0;

    /// <summary>
    /// These index _Items_ directly, relying on SetItems and SetSelectedIndex to keep the stored
    /// index inside the list.
    /// </summary>
    public Guid? SelectedId { get { return IsSelected ? (Guid?)Items[SelectedIndex].ID : null; } }
    public IIdNameItemView SelectedItem { get { return IsSelected ? Items[SelectedIndex] : null; } }
    public string SelectedName { get { return IsSelected ? Items[SelectedIndex].Name : null; } }

    /// <summary>
    /// Throws ArgumentOutOfRangeException outside [-1..ItemCount-1]. The DOM select is updated
    /// first, then the stored index; validation and then ON_SelectIndex run only if the index
    /// changed. The result tells whether an item is now selected, not whether anything changed:
    /// calling with 2 twice returns true both times but notifies once.
    /// </summary>
    public bool SetSelectedIndex(int index, bool validateInputIfChanged = true)
       { int selectIdx = ToSelectItemIndex(index);
         JS.Invoke("ADropDownList_SetSelectedIndex", SelectElement, selectIdx);
         // Converting back yields the virtual index, which equals the argument once the range
         // check has passed.
         int newIndex = selectIdx - 1;
         bool indexChanged = newIndex != this._SelectedIndex_;
         this._SelectedIndex_ = newIndex;
         if (indexChanged && validateInputIfChanged)
            ValidateInput();
         if (indexChanged) OnSelectIndex_Invoke();
         return index >= 0;
       }
    /// <summary>
    /// Selecting -1 moves the DOM select onto the hidden placeholder option.
    /// </summary>
    public void Reset(bool validateInputIfChanged = true)
       { SetSelectedIndex(-1, validateInputIfChanged);
       }

    /// <summary>
    /// Returns false without touching the selection when the list is empty.
    /// </summary>
    public bool SelectFirstItem(bool validateInputIfChanged = true)
       { if (HasItems)
            return SetSelectedIndex(0, validateInputIfChanged);
         else
            return false;
       }

    /// <summary>
    /// Both go through ErrorFrameNN and so throw before the first render has captured the error
    /// frame.
    /// </summary>
    public string ErrorMessage { get { return ErrorFrameNN.Message; } set { ErrorFrameNN.Message = value; } }
    public bool HasError       => ErrorFrameNN.HasError;
    

// PUBLIC METHODS for external users:
 // ItemList management
    public IIdNameItemView GetItem(int itemIdx)
       { if (!itemIdx.IsBetween(0, ItemCount - 1))
            throw new ArgumentOutOfRangeException($"Extracted item index ({itemIdx}) is not in allowed range: "
                                                + $"[{0}..{ItemCount - 1}] (\"{nameof(ADropDownList_IdName)}\").");
         return Items[itemIdx];
       }
    public Guid   GetItemId  (int itemIdx) => GetItem(itemIdx).ID;
    public string GetItemName(int itemIdx) => GetItem(itemIdx).Name;

    /// <summary>
    /// A null list becomes empty, and the first item is requested only for a non-empty list;
    /// otherwise -1 is passed on.
    /// </summary>
    public bool SetItems(IReadOnlyList<IIdNameItemView> items, bool selectFirstItem = false)
       { if (items == null)
            items = new IIdNameItemView[0];
         int selectedIdx = selectFirstItem && items.Count > 0 ? 0 : -1;
         return SetItems(items, selectedIdx);
       }
    /// <summary>
    /// Out-of-range indexes are silently turned into -1 rather than thrown; for example, 5 with
    /// three items leaves nothing selected. The index is stored without JS interop, validation or
    /// events, then a re-render is requested and any shown error is cleared, which needs the error
    /// frame to exist.
    /// </summary>
    public bool SetItems(IReadOnlyList<IIdNameItemView> items, [HOptionalThroughMinusOne]int selectedIdx)
       { _Items_ = items ?? new IIdNameItemView[0];
         if (!selectedIdx.IsBetween(-1, ItemCount - 1))
            selectedIdx = -1;
         _SelectedIndex_ = selectedIdx; // (without any change event and any imputossible thick rendering)
         UpdateForRendering();
         ResetError();
         return selectedIdx >= 0;
       }
    /// <summary>
    /// ToArray takes a snapshot of the sequence, so later changes to the source enumerable don't
    /// reach the list; a null source gives an empty list.
    /// </summary>
    public bool CopyItemsFrom(IEnumerable<IIdNameItemView> sourceItems, bool selectFirstItem = false)
       { return SetItems(sourceItems?.ToArray(), selectFirstItem);
       }
    public bool CopyItemsFrom(IEnumerable<IIdNameItemView> sourceItems, [HOptionalThroughMinusOne]int selectedIdx)
       { return SetItems(sourceItems?.ToArray(), selectedIdx);
       }
    /// <summary>
    /// Goes through the Items setter, so nothing is selected afterwards and no change event is
    /// raised.
    /// </summary>
    public void Clear()
       { Items = new IIdNameItemView[0];
       }

 // Selection methods:
    public bool SetSelectedId(Guid? id, bool validateInputIfChanged = true)
       { bool changed = id != null && TrySelectId(id.Value, validateInputIfChanged);
         if (!changed)
            Reset(validateInputIfChanged);
         return changed;
       }
    /// <summary>
    /// An unknown ID leaves the selection unchanged here and returns false.
    /// </summary>
    public bool TrySelectId(Guid id, bool validateInputIfChanged = true)
       { int itemIdx = Items.FindIndex(item => item.ID == id);
         if (itemIdx < 0)
            return false;
         else
            return SetSelectedIndex(itemIdx, validateInputIfChanged);
       }

 // Error messaging:
    public void SetError(string message)   => ErrorFrameNN.SetError(message);
    public void ResetError()               => ErrorFrameNN.ResetError();

    /// <summary>
    /// Without a callback the message becomes null and the input counts as valid; otherwise the
    /// returned string is stored in the error frame, and any non-null value means invalid.
    /// </summary>
    public bool ValidateInput()
       { int itemIdx = SelectedIndex;
         ErrorMessage = InputValidationCallback?.Invoke( (itemIdx >= 0 ? Items[itemIdx].ID : (Guid?)null) );
         return ErrorMessage == null;
       }

 // Other API:
    public bool Focus()                 => Enabled ? SelectElement.Focus()         : false;
    public bool DeferredFocus()         => Enabled ? SelectElement.DeferredFocus() : false;
    public bool DeferredFocus(int milliseconds) => Enabled ? SelectElement.DeferredFocus(milliseconds) : false;

// PROTECTED-AND-PRIVATE PROPERTIES (for C# and Razor code):
    protected int SelectedIndexValue  => _SelectedIndex_;
    
    /// <summary>
    /// -1 counts as in range here because it stands for the empty selection.
    /// </summary>
    protected bool IsIndexInValidRange(int virtualItemIdx)
      => virtualItemIdx.IsBetween(-1, ItemCount - 1);

    /// <summary>
    /// Only the range check matters; the converted index is discarded.
    /// </summary>
    protected void VerifyAssignedIndex(int virtualIndexToSet)
       { ToSelectItemIndex(virtualIndexToSet);
       }

    /// <summary>
    /// Example: virtual -1 gives 0, the hidden placeholder option, and virtual 0 gives 1, the first
    /// real item; with three items, 3 throws.
    /// </summary>
    protected int ToSelectItemIndex(int virtualIndexToSet)
       { if (!IsIndexInValidRange(virtualIndexToSet))
            throw new ArgumentOutOfRangeException($"Assigned item index ({virtualIndexToSet}) is not in allowed range: "
                                                + $"[{-1}..{ItemCount - 1}] \"{nameof(ADropDownList_IdName)}\").");
         return virtualIndexToSet + 1; // (virtual idx  -->  select-item idx)
       }

// (HTML->Razor)
    protected string SelectElement_EDClass
              => Enabled ? "a_dropdown_list_EnabledSELECT" : "a_dropdown_list_DisabledSELECT";
    /// <summary>
    /// With PlaceOnly the control is rendered but hidden through visibility, so its cell keeps its
    /// width; for example, "color: red" becomes "visibility: hidden; color: red". Other presences
    /// pass the style unchanged.
    /// </summary>
    protected string ResetControlStyle => ResetPresence != ElementPresence.PlaceOnly ? ResetHRefStyle
                                          : "visibility: hidden" + (!string.IsNullOrWhiteSpace(ResetHRefStyle) ? "; "+ResetHRefStyle : "");
    
    /// <summary>
    /// Throws instead of returning null, so a missing frame surfaces at the first use.
    /// </summary>
    protected AErrorFrame ErrorFrameNN => ErrorFrame ?? throw new InvalidOperationException($"\"{nameof(this.ErrorFrameNN)}\"-property is not available (\"{nameof(ADropDownList_IdName)}\").");


// COMPONENT EVENTS for RAZOR MARKUP to wire:
    protected override void OnAfterRender(bool firstRender)
       { base.go_nt(() =>
            { base.OnAfterRender(firstRender);
              // References are captured during rendering, so Target is assigned after each render,
              // once the captured control exists, to route its clicks back to this list.
              if (ResetControl != null) ResetControl.Target = this;
              if (UpResetControl != null) UpResetControl.Target = this;
            }
           ,nameof(OnAfterRender));
       }

    
 // Component Parameter Simillar & Event Wiring methods:
    protected override void On_FirstParametersSet()
       { if (InitialItems != null)
            this._Items_ = InitialItems;
         // Set directly on the fields, without DOM interop, validation or notifications, since the
         // select doesn't exist yet; the render marks the chosen option as selected instead.
         this._SelectedIndex_ = SelectFirstItemOnInit && HasItems ? 0 : -1;
       }

    /// <summary>
    /// Called from the inline onblur script with the component's UniqueId; an id that resolves to
    /// no component is ignored.
    /// </summary>
    [JSInvokable] public static void wasm_ADropDownList_IdName_OnBlur(string uniqueId)
       { ADropDownList_IdName component = GetByUniqueId<ADropDownList_IdName>(uniqueId);
         component?.SelectElement_OnBlur();
       }
    /// <summary>
    /// Reads the DOM index, subtracts one for the placeholder and clamps at -1: a DOM value of 0 or
    /// -1 gives -1, and 3 gives item 2. ON_SelectIndex, validation and ON_Change then run in that
    /// order, even when the index equals the previous one.
    /// </summary>
    void SelectElement_OnChange() => go_nt(()=> { _SelectedIndex_ = Math.Max( JS.Invoke<int>("ADropDownList_GetSelectedIndex", SelectElement) - 1, -1);
                                                  OnSelectIndex_Invoke();
                                                  ValidateInput();
                                                  OnChange_Invoke();
                                                }
                                          ,nameof(SelectElement_OnChange)
                                          );

    void SelectElement_OnKeyDown(KeyboardEventArgs e) => go_nt(()=>
        { if (!Enabled) return; // (in Blazor the "enabled" attribute of <select> doesn't affect "onkeydown" event)
          // Delete decides between a reset, an up-reset or nothing; if both kinds are available,
          // UpReset wins because it is checked last. Example: with AllowResetFromKeyboard null,
          // ResetPresence Available and ResetControlType UpReset, Delete selects the first item.
          if (e.IsPureKey("Delete","Del"))
             { bool cancelDelete = AllowResetFromKeyboard == false;
               bool forceReset = AllowResetFromKeyboard ?? false;
               ResetControlType? resetControl = null;
               if ((ResetPresence == ElementPresence.Available && ResetControlType == ResetControlType.Reset)
                   || OuterResetControl?.Enabled == true) resetControl = ResetControlType.Reset;
               if ((ResetPresence == ElementPresence.Available && ResetControlType == ResetControlType.UpReset)
                   || OuterUpResetControl?.Enabled == true) resetControl = ResetControlType.UpReset;
               if ((resetControl != null && !cancelDelete) || forceReset)
                  { switch (resetControl)
                       { case ResetControlType.Reset:   ResetManually();   break;
                         case ResetControlType.UpReset: UpResetManually(); break;
                       }
                  }
             }
          
          // The key is forwarded to ON_KeyDown whether or not a reset happened, but not when the
          // list is disabled.
          OnKeyDown_Invoke(e);
        }
                                ,nameof(SelectElement_OnKeyDown)
                                );

     /// <summary>
     /// Focus arrives through a normal EventCallback, while blur comes through the deferred script
     /// and wasm_ADropDownList_IdName_OnBlur.
     /// </summary>
     void SelectElement_OnFocus() => go_nt(()=> { OnFocus_Invoke();
                                                }
                                          ,nameof(SelectElement_OnFocus)
                                          );
     void SelectElement_OnBlur()  => go_nt(()=> { OnBlur_Invoke();
                                                }
                                          ,nameof(SelectElement_OnBlur)
                                          );
     /// <summary>
     /// ON_Change fires only when something was selected before, since resetting an empty selection
     /// changes nothing; Reset itself already validates and raises ON_SelectIndex on a change.
     /// </summary>
     void ResetManually()                 { bool isSelected = IsSelected;
                                            Reset(true);
                                            if (isSelected)
                                               OnChange_Invoke();
                                          }
     /// <summary>
     /// Reached through Interop_Reset; focus returns to the select after the reset.
     /// </summary>
     bool ResetClicked()                  { if (!Enabled) return false;
                                            ResetManually();
                                            SelectElement.Focus();
                                            return true;
                                          }
     /// <summary>
     /// With an empty list SelectFirstItem does nothing, and with the first item already chosen the
     /// index stays the same, so ON_Change is raised in neither case.
     /// </summary>
     void UpResetManually()               { int selectedIdx = SelectedIndex;
                                            SelectFirstItem(true);
                                            if (SelectedIndex != selectedIdx)
                                               OnChange_Invoke();
                                          }
     bool UpResetClicked()                { if (!Enabled) return false;
                                            UpResetManually();
                                            SelectElement.Focus();
                                            return true;
                                          }

// IInteropControlling implementation
    public override bool IsEnabled              => Enabled && SelectElement.IsEnabled();
    public override ElementReference? MainElement => SelectElement;
    /// <summary>
    /// Gives the captured reset control that matches ResetControlType, or null while none is
    /// rendered.
    /// </summary>
    public override ElementReference? AdditionalElement
              { get { switch (ResetControlType)
                         { case ResetControlType.Reset: {
                                 return ResetControl?.MainElement; }
                           case ResetControlType.UpReset: {
                                 return UpResetControl?.MainElement; }
                         }
                      return null;
                    }
              }
    public override string Interop_ErrorMessage => ErrorMessage;
    public override AResetControl Interop_OuterResetControl { get{ return OuterResetControl; } set{ OuterResetControl = value; } }
    public override AUpResetControl Interop_OuterUpResetControl { get{ return OuterUpResetControl; } set{ OuterUpResetControl = value; } }
    public override bool Interop_Focus()                  => Focus();
    public override bool Interop_DeferredFocus()          => DeferredFocus();
    public override bool Interop_Reset()                  => ResetClicked();
    public override bool Interop_UpReset()                => UpResetClicked();


// ON-CHANGE EVENT INVOCATORS:
    void OnSelectIndex_Invoke()   { ON_SelectIndex?.Invoke(); ON_SelectIndex_A.InvokeAsync(null);   }
    void OnChange_Invoke()        { ON_Change?.Invoke();      ON_Change_A.InvokeAsync(null);        }
    void OnKeyDown_Invoke(KeyboardEventArgs e) { ON_KeyDown?.Invoke(e);    ON_KeyDown_A.InvokeAsync(e); }
    void OnFocus_Invoke()         { ON_Focus?.Invoke();       ON_Focus_A.InvokeAsync(null);         }
    void OnBlur_Invoke()          { ON_Blur?.Invoke();        ON_Blur_A.InvokeAsync(null);          }


// MARKUP:
    protected override void BuildRenderTree(RenderTreeBuilder builder)
       { try
            { builder.OpenElement(0, "div");
              // Unmatched user attributes go first, so the explicit id, class and style added
              // after them take precedence.
              builder.AddMultipleAttributes(1, Attributes);
              builder.AddAttribute(2, "id", ContainerId);
              builder.AddAttribute(3, "class", ContainerClasses);
              // With the default base style and ContainerStyle "width: 10em", this gives "display:
              // inline; width: 10em".
              builder.AddAttribute(4, "style", ContainerStyle_0 + "; " + ContainerStyle);
              builder.OpenElement(5, "table");
              builder.AddAttribute(6, "class", "a_dropdown_list_LayoutTABLE");
              builder.OpenElement(7, "tbody");
              builder.OpenElement(8, "tr");

              builder.OpenElement(9, "td");
              builder.AddAttribute(10, "class", "a_dropdown_list_SelectTD");
              builder.OpenComponent<AErrorFrame>(11);
              builder.AddAttribute(12, "InitialMessage", InitialErrorMessage);
              builder.AddAttribute(13, "ChildContent", (RenderFragment)(frameBuilder =>
                 { frameBuilder.OpenElement(14, "select");
                   frameBuilder.AddAttribute(15, "id", SelectId);
                   frameBuilder.AddAttribute(16, "class", SelectElement_EDClass + " " + SelectClasses_0 + " " + SelectClasses);
                   // A current error message replaces the title, so the error shows as the
                   // tooltip.
                   frameBuilder.AddAttribute(17, "title", ErrorMessage ?? Title);
                   frameBuilder.AddAttribute(18, "accesskey", AccessKey);
                   frameBuilder.AddAttribute(19, "style", SelectStyle_0 + "; " + SelectStyle);
                   frameBuilder.AddAttribute(20, "tabindex", TabIndex);
                   // A null value makes Blazor omit the attribute, so an enabled list has no
                   // disabled attribute at all.
                   frameBuilder.AddAttribute(21, "disabled", Enabled ? null : "true");
                   // Blur uses a plain script string: setTimeout defers the call into .NET to a
                   // later task and passes UniqueId, so the static handler can find this instance.
                   frameBuilder.AddAttribute(22, "onblur", "setTimeout(()=>{ WASM.Invoke_1('wasm_ADropDownList_IdName_OnBlur','" + UniqueId + "') })");
                   frameBuilder.AddAttribute(23, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SelectElement_OnChange));
                   frameBuilder.AddAttribute(24, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, SelectElement_OnKeyDown));
                   frameBuilder.AddAttribute(25, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, SelectElement_OnFocus));
                   frameBuilder.AddElementReferenceCapture(26, elementRef => SelectElement = elementRef);

                   // Hidden placeholder at select index 0; it makes the select index equal the
                   // virtual index plus one and is what the select shows when nothing is chosen.
                   frameBuilder.OpenElement(27, "option");
                   frameBuilder.AddAttribute(28, "style", "display: none");
                   frameBuilder.CloseElement();

                   for (int i = 0; i < ItemCount; i++)
                      { if (i == SelectedIndexValue)
                           { frameBuilder.OpenElement(29, "option");
                             frameBuilder.AddAttribute(30, "class", SelectedOptionClasses ?? OptionClasses);
                             frameBuilder.AddAttribute(31, "style", SelectedOptionStyle ?? OptionStyle);
                             frameBuilder.AddAttribute(32, "selected");
                             frameBuilder.AddContent(33, Items[i].Name);
                             frameBuilder.CloseElement();
                           }
                        else
                           { frameBuilder.OpenElement(34, "option");
                             frameBuilder.AddAttribute(35, "class", OptionClasses);
                             frameBuilder.AddAttribute(36, "style", OptionStyle);
                             frameBuilder.AddContent(37, Items[i].Name);
                             frameBuilder.CloseElement();
                           }
                      }
                   frameBuilder.CloseElement();
                 }));
              // Captured on each render of the frame; ErrorFrameNN depends on this reference.
              builder.AddComponentReferenceCapture(38, component => ErrorFrame = (AErrorFrame)component);
              builder.CloseComponent();
              builder.CloseElement();

              if (ResetPresence != ElementPresence.None)
                 { builder.OpenElement(39, "td");
                   builder.AddAttribute(40, "class", "a_dropdown_list_ResetHRefTD");
                   if (ResetControlType == ResetControlType.Reset)
                      { builder.OpenComponent<AResetControl>(41);
                        builder.AddAttribute(42, "HRefId", ResetHRefId);
                        builder.AddAttribute(43, "HRef", ResetHRefValue);
                        builder.AddAttribute(44, "HRefClasses", ResetHRefClasses);
                        builder.AddAttribute(45, "HRefStyle", ResetControlStyle);
                        builder.AddAttribute(46, "Title", ResetHRefTitle);
                        builder.AddAttribute(47, "Enabled", Enabled);
                        builder.AddComponentReferenceCapture(48, component => ResetControl = (AResetControl)component);
                        builder.CloseComponent();
                      }
                   if (ResetControlType == ResetControlType.UpReset)
                      { builder.OpenComponent<AUpResetControl>(49);
                        builder.AddAttribute(50, "HRefId", ResetHRefId);
                        builder.AddAttribute(51, "HRef", ResetHRefValue);
                        builder.AddAttribute(52, "HRefClasses", ResetHRefClasses);
                        builder.AddAttribute(53, "HRefStyle", ResetControlStyle);
                        builder.AddAttribute(54, "Title", ResetHRefTitle);
                        builder.AddAttribute(55, "Enabled", Enabled);
                        builder.AddComponentReferenceCapture(56, component => UpResetControl = (AUpResetControl)component);
                        builder.CloseComponent();
                      }
                   builder.CloseElement();
                   // An extra empty cell follows the reset cell in the same row.
                   builder.AddMarkupContent(57, "\r\n         <td></td>");
                 }

              builder.CloseElement();
              builder.CloseElement();
              builder.CloseElement();
              builder.CloseElement();
            }
         catch (Exception ex)
            { ProcessRenderingError(GetType(), ex, true);
            }
       }
}   
}
