/*
 * Layout that publishes its most recently initialized instance through a static property. Other
 * code can then reach its message box, its modal dialog frame and its update event without a
 * component reference.
 */
using TELRENEX;
using TELRENEX.Helpers;
using BookRegistry.Client.Pages;
using Microsoft.AspNetCore.Components;
using System;

namespace BookRegistry.Client.Shared
{
    public class MainLayout : ALayoutComponent, IDisposable
    {
        protected ElementReference PageContentDIV;

        protected MessageBox MessageBoxInstance;

        protected ModalDialogFrame ModalDialogInstance;


        public static MainLayout Instance { get; private set; }

        public static MessageBox MessageBox => Instance.MessageBoxInstance;

        public static ModalDialogFrame ModalDialog => Instance.ModalDialogInstance;

        public static bool Update() => Instance.RaiseUpdateEvent();

        /// <summary>
        /// After disposal Instance is null, so MessageBox, ModalDialog and Update throw a
        /// NullReferenceException.
        /// </summary>
        void IDisposable.Dispose() => Instance = null;

        protected override void OnInitialized()
        {
            Instance = this; // *MUST be the first thing to do!!
            base.OnInitialized();
        }

        protected override void On_Load()
        {
        }
    }
}
