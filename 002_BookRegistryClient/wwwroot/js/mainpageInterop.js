// The page frame of wwwroot/index.html as UBrivomex drives it: drop-down menu, page name and icon,
// problem indication, pop-up state. UBrivomex calls these as "mainpageInterop.<Name>" and, for
// SpecifyPageContent, through the reference it gets by "import" of "./js/mainpageInterop.js".
(function () {
   "use strict";

   function byId(id) { return document.getElementById(id); }
   let pageContent = null;

   function iconHtml(iconClassName, iconPath) {
      if (iconPath) return "<img class='mainpage_IconIMG' src='" + iconPath + "' alt='' />";
      if (iconClassName) return "<span class='" + iconClassName + "'></span>";
      return "";
   }

   const mainpageInterop = {
      SetDropDownMenuHtml: itemsHTML => { byId("MainPageDropDownMenuItems").innerHTML = itemsHTML || ""; },
      SetPageNameHTML: html => { byId("MainPagePageName").innerHTML = html || ""; },
      SetDropdownIcon: (iconClassName, iconPath) => { byId("MainPageDropDownIcon").innerHTML = iconHtml(iconClassName, iconPath); },
      SetDropdownIconClass: iconClassName => { byId("MainPageDropDownIcon").innerHTML = iconHtml(iconClassName, null); },
      SetDropdownIconPath: iconPath => { byId("MainPageDropDownIcon").innerHTML = iconHtml(null, iconPath); },
      SetDropdownIconHtml: html => { byId("MainPageDropDownIcon").innerHTML = html || ""; },
      SetPageNameDropdownIcon: (nameHTML, iconClassName, iconPath) => {
         mainpageInterop.SetPageNameHTML(nameHTML); mainpageInterop.SetDropdownIcon(iconClassName, iconPath);
      },
      SetPageNameIconClass: (nameHTML, iconClassName) => { mainpageInterop.SetPageNameHTML(nameHTML); mainpageInterop.SetDropdownIconClass(iconClassName); },
      SetPageNameIconPath: (nameHTML, iconPath) => { mainpageInterop.SetPageNameHTML(nameHTML); mainpageInterop.SetDropdownIconPath(iconPath); },
      ResetPageNameDropdownIcon: () => { mainpageInterop.SetPageNameHTML(""); mainpageInterop.SetDropdownIconHtml(""); },

      /// Width of the window's vertical scrollbar, which the page content lacks against the frame.
      GetPageContentWidthDiff: () => Math.max(0, window.innerWidth - document.documentElement.clientWidth),

      ClearSelection: () => { const s = window.getSelection(); if (s) s.removeAllRanges(); },
      MainPageTurnOffScrollbar: () => { document.body.style.overflowY = ""; },
      RestoreScrollingPosition: () => window.scrollTo(0, 0),
      ResetFloatingParts: () => mainpageInterop.Collapse("MainPageDropDownMenu"),

      SetPopupDialogStatus: open => document.body.classList.toggle("popup_dialog_open", !!open),

      SetInnerHtml: (id, html) => { const el = byId(id); if (el) el.innerHTML = html || ""; },
      Enable: (id, enable) => { const el = byId(id); if (el) el.disabled = !enable; },
      SetVisible: (id, visible) => { const el = byId(id); if (el) el.style.display = visible ? "" : "none"; },
      Collapse: id => { const el = byId(id); if (el) { el.classList.remove("show"); el.classList.add("collapse"); } },
      UseClass: (id, className, use) => { const el = byId(id); if (el) el.classList.toggle(className, use !== false); },

      /// The element that holds the routed page; the frame's selection clearing stays inside it.
      SpecifyPageContent: element => { pageContent = element; }
   };
   window.mainpageInterop = mainpageInterop;
   window.AFXJSInterop.register("./js/mainpageInterop.js", mainpageInterop);

   /// Handlers of the frame's own elements.
   window.Brivomex = {
      DropDownButton_OnClick: () => { byId("MainPageDropDownMenu").classList.toggle("show"); return false; },
      /// A menu item: closes the menu and lets the application navigate
      /// (App.wasm_Brivomex_PerformNavigation); the target page shows its own name and icon.
      DropdownItemA_OnClick: (href, pageName, iconClassName, iconPath) => {
         mainpageInterop.Collapse("MainPageDropDownMenu");
         DotNet.invokeMethodAsync("BookRegistry.Client", "wasm_Brivomex_PerformNavigation", href);
         return false;
      },
      BusyStateCancel_OnClick: () => {
         DotNet.invokeMethodAsync("BookRegistry.Client", "wasm_Brivomex_CancelPendingOperation");
         return false;
      }
   };
   document.addEventListener("click", e => {
      if (!e.target.closest("#MainPageDropDownDIV")) mainpageInterop.Collapse("MainPageDropDownMenu");
   });
})();
