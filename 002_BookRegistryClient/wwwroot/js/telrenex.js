// Script side of TELRENEX and of BookRegistry.Client: the functions that UJS, JS, UPage, UBusyState,
// UInputBlocking, UBrowserPopup, UBackwardDeferredAFX and the client components call by name, and
// the calls back into the [JSInvokable] methods of the two assemblies.
(function () {
   "use strict";

   const CLIENT = "BookRegistry.Client", FRAMEWORK = "TELRENEX";

   function byId(id) { return document.getElementById(id); }
   function later(milliseconds, action) { setTimeout(action, milliseconds || 0); }
   function callClient(method, ...args) { return DotNet.invokeMethodAsync(CLIENT, method, ...args); }
   function callFramework(method, ...args) { return DotNet.invokeMethodAsync(FRAMEWORK, method, ...args); }
   function isSelectable(el) { return el && (el.tagName === "INPUT" || el.tagName === "TEXTAREA") && typeof el.select === "function"; }

   //== console ==
   window.Console_PrintError = message => console.error(message);

   //== elements (UHtmlElement) ==
   window.Element_GetId = el => (el && el.id) ? el.id : null;
   window.Element_IsDisabled = el => !!(el && (el.disabled || el.hasAttribute("disabled")));
   window.Element_HasAttribute = (el, name) => !!el && el.hasAttribute(name);
   window.Element_GetAttribute = (el, name) => el ? el.getAttribute(name) : null;
   window.Element_SetAttribute = (el, name, value) => { if (!el) return false; el.setAttribute(name, value); return true; };
   window.Element_RemoveAttribute = (el, name) => { if (!el || !el.hasAttribute(name)) return false; el.removeAttribute(name); return true; };
   window.Element_GetStyleProperty = (el, name) => el ? el.style.getPropertyValue(name) : null;
   window.Element_SetStyleProperty = (el, name, value) => { if (!el) return false; el.style.setProperty(name, value); return true; };
   window.Element_RemoveStyleProperty = (el, name) => { if (!el || !el.style.getPropertyValue(name)) return false; el.style.removeProperty(name); return true; };
   window.Element_ContainsFocus = el => !!el && el.contains(document.activeElement);
   window.Element_IsFocused = el => !!el && document.activeElement === el;
   window.Element_Click = el => { if (!el || el.disabled) return false; el.click(); return true; };
   window.Element_DeferredClick = (el, ms) => { if (!el) return false; later(ms, () => { if (!el.disabled) el.click(); }); return true; };
   window.Element_Focus = el => { if (el) el.focus(); };
   window.Element_DeferredFocus = (el, ms) => { if (el) later(ms, () => el.focus()); };
   window.Element_Select = el => { if (!isSelectable(el)) return false; el.select(); return true; };
   window.Element_DeferredSelect = (el, ms) => { if (!isSelectable(el)) return false; later(ms, () => el.select()); return true; };
   window.Element_FocusSelect = el => { if (!el) return; el.focus(); if (isSelectable(el)) el.select(); };
   window.Element_DeferredFocusSelect = (el, ms) => { if (el) later(ms, () => window.Element_FocusSelect(el)); };
   /// Selects the whole text of a container; false for a read-only or disabled one.
   window.Element_SelectAll = el => {
      if (!el || el.hasAttribute("readonly") || el.hasAttribute("disabled")) return false;
      if (isSelectable(el)) { el.select(); return true; }
      const range = document.createRange(); range.selectNodeContents(el);
      const selection = window.getSelection(); selection.removeAllRanges(); selection.addRange(range);
      return true;
   };
   window.Element_DeferredSelectAll = (el, ms) => { if (el) later(ms, () => window.Element_SelectAll(el)); };
   window.Element_ScrollIntoView = el => { if (el) el.scrollIntoView({ block: "nearest" }); };
   window.Element_DeferredScrollIntoView = (el, ms) => { if (el) later(ms, () => el.scrollIntoView({ block: "nearest" })); };

   //== input blocking (UInputBlocking): a veil over the page takes pointer input, keys are dropped ==
   let inputBlocked = false;
   window.InputBlocking_Block = (block, useWaitingCursor) => {
      inputBlocked = block !== false;
      document.body.classList.toggle("input_blocked", inputBlocked);
      document.body.classList.toggle("waiting_cursor", inputBlocked && !!useWaitingCursor);
   };
   window.InputBlocking_Unblock = useWaitingCursor => {
      inputBlocked = false;
      document.body.classList.remove("input_blocked", "waiting_cursor");
   };
   ["keydown", "keypress", "keyup"].forEach(type => window.addEventListener(type, e => {
      if (inputBlocked && !e.target.closest?.("#BusyStateDIV, #FatalBreakdownDIV")) { e.preventDefault(); e.stopImmediatePropagation(); }
   }, true));

   //== busy state (UBusyState) ==
   window.BusyState_Activate = (text, allowCancellation) => { window.BusyState_SetOperationText(text, allowCancellation); byId("BusyStateDIV").style.display = ""; return ""; };
   window.BusyState_SetOperationText = (text, allowCancellation) => {
      byId("BusyStateTextSPAN").textContent = text || "";
      byId("BusyStateDIV").title = text || "";
      byId("BusyStateCancelBUTTON").style.display = allowCancellation ? "" : "none";
   };
   window.BusyState_NotifyOpAbandoned = deactivate => {
      byId("BusyStateTextSPAN").textContent = "Operation was abandoned.";
      byId("BusyStateCancelBUTTON").style.display = "none";
      if (deactivate) later(1500, window.BusyState_Deactivate);
   };
   window.BusyState_Deactivate = () => { byId("BusyStateDIV").style.display = "none"; };

   //== browser pop-ups (UBrowserPopup) ==
   window.BrowserPopup_ShowAlert = message => window.alert(message);
   window.BrowserPopup_ShowMessage = (title, message) => window.alert((title ? title + "\n" : "") + message);

   //== page (UPage): saved focus and scrolling, selection, background focus ==
   const page = { focusElement: null, selectOnRestore: false, scrolling: null };
   window.Page_SaveFocus = (el, withSelectRestoring) => {
      page.focusElement = el || (document.activeElement !== document.body ? document.activeElement : null);
      page.selectOnRestore = !!withSelectRestoring;
      return !!page.focusElement;
   };
   window.Page_ResetSavedFocus = () => { page.focusElement = null; };
   window.Page_RestoreFocus = () => {
      const el = page.focusElement; page.focusElement = null;
      if (!el || !document.hasFocus() || !el.isConnected) return;
      el.focus(); if (page.selectOnRestore && isSelectable(el)) el.select();
   };
   window.Page_FocusBackground = () => { if (document.activeElement && document.activeElement !== document.body) document.activeElement.blur(); };
   window.Page_DeferredFocusBackground = ms => later(ms, window.Page_FocusBackground);
   window.Page_GetScrolling = () => [window.scrollX, window.scrollY];
   window.Page_ScrollTo = (left, top) => window.scrollTo(left, top);
   window.Page_SaveScrolling = () => { page.scrolling = [window.scrollX, window.scrollY]; };
   window.Page_RestoreScrolling = () => { if (page.scrolling) later(0, () => window.scrollTo(page.scrolling[0], page.scrolling[1])); };
   window.Page_DeferredUnscroll = ms => later(ms, () => window.scrollTo(0, 0));
   window.Page_ClearSelection = () => { const s = window.getSelection(); if (s) s.removeAllRanges(); };
   window.Page_Reset = () => { page.focusElement = null; page.scrolling = null; };

   //== page preparation (APageComponent.Page_Prepare: "<PageType>_Prepare") ==
   window.HomePage_Prepare = () => { document.title = "BookRegistry"; };
   window.AuthorizationPage_Prepare = () => { document.title = "BookRegistry: authorization"; };
   window.FetchDataPage_Prepare = () => { document.title = "BookRegistry: weather forecast"; };

   //== dialog frames (ModalDialogFrame, ServiceDialogFrame) ==
   function openFrame(prefix) {
      document.body.classList.add(prefix + "_open");
      later(0, () => { const b = document.querySelector("#" + prefix + "_DialogDIV button, #" + prefix + "_DialogDIV [tabindex='0']"); if (b) b.focus(); });
   }
   window.ModalDialogFrame_Open = () => openFrame("modal_dialog");
   window.ModalDialogFrame_Close = () => document.body.classList.remove("modal_dialog_open");
   window.ServiceDialogFrame_Open = () => openFrame("service_dialog");
   window.ServiceDialogFrame_Close = () => document.body.classList.remove("service_dialog_open");
   window.TELRENEX_MessageBox_Focus = el => { if (el) el.focus(); };

   //== input elements of the client components ==
   window.ACheckBox_GetValue = el => el ? el.checked : null;
   window.ACheckBox_SetValue = (el, value) => { if (el) el.checked = !!value; };
   window.ADropDownList_GetSelectedIndex = el => el ? el.selectedIndex : -1;
   window.ADropDownList_SetSelectedIndex = (el, index) => { if (el) el.selectedIndex = index; };
   window.AEditBox_GetText = el => el ? el.value : null;
   window.AEditBox_SetText = (el, text) => { if (el) el.value = text; };

   //== application (App) ==
   window.App_SpecifyIsDebugConfiguration = () => { window.TELRENEX_IsDebugConfiguration = true; };
   /// Window focus and keys go to the App's event methods (sync and async forms).
   window.App_RegisterEvents = () => {
      document.addEventListener("focusin", () => { callClient("wasm_App_FocusChanged"); callClient("wasm_App_FocusChanged_A"); });
      window.addEventListener("blur", () => { callClient("wasm_App_FocusBlur"); callClient("wasm_App_FocusBlur_A"); });
      const keyArgs = e => [e.altKey, e.code, e.ctrlKey, e.key, e.location, e.metaKey, e.repeat, e.shiftKey, e.type];
      window.addEventListener("keydown", e => { callClient("wasm_App_OnKeyDown", ...keyArgs(e)); callClient("wasm_App_OnKeyDown_A", ...keyArgs(e)); });
      window.addEventListener("keyup", e => { callClient("wasm_App_OnKeyUp", ...keyArgs(e)); callClient("wasm_App_OnKeyUp_A", ...keyArgs(e)); });
   };

   //== deferred calls back into .NET ==
   // UBackwardDeferredAFX: the method is named "Namespace.Type.Method" and dispatched by TELRENEX.
   function backwardAFX(ms, name, ...args) { later(ms, () => callFramework("wasm_BackwardDeferredAFX_Invoke", name, args)); }
   window.BackwardDeferredAFX_Invoke = (ms, name) => backwardAFX(ms, name);
   window.BackwardDeferredAFX_Invoke_1 = (ms, name, a1) => backwardAFX(ms, name, a1);
   window.BackwardDeferredAFX_Invoke_2 = (ms, name, a1, a2) => backwardAFX(ms, name, a1, a2);
   window.BackwardDeferredAFX_Invoke_3 = (ms, name, a1, a2, a3) => backwardAFX(ms, name, a1, a2, a3);
   window.BackwardDeferredAFX_Invoke_4 = (ms, name, a1, a2, a3, a4) => backwardAFX(ms, name, a1, a2, a3, a4);
   window.BackwardDeferredAFX_Invoke_5 = (ms, name, a1, a2, a3, a4, a5) => backwardAFX(ms, name, a1, a2, a3, a4, a5);
   // BackwardDeferred (client): the method is a [JSInvokable] of BookRegistry.Client.
   window.BackwardDeferred_Invoke = (ms, name) => later(ms, () => callClient(name));
   window.BackwardDeferred_Invoke_1 = (ms, name, a1) => later(ms, () => callClient(name, a1));
   window.BackwardDeferred_Invoke_2 = (ms, name, a1, a2) => later(ms, () => callClient(name, a1, a2));
   window.BackwardDeferred_Invoke_3 = (ms, name, a1, a2, a3) => later(ms, () => callClient(name, a1, a2, a3));
   window.BackwardDeferred_Invoke_4 = (ms, name, a1, a2, a3, a4) => later(ms, () => callClient(name, a1, a2, a3, a4));
   window.BackwardDeferred_Invoke_5 = (ms, name, a1, a2, a3, a4, a5) => later(ms, () => callClient(name, a1, a2, a3, a4, a5));

   /// Inline element handlers of the client components (onchange/onblur) call their static handler.
   window.WASM = { Invoke_1: (method, arg) => callClient(method, arg) };

   //== fatal breakdown (UFatalBreakdown) ==
   window.FatalBreakdown_Indicate = message => {
      byId("FatalBreakdownTextP").textContent = message || "";
      byId("FatalBreakdownDIV").style.display = "";
      window.InputBlocking_Unblock();
   };
   // A script error of the page is recorded as an error of the application (UBreakdown).
   window.addEventListener("error", e => {
      if (window.DotNet && e.message) callFramework("wasm_Breakdown_NavigateToErrorPageFromScripError", e.message).catch(() => { });
   });

   //== object references (UJSRuntimeExtensions.InvokeJSWOWR) ==
   /// "import" of a script object that the page has loaded gives that object itself (registered
   /// under its path), so the .NET side gets a usable reference at once; any other identifier is
   /// a function of the window whose result is handed back.
   window.AFXJSInterop = {
      modules: {},
      register: (path, obj) => { window.AFXJSInterop.modules[path] = obj; },
      InvokeJSWOWR: (identifier, ...args) => {
         if (identifier === "import") {
            const obj = window.AFXJSInterop.modules[args[0]];
            if (!obj) throw new Error("Script module \"" + args[0] + "\" is not loaded by the page.");
            return obj;
         }
         let target = window, fn = window;
         for (const part of identifier.split(".")) { target = fn; fn = fn[part]; }
         return fn.apply(target, args);
      }
   };
})();
