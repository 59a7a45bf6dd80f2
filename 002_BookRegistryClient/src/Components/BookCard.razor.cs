/*
 * Renders and runs a form that either adds a new book record or corrects an existing one, and
 * draws nothing unless the parent page reports that the book-card subpage is active. The parent
 * page, the book being edited and the lookup collections come in as cascading parameters. On_Load
 * fills the five drop-down lists and, for an existing book, the field values. Focus, input and
 * change events from the fields go to the VMDisplay and VMClear handlers, which update the error
 * list and recompute whether submission is enabled. When focus leaves every input field, a
 * non-forced validation pass gathers the stored error messages. Saving, by button or F2, runs a
 * forced validation first, then sends an add or update request through HomeService and returns the
 * parent page to its main content.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TELRENEX;
using BookRegistry.Client.Pages;
using BookRegistry.Client.Shared;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using BookRegistry.Client.DB;
using BookInfo = BookRegistry.Client.DB.SelectBooks_Item;


namespace BookRegistry.Client.Components
{
 public class BookCard : AComponent
   {
    /// <summary>
    /// Shortcut to the service that carries out the add and update requests in
    /// ApplyButton_OnClick_A.
    /// </summary>
    private static HomeService SRV => Services.HomeService;

    /// <summary>
    /// When this is false, BuildRenderTree emits nothing, so none of the component reference
    /// captures run during that render.
    /// </summary>
    private bool DisplayContent => ParentPage.IsOnBookCardSubpage;

    /// <summary>
    /// These setters receive the cascaded values and may hold null; the members below read them
    /// through the throwing accessors that follow.
    /// </summary>
    [CascadingParameter] private HomePage?                     ParentPageN             { get; set; }
    [CascadingParameter] private SelectBooks_Item?                   CurrentBookN            { get; set; }
    [CascadingParameter] private GetBookSelectionCollections_Response?  BookSelectionCollectionsN
                                                                                       { get; set; }

    /// <summary>
    /// Each accessor throws an InvalidOperationException naming the missing property and this
    /// component, so an absent cascade fails at its first use instead of as a later null
    /// dereference.
    /// </summary>
    private HomePage ParentPage             => ParentPageN             ?? throw CascadingPropertyIsNull(nameof(ParentPage));
    private SelectBooks_Item CurrentBook          => CurrentBookN            ?? throw CascadingPropertyIsNull(nameof(CurrentBook));
    private GetBookSelectionCollections_Response BookSelectionCollections
                                            => BookSelectionCollectionsN ?? throw CascadingPropertyIsNull(nameof(BookSelectionCollections));


    /// <summary>
    /// In the message template, {0} receives the property name and {1} the component name.
    /// </summary>
    private static InvalidOperationException CascadingPropertyIsNull(string propertyName)
        => HInvOpExceptionCreator.Create( @"""{0}"" cascading property is null (""{1}""-component).", propertyName, nameof(BookCard) );



    /// <summary>
    /// A non-null NID marks a book that already exists, which puts the card in edit mode; a null
    /// NID puts it in adding mode. The two modes are exact negations of each other.
    /// </summary>
    private bool IsInEditMode      => CurrentBook.NID != null;
    private bool IsInAddingMode    => ! IsInEditMode;

    /// <summary>
    /// Taken from the parent page; the render passes it as the Apply button's Enabled attribute.
    /// </summary>
    private bool IsForCorrection   => ParentPage.IsForCorrection;
    private bool IsForReadOnly     => ! IsForCorrection;


    /// <summary>
    /// Because adding mode is defined as the negation of edit mode, one of the first two branches
    /// always returns, and the DEAD_BRANCH throw can only be reached if those definitions change.
    /// </summary>
    private string ApplyButtonText
    {
        get
        {
                if ( IsInAddingMode ) return "ADD BOOK-RECORD";
           else if ( IsInEditMode   ) return "SAVE BOOK-DATA";
           else throw HAssertionFailure.DEAD_BRANCH();
        }
    }

    /// <summary>
    /// Uses the same mode test as ApplyButtonText, so the button's tooltip and caption always
    /// describe the same action.
    /// </summary>
    private string ApplyButtonTitle
    {
        get
        {
                if ( IsInAddingMode ) return "Add new book to registry database";
           else if ( IsInEditMode   ) return "Save book data to registry database";
           else throw HAssertionFailure.DEAD_BRANCH();
        }
    }


    /// <summary>
    /// The description is a plain textarea element, so only an element reference is captured; it is
    /// passed to the UHtmlElement focus helpers.
    /// </summary>
    protected ElementReference? DescriptionTEXTAREA;
    /// <summary>
    /// The component fields start as null! and are assigned by the reference captures in
    /// BuildRenderTree, so any method that touches them relies on a render having produced the form
    /// first.
    /// </summary>
    protected AEditBox          BookNameEdit = null!;
    protected AEditBox          ISBNEdit     = null!;
    protected AEditBox          ReleaseYearEdit = null!;
    protected ADropDownList_IdName AuthorDDL    = null!;
    protected ADropDownList_IdName CategoryDDL  = null!;
    protected ADropDownList_IdName GenreDDL     = null!;
    protected ADropDownList_IdName PublisherDDL = null!;
    protected ADropDownList_IdName SeriesDDL    = null!;

    protected AButton      ApplyButton       = null!;
    protected AButton      ShowErrorsButton  = null!;

    protected AErrorList ErrorList      = null!;


    /// <summary>
    /// Holds the textarea text separately because the textarea is not a component with its own
    /// Text. It is set from the book in edit mode by On_Load and from every input event by
    /// Description_OnInput, and the render writes it back as the textarea content.
    /// </summary>
    private string Description = null!;

    /// <summary>
    /// The most recent result of EnableSubmission, kept so that a re-render is requested only when
    /// the value flips.
    /// </summary>
    private bool SubmissionEnabled;
    /// <summary>
    /// Set once by SetInputChanged and never cleared in this component; it gates both
    /// SubmissionEnabled and InputChangeMessage.
    /// </summary>
    private bool WasInputChanged;

    /// <summary>
    /// Negative years count as B.C., as the range message in ReleaseYear_Validate states, so -3000
    /// is the earliest year accepted.
    /// </summary>
    private const int ReleaseYear_Min = -3000;

    /// <summary>
    /// Null after the first change, which renders an empty hint span. Before any change, the text
    /// depends on the mode, for example "Nothing was corrected yet." while editing.
    /// </summary>
    private string? InputChangeMessage => WasInputChanged ? null : IsInEditMode ?
                                          "Nothing was corrected yet." :
                                          "Nothing was entered yet.";



    /// <summary>
    /// Removes the two App event handlers that OnInitialized added, so App-level focus and key
    /// events stop reaching a disposed card.
    /// </summary>
    protected override void OnDispose()
    {
        base.OnDispose();

        App.FocusChanged -= App_FocusChanged;
        App.OnKeyDown    -= Window_OnKeyDown;
    }



    /// <summary>
    /// Subscribes to App-wide focus and key-down events; App_FocusChanged drives blur validation
    /// and Window_OnKeyDown drives the F2 and F9 hotkeys.
    /// </summary>
    protected override void OnInitialized() => go( () =>
    {
        base.OnInitialized();

        App.FocusChanged += App_FocusChanged;
        App.OnKeyDown    += Window_OnKeyDown;
    } );



    /// <summary>
    /// The lists are filled before the edit-mode block below selects ids in them.
    /// </summary>
    protected override void On_Load() => go( () =>
    {
        var all = BookSelectionCollections;

        AuthorDDL   .SetItems( all.Authors   , false );
        CategoryDDL .SetItems( all.Categories, false );
        GenreDDL    .SetItems( all.Genres    , false );
        PublisherDDL.SetItems( all.Publishers, false );
        SeriesDDL   .SetItems( all.Series    , false );


        // In adding mode the fields keep their initial empty state and no ids are selected.
        if ( IsInEditMode )
        {
            var bi = CurrentBook;

            BookNameEdit .SetText ( bi.Name );
            ISBNEdit     .SetText ( bi.ISBN );
            // ReleaseYear can be null, since FillSavingInput stores null for an empty field.
            // Calling ToString on a null Nullable<int> gives "", which ReleaseYear_Validate
            // accepts, so a book without a year loads with an empty field.
            ReleaseYearEdit.SetText( bi.ReleaseYear.ToString()! );

            Description = bi.Description;

            AuthorDDL    .SetSelectedId( bi.AuthorId    );
            CategoryDDL  .SetSelectedId( bi.CategoryId  );
            GenreDDL     .SetSelectedId( bi.GenreId     );
            PublisherDDL .SetSelectedId( bi.PublisherId );
            SeriesDDL    .SetSelectedId( bi.SeriesId    );
        }

        // Re-renders so the textarea shows the Description that was just assigned.
        StateHasChanged();
    } );



    protected override Task On_AfterLoad_A() => go( async () =>
    {
        // Runs after loading; the caret is placed in the book-name field, which is first in the
        // tab order after Cancel.
        UPage.DeferredUnscroll();
        BookNameEdit.DeferredFocus();

        await Task.Delay( 0 );
    } );



        /// <summary>
        /// Runs a forced validation of every field, then the asynchronous checks in tab order,
        /// stopping at the first field that fails. It returns true only if every check passed and
        /// the error list is empty.
        /// </summary>
        async Task<bool> ESC_PrepareToSaving_A()
        {
            // The forced pass calls each field's ValidateInput, so fields the user never touched
            // also report their errors, and it replaces the error list with every message found.
            ValidateInput_EnableSubmission( forced: true );

            // The asynchronous checks follow the fields' tab order from 2 to 9, and each later
            // check runs only while every earlier one has passed.
            bool ok = await ESC_CheckInput_A( BookNameEdit );

            if ( ok ) ok = await ESC_CheckInput_A( ISBNEdit );
            if ( ok ) ok = await ESC_CheckInput_A( ReleaseYearEdit );
            if ( ok ) ok = await ESC_CheckInput_A( AuthorDDL );
            if ( ok ) ok = await ESC_CheckInput_A( CategoryDDL );
            if ( ok ) ok = await ESC_CheckInput_A( GenreDDL );
            if ( ok ) ok = await ESC_CheckInput_A( PublisherDDL );
            if ( ok ) ok = await ESC_CheckInput_A( SeriesDDL );

            // Even when every asynchronous check passes, any message that the forced pass left in
            // the error list still blocks saving.
            return ok && ! ErrorList.HasErrors;
        }



    /// <summary>
    /// Leaves the subpage without saving; no list correction is passed on.
    /// </summary>
    void CancelButton_OnClick() => GO( () =>
    {
        ParentPage.SwitchToMainContent();
    } );



    /// <summary>
    /// Puts focus in the description textarea and selects its contents, so a long description can
    /// be replaced or copied in one step.
    /// </summary>
    void SelectDescriptionButton_OnClick() => GO( () =>
    {
        UHtmlElement.FocusSelect( DescriptionTEXTAREA );
    } );



    /// <summary>
    /// Stores the textarea's current text, then clears the error list and marks the input as
    /// changed, which can enable submission.
    /// </summary>
    void Description_OnInput( ChangeEventArgs e ) => go( () =>
    {
        Description = e.Value.NN().ToString()!;
        InputField_VMClear( inputChange: true );
    } );



    /// <summary>
    /// The F9 action runs the same preparation as saving but sends nothing. On success it shows the
    /// input-correct message inside a SaveFocus(false) scope that is disposed once the message call
    /// completes.
    /// </summary>
    Task ShowFieldErrors_OnClick_A() => GO( async () =>
    {
        bool ok = await ESC_PrepareToSaving_A();

        if ( ok ) using ( new SaveFocus( false ) ) await ESC_ShowInputCorrectMsg_A();
    } );



    /// <summary>
    /// A key acts only when UInput.IsPureKey accepts it and the target button reports IsEnabled.
    /// The hotkey then calls the button's Click, and at most one of the two buttons is clicked per
    /// key event.
    /// </summary>
    void Window_OnKeyDown( KeyboardEventArgs e ) => go( () =>
    {
             if ( UInput.IsPureKey( e, "F2" ) && ApplyButton.IsEnabled      ) ApplyButton     .Click();
        else if ( UInput.IsPureKey( e, "F9" ) && ShowErrorsButton.IsEnabled ) ShowErrorsButton.Click();
    } );



    /// <summary>
    /// Every failed step returns with the card still open, so the user can correct the input and
    /// try again.
    /// </summary>
    Task ApplyButton_OnClick_A() => GO( async () =>
    {
        bool ok = await ESC_PrepareToSaving_A();

        if ( ok )
        {
            // The using declaration disposes foreOp when the lambda ends. Early returns leave its
            // SaveFocus as WithSaveFocus set it, and only the success path clears it before
            // leaving the subpage.
            using var foreOp = ForeOperation.WithSaveFocus();

            // The concrete input type follows the mode. An update also carries the current book's
            // ID so the service knows which record to change.
            BookSaving_Input inp;

           if ( IsInAddingMode )
           {
             inp = new AddBook_Input();
           }
           else
           {
             inp = new UpdateBook_Input(){ ID = CurrentBook.ID };
           }

            FillSavingInput( inp );

            SimpleSIR sir;

           // Both casts match the object created above, because this test and the earlier
           // adding-mode test read the same mode.
           if ( IsInEditMode )
            sir = await SRV.ESC_UpdateBook_A( (UpdateBook_Input)inp );
           else
            sir = await SRV.ESC_AddBook_A( (AddBook_Input)inp );

               // A response reported as abandoned ends the operation first; a request error is
               // then shown to the user and also ends it.
               if ( WasAbandoned_Notify_Deactivate( sir ) ) return;

               if ( await ESC_HasRequestError_ShowError_A( sir ) ) return;

               // In edit mode the saved values, including display names, are copied into the
               // cascaded book object before the list is asked to apply the edit change.
               if ( IsInEditMode ) CopyInputToCurrentBook( inp );

           foreOp.SaveFocus = false;

           // ApplyEditChange tells the list that an existing book was corrected. None tells it that a new one
           // was added.
           ParentPage.SwitchToMainContent( IsInEditMode ? BookListCorrection.ApplyEditChange : BookListCorrection.None );
        }
    } );



        /// <summary>
        /// True while focus is inside any of the nine inputs. App_FocusChanged uses it to run blur
        /// validation only when focus has moved out of all of them, for example onto a button.
        /// </summary>
        bool IsInInputField => BookNameEdit      .ContainsFocus  ||
                               ISBNEdit          .ContainsFocus  ||
                               ReleaseYearEdit   .ContainsFocus  ||
                               AuthorDDL         .ContainsFocus  ||
                               CategoryDDL       .ContainsFocus  ||
                               GenreDDL          .ContainsFocus  ||
                               PublisherDDL      .ContainsFocus  ||
                               SeriesDDL         .ContainsFocus  ||
                               UHtmlElement.ContainsFocus( DescriptionTEXTAREA );



        /// <summary>
        /// The rules are checked in order and the first failure wins. For example, " Dune" fails
        /// the leading-space rule, "War  and Peace" fails the double-space rule, and a 51-character
        /// name fails the length rule.
        /// </summary>
        string? BookName_Validate( string? text )
        {
                if ( text.StartsWithWhiteSpace()     ) return "Book-name must not start from space.";
           else if ( text.ContainsDoubleWhiteSpace() ) return "Book-name must not contain double spaces.";
           else if ( text!.Length > 50               ) return "Book-name is too long.";
           else return null;
        }



        /// <summary>
        /// The whitespace rule runs before the character rule, so "978 3" reports spaces rather
        /// than bad characters. "978-3-16" passes, "X978" fails at its first character, and a
        /// 60-character string containing a letter gets the character message rather than the
        /// length one.
        /// </summary>
        string? ISBN_Validate( string? text )
        {
                if ( text.ContainsWhiteSpace() ) return "ISBN-field must not contain spaces.";

             foreach ( char chr in text! )
             {
                if ( chr.IsDecimalDigit() || chr == '-' ) continue;

                return "ISBN-field must consist only from decimal digits with hyphens.";
             }

                if ( text.Length > 50 ) return "ISBN is too long.";

            return null;
        }



        /// <summary>
        /// An empty field returns null, which makes the year optional. For a nonblank field, spaces
        /// are rejected first, then text that does not parse as an int, then years outside the
        /// range.
        /// </summary>
        string? ReleaseYear_Validate( string? text )
        {
                if ( text == "" ) return null;

                if ( text.ContainsWhiteSpace() ) return "Release-year field must not contain spaces.";

                if ( ! text!.TryParseInvariant( out int year ) ) return "Release-year field must contain valid number.";

            // The upper bound is read from the local clock on every call, so it moves with the
            // current year.
            int year_now = DateTime.Now.Year;

                // For example, "-500" passes, "-3001" is rejected as unreal, and a year after the
                // current one is also rejected.
                if ( ! year.IsBetween( ReleaseYear_Min, year_now ) )
                   return ( "Release-year is unreal.\n" +
                            "Valid range is: {0} (B.C.) .. {1} (current year)." ).FormatAsText( ReleaseYear_Min, year_now );

            return null;
        }





    /// <summary>
    /// Each list validator accepts any selected id and rejects only a missing one, so all five
    /// lookups are mandatory, unlike the release year.
    /// </summary>
    string? AuthorId_Validate( Guid? id ) => id == null ? "Book-author must be specified." : null;
    string? CategoryId_Validate( Guid? id ) => id == null ? "Book-category must be specified." : null;
    string? GenreId_Validate( Guid? id ) => id == null ? "Book-genre must be specified." : null;
    string? PublisherId_Validate( Guid? id ) => id == null ? "Book-publisher must be specified." : null;
    string? SeriesId_Validate( Guid? id ) => id == null ? "Book-series must be specified." : null;




        /// <summary>
        /// Copies the form into the request. Name and ISBN go through TrimOrNull and the
        /// description through TrimEndOrNull. The release year is parsed only when its field has
        /// text and is null otherwise, and the ids come from the five lists.
        /// </summary>
        void FillSavingInput( BookSaving_Input inp )
        {
            inp.ISBN        = ISBNEdit       .Text.TrimOrNull();
            inp.Name        = BookNameEdit   .Text.TrimOrNull();
            inp.ReleaseYear = ReleaseYearEdit.HasText ? ReleaseYearEdit.Text.ParseInvariant() : null;

            inp.AuthorId    = AuthorDDL   .SelectedId.V();
            inp.PublisherId = PublisherDDL.SelectedId.V();
            inp.SeriesId    = SeriesDDL   .SelectedId.V();
            inp.CategoryId  = CategoryDDL .SelectedId.V();
            inp.GenreId     = GenreDDL    .SelectedId.V();

            inp.Description = Description.TrimEndOrNull();
        }



        /// <summary>
        /// Ids are copied from the request, while the display names are read from the lists'
        /// current selections with "" standing in for no selection, so each name matches the id
        /// sent with it.
        /// </summary>
        void CopyInputToCurrentBook( BookSaving_Input inp )
        {
            var bi = CurrentBook;

            bi.Name          = inp.Name;
            bi.ISBN          = inp.ISBN;
            bi.ReleaseYear   = inp.ReleaseYear;

            bi.AuthorId      = inp.AuthorId;
            bi.PublisherId   = inp.PublisherId;
            bi.SeriesId      = inp.SeriesId;
            bi.CategoryId    = inp.CategoryId;
            bi.GenreId       = inp.GenreId;

            bi.AuthorName    = AuthorDDL   .SelectedName ?? "";
            bi.PublisherName = PublisherDDL.SelectedName ?? "";
            bi.SeriesName    = SeriesDDL   .SelectedName ?? "";
            bi.CategoryName  = CategoryDDL .SelectedName ?? "";
            bi.GenreName     = GenreDDL    .SelectedName ?? "";

            bi.Description   = inp.Description;
        }



    /// <summary>
    /// Carries the force flag and the growing message list through the collector calls.
    /// </summary>
    struct ValidationPass
    {
        public bool forced;
        public List<string> list;
    }
     
     

        /// <summary>
        /// With forced set, the field is revalidated first. Without it, only the message the field
        /// already holds is read, so untouched fields with no stored message add nothing.
        /// </summary>
        static void CollectEditBoxError( AEditBox editBox, ref ValidationPass v )
        {
            if ( v.forced ) editBox.ValidateInput();

            string? err_msg = editBox.ErrorMessage;

            if ( err_msg != null ) v.list.Add( err_msg );
        }



        /// <summary>
        /// Works like CollectEditBoxError but for drop-down lists, whose validators report a
        /// missing selection.
        /// </summary>
        static void CollectDropDownListError( ADropDownList_IdName dropDownList, ref ValidationPass v )
        {
            if ( v.forced ) dropDownList.ValidateInput();

            string? err_msg = dropDownList.ErrorMessage;

            if ( err_msg != null ) v.list.Add( err_msg );
        }



    /// <summary>
    /// Messages are collected in tab order, from book name through series, and the list shown
    /// replaces any earlier one. The description is not validated here.
    /// </summary>
    void ValidateInput_EnableSubmission( bool forced = false )
    {
        var v = new ValidationPass{ forced = forced, list = new List<string>() };

        CollectEditBoxError     ( BookNameEdit    , ref v );
        CollectEditBoxError     ( ISBNEdit        , ref v );
        CollectEditBoxError     ( ReleaseYearEdit , ref v );
        CollectDropDownListError( AuthorDDL       , ref v );
        CollectDropDownListError( CategoryDDL     , ref v );
        CollectDropDownListError( GenreDDL        , ref v );
        CollectDropDownListError( PublisherDDL    , ref v );
        CollectDropDownListError( SeriesDDL       , ref v );

        ErrorList.SetErrorMessages( v.list );

        EnableSubmission();
    }



    /// <summary>
    /// Requires both a recorded change and at least one field holding a value. For example, typing
    /// into ISBN and then deleting the text leaves WasInputChanged true, but with nothing else
    /// filled the result is false. In edit mode the loaded values already count, so the first
    /// change enables submission.
    /// </summary>
    bool EnableSubmission()
    {
        bool prevValue = SubmissionEnabled;

        SubmissionEnabled = WasInputChanged && (

                               BookNameEdit .HasText  ||
                               ISBNEdit     .HasText  ||
                               ReleaseYearEdit   .HasText  ||
                               AuthorDDL    .IsSelected    ||
                               CategoryDDL  .IsSelected    ||
                               GenreDDL     .IsSelected    ||
                               PublisherDDL .IsSelected    ||
                               SeriesDDL    .IsSelected
                            );

        // Re-renders only when the value flips, which avoids a render on every keystroke.
        if ( SubmissionEnabled != prevValue ) StateHasChanged();

        return SubmissionEnabled;
    }


    /// <summary>
    /// One-way switch: the first change re-renders so InputChangeMessage disappears, and later
    /// calls return at once.
    /// </summary>
    void SetInputChanged()
    {
        if ( WasInputChanged ) return;

        WasInputChanged = true;
        StateHasChanged();
    }



    /// <summary>
    /// On focus it is called without inputChange and only shows this field's current error. On
    /// input it also marks the form as changed. The single error shown replaces the whole list from
    /// a validation pass.
    /// </summary>
    void EditBox_VMDisplay( AEditBox editBox, bool inputChange = false ) => GO( () =>
    {
        if ( inputChange ) SetInputChanged();

        ErrorList.SetError ( editBox.ErrorMessage );
        EnableSubmission();
    } );


    /// <summary>
    /// Same flow as EditBox_VMDisplay for drop-down lists, with ON_Change playing the role of
    /// ON_Input.
    /// </summary>
    void DropDownList_VMDisplay( ADropDownList_IdName dropDownList, bool inputChange = false ) => GO( () =>
    {
        if ( inputChange ) SetInputChanged();

        ErrorList.SetError( dropDownList.ErrorMessage );
        EnableSubmission();
    } );



    /// <summary>
    /// The parameterless overload exists so it can be wrapped as the Action bound to the textarea's
    /// onfocus event.
    /// </summary>
    void InputField_VMClear()              => InputField_VMClear( false );

    /// <summary>
    /// Clears all shown errors, because the description has no validator of its own, then
    /// recomputes submission.
    /// </summary>
    void InputField_VMClear( bool inputChange ) => GO( () =>
    {
        if ( inputChange ) SetInputChanged();

        ErrorList.Clear();
        EnableSubmission();
    } );




    /// <summary>
    /// When focus lands anywhere outside the input fields, this runs a non-forced pass that lists
    /// the messages the fields already hold.
    /// </summary>
    void App_FocusChanged() => GO( () =>
    {
        if ( ! IsInInputField ) ValidateInput_EnableSubmission( forced: false );
    } );



    /// <summary>
    /// Sequence numbers are fixed literals so that Blazor's diffing can match each element and
    /// attribute between renders. Any rendering exception is passed to
    /// UComponentBase.ProcessRenderingError together with this component's type.
    /// </summary>
    protected override void BuildRenderTree( RenderTreeBuilder builder )
    {
        try
        {
            // Nothing is emitted off the subpage, so the component reference fields keep whatever
            // values they held before.
            if ( ! DisplayContent ) return;

            builder.OpenElement( 0, "div" );
            builder.AddAttribute( 1, "id", "bookcard_HeaderDIV" );

                builder.OpenElement( 2, "span" );
                builder.AddAttribute( 3, "class", "page_ImpressiveTitle" );
                builder.AddContent( 4, IsInAddingMode ? "Add new book to registry" : "Correct book properties" );
                builder.CloseElement();

                builder.AddMarkupContent( 5, "\r\n   " );

                builder.OpenElement( 6, "table" );
                builder.AddAttribute( 7, "class", "ml-2" );
                builder.OpenElement( 8, "tbody" );
                builder.OpenElement( 9, "tr" );

                    builder.OpenElement( 10, "td" );
                    builder.OpenComponent<AButton>( 11 );
                    builder.AddAttribute( 12, "Classes_0", "btn btn-secondary" );
                    builder.AddAttribute( 13, "Title", "Close add-book form (quit subpage)" );
                    builder.AddAttribute( 14, "AccessKey", "c" );
                    // Tab order runs Cancel 1, the eight fields 2 to 9, the description 11, its
                    // Select-all button 12 and Apply 13.
                    builder.AddAttribute( 15, "TabIndex", (int?)1 );
                    builder.AddAttribute( 16, "ON_Click", (Action)CancelButton_OnClick );
                    builder.AddAttribute( 17, "ChildContent", (RenderFragment)( b => b.AddMarkupContent( 18, "<u>C</u>ANCEL" ) ) );
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.AddMarkupContent( 19, "\r\n            <td></td>\r\n            " );
                    builder.AddMarkupContent( 20, "<td><span class=\"faint_text\">(</span><span class=\"symbolic_bold_text\">&#x00D7;</span><span class=\"faint_text\">)</span></td>" );

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

            builder.CloseElement();

            builder.AddMarkupContent( 21, "\r\n" );

            builder.OpenElement( 22, "table" );
            builder.AddAttribute( 23, "style", "width: 100%" );

                builder.OpenElement( 24, "thead" );
                builder.OpenElement( 25, "tr" );
                builder.AddAttribute( 26, "style", "vertical-align: bottom" );
                builder.AddMarkupContent( 27, "<td></td>" );
                builder.AddMarkupContent( 28, "<td>&nbsp;</td>\r\n         <td></td>" );
                builder.AddMarkupContent( 29, "<td>&nbsp;</td>\r\n         " );

                    builder.OpenElement( 30, "td" );
                    builder.AddAttribute( 31, "class", "bookcard_RequisiteCaptionTD width_100" );
                    builder.OpenElement( 32, "div" );
                    builder.AddAttribute( 33, "style", "display: flex; align-items: flex-end" );
                    builder.AddMarkupContent( 34, "<span style=\"margin-left: 3px\">Description:</span>\r\n               " );
                    builder.OpenComponent<AButton>( 35 );
                    builder.AddAttribute( 36, "ID", "bookcard_SelectDescriptionBUTTON" );
                    builder.AddAttribute( 37, "TabIndex", (int?)12 );
                    builder.AddAttribute( 38, "Title", "Select all content (memo-box)" );
                    builder.AddAttribute( 39, "ON_Click", (Action)SelectDescriptionButton_OnClick );
                    builder.AddAttribute( 40, "ChildContent", (RenderFragment)( b => b.AddContent( 41, "Select all" ) ) );
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent( 42, "\r\n   " );

                builder.OpenElement( 43, "tbody" );

                    builder.OpenElement( 44, "tr" );
                    builder.AddAttribute( 45, "style", "height: 0" );
                    builder.AddMarkupContent( 46, "<td class=\"bookcard_RequisiteCaptionTD\">Book-name:</td><td></td>\r\n         " );
                    builder.OpenElement( 47, "td" );
                    builder.OpenComponent<AEditBox>( 48 );
                    builder.AddAttribute( 49, "InputClasses", "bookcard_RequisiteINPUT" );
                    builder.AddAttribute( 50, "ResetPresence", ElementPresence.Available );
                    builder.AddAttribute( 51, "TabIndex", (int?)2 );
                    builder.AddAttribute( 52, "InputValidationCallback", new InputValidationCallback_Text( BookName_Validate ) );
                    builder.AddAttribute( 53, "ON_Focus", (Action)( () => EditBox_VMDisplay( BookNameEdit ) ) );
                    builder.AddAttribute( 54, "ON_Input", (Action)( () => EditBox_VMDisplay( BookNameEdit, inputChange: true ) ) );
                    builder.AddComponentReferenceCapture( 55, r => BookNameEdit = (AEditBox)r );
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.AddMarkupContent( 56, "\r\n         <td></td>\r\n         " );

                    builder.OpenElement( 57, "td" );
                    // The description cell spans the following rows, so the textarea stands beside
                    // the field column and fills its height.
                    builder.AddAttribute( 58, "rowspan", "16" );
                    builder.AddAttribute( 59, "style", "height: inherit" );
                    builder.OpenElement( 60, "div" );
                    builder.AddAttribute( 61, "style", "height: 100%" );
                    builder.OpenElement( 62, "textarea" );
                    builder.AddAttribute( 63, "id", "bookcard_DescriptionTEXTAREA" );
                    builder.AddAttribute( 64, "tabindex", "11" );
                    // Focusing the description clears the error list through the parameterless
                    // InputField_VMClear.
                    builder.AddAttribute( 65, "onfocus", EventCallback.Factory.Create<FocusEventArgs>( this, (Action)InputField_VMClear ) );
                    builder.AddAttribute( 66, "oninput", EventCallback.Factory.Create<ChangeEventArgs>( this, Description_OnInput ) );
                    builder.AddElementReferenceCapture( 67, r => DescriptionTEXTAREA = r );
                    builder.AddContent( 68, Description );
                    builder.CloseElement();
                    builder.AddMarkupContent( 69, "<br>" );
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();

                    builder.AddMarkupContent( 70, "\r\n      " );
                    builder.AddMarkupContent( 71, "<tr style=\"height: 0\"><td></td></tr>\r\n      " );

                    builder.OpenElement( 72, "tr" );
                    builder.AddAttribute( 73, "style", "height: 0" );
                    builder.AddMarkupContent( 74, "<td class=\"bookcard_RequisiteCaptionTD\">ISBN:</td><td></td>\r\n         " );
                    builder.OpenElement( 75, "td" );
                    builder.OpenComponent<AEditBox>( 76 );
                    builder.AddAttribute( 77, "InputClasses", "bookcard_RequisiteINPUT" );
                    builder.AddAttribute( 78, "ResetPresence", ElementPresence.Available );
                    builder.AddAttribute( 79, "TabIndex", (int?)3 );
                    builder.AddAttribute( 80, "InputValidationCallback", new InputValidationCallback_Text( ISBN_Validate ) );
                    builder.AddAttribute( 81, "ON_Focus", (Action)( () => EditBox_VMDisplay( ISBNEdit ) ) );
                    builder.AddAttribute( 82, "ON_Input", (Action)( () => EditBox_VMDisplay( ISBNEdit, inputChange: true ) ) );
                    builder.AddComponentReferenceCapture( 83, r => ISBNEdit = (AEditBox)r );
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent( 84, "\r\n      " );
                    builder.AddMarkupContent( 85, "<tr style=\"height: 0\"><td></td></tr>\r\n      " );

                    builder.OpenElement( 86, "tr" );
                    builder.AddAttribute( 87, "style", "height: 0" );
                    builder.AddMarkupContent( 88, "<td class=\"bookcard_RequisiteCaptionTD\">Year of<br>release:</td><td></td>\r\n         " );
                    builder.OpenElement( 89, "td" );
                    builder.OpenComponent<AEditBox>( 90 );
                    builder.AddAttribute( 91, "InputClasses", "bookcard_RequisiteINPUT" );
                    builder.AddAttribute( 92, "ResetPresence", ElementPresence.Available );
                    builder.AddAttribute( 93, "TabIndex", (int?)4 );
                    builder.AddAttribute( 94, "InputValidationCallback", new InputValidationCallback_Text( ReleaseYear_Validate ) );
                    builder.AddAttribute( 95, "ON_Focus", (Action)( () => EditBox_VMDisplay( ReleaseYearEdit ) ) );
                    builder.AddAttribute( 96, "ON_Input", (Action)( () => EditBox_VMDisplay( ReleaseYearEdit, inputChange: true ) ) );
                    builder.AddComponentReferenceCapture( 97, r => ReleaseYearEdit = (AEditBox)r );
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent( 98, "\r\n      " );
                    builder.AddMarkupContent( 99, "<tr style=\"height: 0\"><td></td></tr>\r\n      " );

                    builder.OpenElement( 100, "tr" );
                    builder.AddAttribute( 101, "style", "height: 0" );
                    builder.AddMarkupContent( 102, "<td class=\"bookcard_RequisiteCaptionTD\">Author:</td><td></td>\r\n         " );
                    builder.OpenElement( 103, "td" );
                    builder.OpenComponent<ADropDownList_IdName>( 104 );
                    builder.AddAttribute( 105, "SelectClasses", "bookcard_RequisiteSELECT" );
                    builder.AddAttribute( 106, "ResetPresence", ElementPresence.Available );
                    builder.AddAttribute( 107, "ResetControlType", ResetControlType.UpReset );
                    builder.AddAttribute( 108, "InputValidationCallback", new InputValidationCallback_SelectedGuid( AuthorId_Validate ) );
                    builder.AddAttribute( 109, "TabIndex", (int?)5 );
                    builder.AddAttribute( 110, "ON_Focus", (Action)( () => DropDownList_VMDisplay( AuthorDDL ) ) );
                    builder.AddAttribute( 111, "ON_Change", (Action)( () => DropDownList_VMDisplay( AuthorDDL, inputChange: true ) ) );
                    builder.AddComponentReferenceCapture( 112, r => AuthorDDL = (ADropDownList_IdName)r );
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent( 113, "\r\n      " );
                    builder.AddMarkupContent( 114, "<tr style=\"height: 0\"><td></td></tr>\r\n      " );

                    builder.OpenElement( 115, "tr" );
                    builder.AddAttribute( 116, "style", "height: 0" );
                    builder.AddMarkupContent( 117, "<td class=\"bookcard_RequisiteCaptionTD\">Category:</td><td></td>\r\n         " );
                    builder.OpenElement( 118, "td" );
                    builder.OpenComponent<ADropDownList_IdName>( 119 );
                    builder.AddAttribute( 120, "SelectClasses", "bookcard_RequisiteSELECT" );
                    builder.AddAttribute( 121, "ResetPresence", ElementPresence.Available );
                    builder.AddAttribute( 122, "ResetControlType", ResetControlType.UpReset );
                    builder.AddAttribute( 123, "InputValidationCallback", new InputValidationCallback_SelectedGuid( CategoryId_Validate ) );
                    builder.AddAttribute( 124, "TabIndex", (int?)6 );
                    builder.AddAttribute( 125, "ON_Focus", (Action)( () => DropDownList_VMDisplay( CategoryDDL ) ) );
                    builder.AddAttribute( 126, "ON_Change", (Action)( () => DropDownList_VMDisplay( CategoryDDL, inputChange: true ) ) );
                    builder.AddComponentReferenceCapture( 127, r => CategoryDDL = (ADropDownList_IdName)r );
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent( 128, "\r\n      " );
                    builder.AddMarkupContent( 129, "<tr style=\"height: 0\"><td></td></tr>\r\n      " );

                    builder.OpenElement( 130, "tr" );
                    builder.AddAttribute( 131, "style", "height: 0" );
                    builder.AddMarkupContent( 132, "<td class=\"bookcard_RequisiteCaptionTD\">Genre:</td><td></td>\r\n         " );
                    builder.OpenElement( 133, "td" );
                    builder.OpenComponent<ADropDownList_IdName>( 134 );
                    builder.AddAttribute( 135, "SelectClasses", "bookcard_RequisiteSELECT" );
                    builder.AddAttribute( 136, "ResetPresence", ElementPresence.Available );
                    builder.AddAttribute( 137, "ResetControlType", ResetControlType.UpReset );
                    builder.AddAttribute( 138, "InputValidationCallback", new InputValidationCallback_SelectedGuid( GenreId_Validate ) );
                    builder.AddAttribute( 139, "TabIndex", (int?)7 );
                    builder.AddAttribute( 140, "ON_Focus", (Action)( () => DropDownList_VMDisplay( GenreDDL ) ) );
                    builder.AddAttribute( 141, "ON_Change", (Action)( () => DropDownList_VMDisplay( GenreDDL, inputChange: true ) ) );
                    builder.AddComponentReferenceCapture( 142, r => GenreDDL = (ADropDownList_IdName)r );
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent( 143, "\r\n      " );
                    builder.AddMarkupContent( 144, "<tr style=\"height: 0\"><td></td></tr>\r\n      " );

                    builder.OpenElement( 145, "tr" );
                    builder.AddAttribute( 146, "style", "height: 0" );
                    builder.AddMarkupContent( 147, "<td class=\"bookcard_RequisiteCaptionTD\">Publisher:</td><td></td>\r\n         " );
                    builder.OpenElement( 148, "td" );
                    builder.OpenComponent<ADropDownList_IdName>( 149 );
                    builder.AddAttribute( 150, "SelectClasses", "bookcard_RequisiteSELECT" );
                    builder.AddAttribute( 151, "ResetPresence", ElementPresence.Available );
                    builder.AddAttribute( 152, "ResetControlType", ResetControlType.UpReset );
                    builder.AddAttribute( 153, "InputValidationCallback", new InputValidationCallback_SelectedGuid( PublisherId_Validate ) );
                    builder.AddAttribute( 154, "TabIndex", (int?)8 );
                    builder.AddAttribute( 155, "ON_Focus", (Action)( () => DropDownList_VMDisplay( PublisherDDL ) ) );
                    builder.AddAttribute( 156, "ON_Change", (Action)( () => DropDownList_VMDisplay( PublisherDDL, inputChange: true ) ) );
                    builder.AddComponentReferenceCapture( 157, r => PublisherDDL = (ADropDownList_IdName)r );
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent( 158, "\r\n      " );
                    builder.AddMarkupContent( 159, "<tr style=\"height: 0\"><td></td></tr>\r\n      " );

                    builder.OpenElement( 160, "tr" );
                    builder.AddAttribute( 161, "style", "height: 0" );
                    builder.AddMarkupContent( 162, "<td class=\"bookcard_RequisiteCaptionTD\">Series:</td><td></td>\r\n         " );
                    builder.OpenElement( 163, "td" );
                    builder.OpenComponent<ADropDownList_IdName>( 164 );
                    builder.AddAttribute( 165, "SelectClasses", "bookcard_RequisiteSELECT" );
                    builder.AddAttribute( 166, "ResetPresence", ElementPresence.Available );
                    builder.AddAttribute( 167, "ResetControlType", ResetControlType.UpReset );
                    builder.AddAttribute( 168, "InputValidationCallback", new InputValidationCallback_SelectedGuid( SeriesId_Validate ) );
                    builder.AddAttribute( 169, "TabIndex", (int?)9 );
                    builder.AddAttribute( 170, "ON_Focus", (Action)( () => DropDownList_VMDisplay( SeriesDDL ) ) );
                    builder.AddAttribute( 171, "ON_Change", (Action)( () => DropDownList_VMDisplay( SeriesDDL, inputChange: true ) ) );
                    builder.AddComponentReferenceCapture( 172, r => SeriesDDL = (ADropDownList_IdName)r );
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent( 173, "\r\n      " );
                    builder.AddMarkupContent( 174, "<tr><td style=\"height: 100%\"></td></tr>" );

                builder.CloseElement();

            builder.CloseElement();

            builder.AddMarkupContent( 175, "\r\n<hr class=\"page_ShallowHR\">\r\n" );

            builder.OpenElement( 176, "div" );
            builder.AddAttribute( 177, "style", "display: flex" );
            builder.AddMarkupContent( 178, "<span class=\"page_HotKeySPAN\">F2</span>\r\n   " );
            builder.AddMarkupContent( 179, "<span class=\"page_HotKeyColumnSPAN\">:</span>\r\n   " );

                builder.OpenComponent<AButton>( 180 );
                builder.AddAttribute( 181, "Classes_0", "btn btn-primary" );
                builder.AddAttribute( 182, "Title", ApplyButtonTitle );
                builder.AddAttribute( 183, "TabIndex", (int?)13 );
                // When the parent page is not for correction, the Apply button is disabled, and
                // Window_OnKeyDown checks the button's IsEnabled before F2 clicks it.
                builder.AddAttribute( 184, "Enabled", IsForCorrection );
                builder.AddAttribute( 185, "ON_Click_A", EventCallback.Factory.Create( this, ApplyButton_OnClick_A ) );
                builder.AddAttribute( 186, "ChildContent", (RenderFragment)( b => b.AddContent( 187, ApplyButtonText ) ) );
                builder.AddComponentReferenceCapture( 188, r => ApplyButton = (AButton)r );
                builder.CloseComponent();

            builder.AddMarkupContent( 189, "\r\n   " );
            builder.AddMarkupContent( 190, "<span class=\"page_HotKeySPAN ml-3\">F9</span>\r\n   " );
            builder.AddMarkupContent( 191, "<span class=\"page_HotKeyColumnSPAN\">:</span>\r\n   " );

                builder.OpenComponent<AButton>( 192 );
                builder.AddAttribute( 193, "Classes_0", "btn btn-secondary" );
                builder.AddAttribute( 194, "Title", "Forced validation (all fields)" );
                // No Enabled attribute is passed here, unlike the Apply button.
                builder.AddAttribute( 195, "ON_Click_A", EventCallback.Factory.Create( this, ShowFieldErrors_OnClick_A ) );
                builder.AddAttribute( 196, "ChildContent", (RenderFragment)( b => b.AddContent( 197, "SHOW ERRORS" ) ) );
                builder.AddComponentReferenceCapture( 198, r => ShowErrorsButton = (AButton)r );
                builder.CloseComponent();

            builder.AddMarkupContent( 199, "\r\n   " );

                builder.OpenElement( 200, "span" );
                builder.AddAttribute( 201, "class", "faint_bold_text align_self_center ml-3" );
                // A null InputChangeMessage renders an empty span, so the layout stays the same
                // after the first change.
                builder.AddContent( 202, InputChangeMessage );
                builder.CloseElement();

            builder.CloseElement();

            builder.AddMarkupContent( 203, "\r\n" );

            // The error list is captured last; every validation path writes its messages into this
            // component.
            builder.OpenComponent<AErrorList>( 204 );
            builder.AddAttribute( 205, "ContainerClasses", "mt-2" );
            builder.AddComponentReferenceCapture( 206, r => ErrorList = (AErrorList)r );
            builder.CloseComponent();
        }
        catch ( Exception ex )
        {
            UComponentBase.ProcessRenderingError( GetType(), ex, true );
        }
    }
 
  }
}
