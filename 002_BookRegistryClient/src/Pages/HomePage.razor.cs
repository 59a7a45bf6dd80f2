/*
 * Drives a book search page. After loading, it fetches the author, category, genre, publisher and
 * series lists from the home service and fills the drop-down lists. It then sends the chosen ids,
 * the name and ISBN fragments and the sort key as a SelectBooks_Input request, and the answer
 * replaces BookList. The page switches between the main list and the BookInfo and BookCard
 * subpages through SwitchToSubpage, which saves the scroll position on leaving the main content
 * and restores it on return. Opening BookInfo keeps the listed item in CurrentListBook and edits a
 * duplicate in CurrentBook, so a correction can later be written back into the list.
 */
using TELRENEX;
using BookRegistry.Client.Components;
using BookRegistry.Client.DB;
using BookRegistry.Client.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using static CommonHelpers.WASM.HAssertionFailure;
using static CommonHelpers.WASM.HAssertion;
using static CommonHelpers.WASM.HOps;

namespace BookRegistry.Client.Pages {

public partial class HomePage: APageComponent {

   #region Enums

   public enum SubpageType { MainContent, BookInfo, BookCard }

   #endregion

   #region Injections: assigned manually (*.razor)

      #region *.razor

      /// <summary>
      /// SelectBooks_A reads each list's SelectedId as one filter of the search request, and
      /// EnableButtons reads its IsSelected.
      /// </summary>
      protected ADropDownList_IdName AuthorDDL;
      protected ADropDownList_IdName CategoryDDL;
      protected ADropDownList_IdName GenreDDL;
      protected ADropDownList_IdName PublisherDDL;
      protected ADropDownList_IdName SeriesDDL;
      protected ADropDownList BookOrderDDL;

      protected AEditBox BookNamePartEdit;
      protected AEditBox ISBNPartEdit;

      protected AResetControl BookNamePartReset;
      protected AResetControl ISBNPartReset;

      protected AButton ResetButton;
      protected AButton SelectBooksButton;

      protected AUpResetControl BookOrderUpReset;
      protected BookInfo BookInfo;
      protected BookCard BookCard;

      #endregion

   #endregion

   #region Private data

   static HomeService SRV => Services.HomeService;

   #endregion

   #region Private properties

   /// <summary>
   /// Cached so that EnableButtons requests a redraw only when the value actually flips.
   /// </summary>
   bool ResetSelectEnabled;
   /// <summary>
   /// Null means no result is shown; ResetBookList returns it to null.
   /// </summary>
   List<SelectBooks_Item> BookList = null;
   GetBookSelectionCollections_Response BookSelectionCollections = null;

   /// <summary>
   /// Becomes true only after On_AfterLoad_A gets the lists without error; on error the field stays
   /// null.
   /// </summary>
   bool HasRequisiteLists => BookSelectionCollections != null;

   SubpageType CurrentSubpage = SubpageType.MainContent;

   bool DisplayBookInfo => CurrentSubpage == SubpageType.BookInfo;
   bool DisplayBookCard => CurrentSubpage == SubpageType.BookCard;

   SelectBooks_Item CurrentBook = null;

   ElementReference? InitialFocus => BookNamePartEdit.MainElement;

   #endregion

   #region Private functions

   /// <summary>
   /// Throws instead of yielding null, for code paths that cannot continue without an open book.
   /// </summary>
   SelectBooks_Item CurrentBookNN =>
      CurrentBook ?? throw new InvalidOperationException(
         $"{nameof(CurrentBook)}-property is null ({nameof(HomePage)}).");

   #endregion

   #region Public api

   public bool IsOnMainContent => CurrentSubpage == SubpageType.MainContent;

   public bool IsOnBookCardSubpage => CurrentSubpage == SubpageType.BookCard;
   public bool IsOnBookInfoSubpage => CurrentSubpage == SubpageType.BookInfo;

   /// <summary>
   /// Static, so it is false whenever the current page is not a HomePage.
   /// </summary>
   public static bool IsOnSelectionSubPage =>
      (App.CurrentPage as HomePage)?.IsOnMainContent == true;

   internal bool IsForCorrection => Session.IsOpen;

   internal bool IsForReadOnly => !IsForCorrection;

   internal void SwitchToMainContent() =>
      SwitchToSubpage(SubpageType.MainContent, null);

   SelectBooks_Item CurrentListBookNN =>
      CurrentListBook ?? throw new InvalidOperationException(
         $"{nameof(CurrentListBook)}-property is null ({nameof(HomePage)}).");

   List<SelectBooks_Item> BookListNN =>
      BookList ?? throw new InvalidOperationException(
         $"{nameof(BookList)}-property is null ({nameof(HomePage)}).");

   /// <summary>
   /// None only switches back. ApplyEditChange puts the edited copy, flagged corrected, into the
   /// slot of the listed item. For example, if the listed book sits at index 3, index 3 now holds
   /// the copy. ApplyRemoval keeps the item in the list and only sets deleted. Both throw if the
   /// listed item is missing from the list.
   /// </summary>
   internal void SwitchToMainContent(BookListCorrection correction) {
      switch (correction) {
         case BookListCorrection.None: {
            SwitchToMainContent();
            break;
         }
         default: {
            var        bookList = BookListNN;
            var         editedBook = CurrentBookNN;
            var         listedBook = CurrentListBookNN;
            // The lookup uses the listed object, not the duplicate being edited, which is why
            // CurrentListBook is kept apart from CurrentBook.
            var listedBookIndex = bookList.FindIndex(item => item == listedBook);
            if (listedBookIndex < 0) {
               throw FAIL("The book is not found in the list.");
            }/*if not found*/

            switch (correction) {
               case BookListCorrection.ApplyEditChange: {
                  editedBook.corrected = true;
                  bookList[listedBookIndex] = editedBook; /*Replace*/
                  break;
               }
               case BookListCorrection.ApplyRemoval: {
                  bookList[listedBookIndex].deleted = true;
                  break;
               }
               default: {
                  throw DEAD_BRANCH(); /*INCONCEIVABLE*/
               }
            }/*switch*/
            // Called only after the list is updated, because switching to the main content clears
            // CurrentListBook.
            SwitchToMainContent();
            break;
         }
      }/*switch*/
   }/*SwitchToMainContent*/

   /// <summary>
   /// Adding starts the card from a new empty item rather than from any listed book.
   /// </summary>
   internal void SwitchToBookCardSubpage_Adding() =>
      SwitchToSubpage(SubpageType.BookCard, new SelectBooks_Item());

   /// <summary>
   /// Passes the duplicate shown in BookInfo, so card edits touch the copy until a correction is
   /// applied.
   /// </summary>
   internal void SwitchToBookCardSubpage_Edit() =>
      SwitchToSubpage(SubpageType.BookCard, CurrentBook);

   SelectBooks_Item CurrentListBook;

   /// <summary>
   /// The assignment runs first: the listed item is stored, and then its duplicate becomes
   /// CurrentBook.
   /// </summary>
   internal void SwitchToBookInfoSubpage(SelectBooks_Item currentListBook) =>
      SwitchToSubpage(SubpageType.BookInfo,
         (CurrentListBook = currentListBook).SelectBooks_DuplicateItem());

   /// <summary>
   /// Holds the previous subpage for SwitchToSubpage, apart from CurrentSubpage.
   /// </summary>
   SubpageType _LastSubpageType_ = SubpageType.MainContent;

   void SwitchToSubpage(SubpageType subpageType, SelectBooks_Item currentBook) {
      // Exchange stores the new type and returns the old one. For example, MainContent to BookInfo
      // saves the scroll position, but a later BookInfo to BookCard switch does not, so the saved
      // position stays that of the main list.
      var lastSubpageType = Exchange(ref _LastSubpageType_, subpageType);
      if (subpageType != SubpageType.MainContent
          && lastSubpageType == SubpageType.MainContent) {
         UPage.SaveScrolling();
      }/*if save scrolling*/

      CurrentSubpage = subpageType;
      CurrentBook    = currentBook;

      // The redraw is requested before CurrentListBook is cleared and scrolling is restored.
      StateHasChanged();
      MainLayout.Update();

      if (subpageType == SubpageType.MainContent) {
         CurrentListBook = null;
         UPage.RestoreScrolling();
      }/*if restore scrolling*/
      UPage.ClearSelection();
   }/*SwitchToSubpage*/

   void ResetBookList() {
      BookList = null; StateHasChanged();
   }/*ResetBookList*/

   #endregion

   #region Event handlers

   /// <summary>
   /// Links each reset control to the control it resets, and clears UnlockOnLoad; the page is
   /// unlocked by CompletePageLoadingUnlock at the start of On_AfterLoad_A instead.
   /// </summary>
   protected override void On_Load() => go(delegate {
      HomeMI.ApplyToUI();
      Page_Prepare();

      BookNamePartReset.Target = BookNamePartEdit;
      ISBNPartReset    .Target = ISBNPartEdit    ;
      BookOrderUpReset .Target = BookOrderDDL    ;

      UnlockOnLoad = false;
   }, nameof(On_Load));

   protected override Task On_AfterLoad_A() =>
      Do_A(ExclusiveMode.ExclusiveMaster, async delegate {
         using (new ForeOperation(true)) {
            CompletePageLoadingUnlock();

            var sir = await SRV.ESC_GetBookSelectionCollections_A();
            // An abandoned request returns without touching any control.
            if (WasAbandoned_Notify_Deactivate(sir)) return;

            // On error the lists and edit boxes are emptied and BookSelectionCollections stays
            // null.
            if (sir.HasError) {
               await ESC_ShowRequestError_A(sir);
               AuthorDDL.Clear(); CategoryDDL.Clear(); GenreDDL.Clear();
               PublisherDDL.Clear(); SeriesDDL.Clear();
               BookNamePartEdit.Clear(); ISBNPartEdit.Clear();
               return;
            }/*if error*/
         /*AFTER_AWAIT*/
            var rsp = sir.ResponseNN;
            AuthorDDL.SetItems(rsp.Authors);
            CategoryDDL.SetItems(rsp.Categories);
            GenreDDL.SetItems(rsp.Genres);
            PublisherDDL.SetItems(rsp.Publishers);
            SeriesDDL.SetItems(rsp.Series);
            BookSelectionCollections = rsp;
            EnableButtons();
            StateHasChanged();
            UHtmlElement.DeferredFocus(InitialFocus);
         }/*using foreg*/
      }/*async func*/, nameof(On_AfterLoad_A));

   void RequisiteList_OnSelectIndex() => go(delegate {
      EnableButtons();
   }, nameof(RequisiteList_OnSelectIndex));

   void RequisiteEdit_OnSetText() => go(delegate {
      EnableButtons();
   }, nameof(RequisiteEdit_OnSetText));

   /// <summary>
   /// Any single criterion is enough. For example, with no list selected but "978" typed in the
   /// ISBN box, enabled is true.
   /// </summary>
   void EnableButtons() {
      var enabled = false
         || AuthorDDL    .IsSelected
         || CategoryDDL  .IsSelected
         || GenreDDL     .IsSelected
         || PublisherDDL .IsSelected
         || SeriesDDL    .IsSelected
         || BookNamePartEdit.HasText
         || ISBNPartEdit    .HasText
      ;
      if (enabled != ResetSelectEnabled) { ResetSelectEnabled = enabled; StateHasChanged(); }
   }/*EnableButtons*/

   void AddNewBookBUTTON_OnClick() => GO(delegate {
      SwitchToBookCardSubpage_Adding();
   }, nameof(AddNewBookBUTTON_OnClick));

   void ResetRequisitesButton_OnClick() => GO(delegate {
      AuthorDDL    .Reset();
      CategoryDDL  .Reset();
      GenreDDL     .Reset();
      PublisherDDL .Reset();
      SeriesDDL    .Reset();
      BookNamePartEdit.Clear();
      ISBNPartEdit    .Clear();
      UHtmlElement.Focus(InitialFocus);
   }, nameof(ResetRequisitesButton_OnClick));

   Task RequisiteEdit_OnKeyDown_A(AEditBox editBox, KeyboardEventArgs e) => GO(async delegate {
      // Only a plain Enter key reacts. With the search enabled, it runs the search and then
      // selects the box text; otherwise it clears the shown list.
      if (!UInput.IsPureEnterKey(e)) return;
   /*React*/
      if (SelectBooksButton.Enabled) {
         await SelectBooks_A();
         editBox.Select();
      }
      else ResetBookList();
   }, nameof(RequisiteEdit_OnKeyDown_A));

   void SelectBooksButton_OnClick_A() => GO(async delegate {
      await SelectBooks_A();
   }, nameof(SelectBooksButton_OnClick_A));

   void BookOrderDDL_OnSelectIndex_A() => GO(async delegate {
      // A new order reruns the search only if an order is chosen and some criterion is set;
      // otherwise the list is cleared.
      if (BookOrderDDL.IsSelected && SelectBooksButton.Enabled) await SelectBooks_A(); else ResetBookList();
   }, nameof(BookOrderDDL_OnSelectIndex_A));

   Task SelectBooks_A() => go(async delegate {
      using (new ForeOperation(true)) {
         // SortingKey is null when the selected item is not a BookSortingInfo.
         var input = new SelectBooks_Input {
            NamePart     = BookNamePartEdit.Text,
            ISBNPart     = ISBNPartEdit.Text,
            AuthorId     = AuthorDDL.SelectedId,
            CategoryId   = CategoryDDL.SelectedId,
            GenreId      = GenreDDL.SelectedId,
            PublisherId  = PublisherDDL.SelectedId,
            SeriesId     = SeriesDDL.SelectedId,
            SortingKey   = (BookOrderDDL.SelectedItem as BookSortingInfo)?.Key.ToString()
         };
         var sir = await SRV.ESC_SelectBooks_A(input);
         if (WasAbandoned_Notify_Deactivate(sir)) return;

         // On error it returns early, leaving the previous BookList in place.
         if (await ESC_HasRequestError_ShowError_A(sir)) return;
      /*AFTER_AWAIT*/
         BookList = sir.ResponseNN.Items;
         UPage.ClearSelectionDeferredUnscroll();
      }/*using foreg*/
   }, nameof(SelectBooks_A));

   #endregion

}/*HomePage*/
}/*BookRegistry.Client.Pages*/
