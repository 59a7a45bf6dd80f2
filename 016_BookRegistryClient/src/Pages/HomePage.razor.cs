using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using BookRegistry.Client.Shared;
using BookRegistry.Client.DB;
using BookRegistry.Client.Components;
//###   PAGE  COMPONENT  CLASS   ###
namespace BookRegistry.Client.Pages {
	//#> other routes like `/index` need to be defined elsewhere
	[Route(				"/" )]
	public partial class HomePage: APageComponent {
		#region INNER CLASSES ...
		public enum			SubpageType {
				MainContent, 
				BookInfo, 
				BookCard,
			};
		#endregion
		#region COMPONENT (PAGE) VARIABLES ...
		protected ADropDownList_IdName		AuthorDDL;
		protected ADropDownList_IdName		CategoryDDL;
		protected ADropDownList_IdName		GenreDDL;
		protected ADropDownList_IdName		PublisherDDL;
		protected ADropDownList_IdName		SeriesDDL;
		protected ADropDownList				BookOrderDDL;
		protected AEditBox					BookNamePartEdit;
		protected AEditBox					ISBNPartEdit;
		protected AResetControl				BookNamePartReset;
		protected AResetControl				ISBNPartReset;
		protected AButton					ResetButton;
		protected AButton					SelectBooksButton;
		protected AUpResetControl			BookOrderUpReset;
		protected BookInfo					BookInfo;
		protected BookCard					BookCard;
		#endregion
		#region BINDABLE PROPERTIES ...
 		public bool IsOnMainContent 
 		{
			get {
				return	( SubpageType.MainContent	== CurrentSubpage );}
 		}   
 		public bool IsOnBookCardSubpage 
 		{
			get {
				return	( SubpageType.BookCard		== CurrentSubpage );}
 		}   
 		public bool IsOnBookInfoSubpage 
 		{
			get {
				return	( SubpageType.BookInfo		== CurrentSubpage );}
 		}   
 		public static bool IsOnSelectionSubPage 
 		{
			get {
				return	( PageSubStack.CurrentSubpageName == 
							NameOf_Type      ( typeof (HomePage) ) );}
 		}   
		#endregion
		#region OVER-RIDE OnLoad METHODS ...
 	protected override	void On_Load () {
			#if DEBUG
			Console.WriteLine ( $"On_Load (), {Route}, {WebApi.PagesLRCounter.ActivePageLRs_Report ()}" );
			#endif
			#region RESETTING DATA-BOUND CONTROLS ...
			AuthorDDL.ClearList			();
			CategoryDDL.ClearList		();
			GenreDDL.ClearList			();
			PublisherDDL.ClearList		();
			SeriesDDL.ClearList			();
			BookOrderDDL.ClearList		();
			BookNamePartEdit.ClearText	();
			ISBNPartEdit.ClearText		();
			AuthorDDL					.Visible = true;
			CategoryDDL					.Visible = true;
			GenreDDL					.Visible = true;
			PublisherDDL				.Visible = true;
			SeriesDDL					.Visible = true;
			BookOrderDDL				.Visible = true;
			BookNamePartEdit			.Visible = true;
			ISBNPartEdit				.Visible = true;
			BookNamePartReset			.Visible = true;
			ISBNPartReset				.Visible = true;
			ResetButton					.Visible = true;
			SelectBooksButton			.Visible = true;
			BookOrderUpReset			.Visible = true;
			AuthorDDL					.Enabled = true;
			CategoryDDL					.Enabled = true;
			GenreDDL					.Enabled = true;
			PublisherDDL				.Enabled = true;
			SeriesDDL					.Enabled = true;
			BookOrderDDL				.Enabled = true;
			BookNamePartEdit			.Enabled = true;
			ISBNPartEdit				.Enabled = true;
			BookNamePartReset			.Enabled = true;
			ISBNPartReset				.Enabled = true;
			ResetButton					.Enabled = true;
			SelectBooksButton			.Enabled = true;
			BookOrderUpReset			.Enabled = true;
			#endregion
			PageSubStack				.CurrentSubpageName	= null;
			BookCard					.ClearList ();
			BookInfo					.Clear ();
		}
 	protected async override Task On_AfterLoad_A() {
			#if DEBUG
			Console.WriteLine ( $"On_AfterLoad_A (), {Route}, {WebApi.PagesLRCounter.ActivePageLRs_Report ()}" );
			#endif
			await AuthorDDL .FillBy_TableType_A (     LocalComponentStore.TT_Authors);
			await CategoryDDL.FillBy_TableType_A (    LocalComponentStore.TT_Categories);
			await GenreDDL  .FillBy_TableType_A (     LocalComponentStore.TT_Genres,				prependAllItem: true, allItemText: Texts.IT_AllGenres);
			await PublisherDDL.FillBy_TableType_A (   LocalComponentStore.TT_Publishers);
			await SeriesDDL .FillBy_TableType_A (     LocalComponentStore.TT_Series,				prependAllItem: true);
			AuthorDDL		.SelectFirstItem ();
			CategoryDDL		.SelectFirstItem ();
			GenreDDL		.SelectAllItem	 ();
			PublisherDDL	.SelectFirstItem ();
			SeriesDDL		.SelectAllItem	 ();
			BookOrderUpReset.EnableUpControl();
			await SelectBooksButton_OnClick_A ();
		}
		#endregion
 	protected override	void BuildRenderTree (RenderTreeBuilder __builder) {
		__builder.OpenComponent<PageStack>(0);
		__builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) => {
			__builder2.AddContent(2, "\r\n\r\n\t");
			__builder2.OpenComponent<PageSubStack>(3);
			__builder2.AddAttribute(4, "ChildContent", (RenderFragment)((__builder3) => {
				__builder3.AddContent(5, "\r\n\t\t\t");
				__builder3.AddMarkupContent(6, "<h2>Подбор книги</h2>\r\n\t\t\t");
				__builder3.OpenComponent<PageSubStack>(7);
				__builder3.AddAttribute(8, "ChildContent", (RenderFragment)((__builder4) => {
					__builder4.AddContent(9, "\r\n\r\n\t\t\t\t\t");
					__builder4.AddMarkupContent(10, "<h5>Необязательные параметры подбора книги:</h5>\r\n\r\n\t\t\t\t\t");
					__builder4.OpenElement(11, "div");
					__builder4.AddAttribute(12, "class", "PropertyGroup");
					__builder4.AddContent(13, "\r\n\r\n\t\t\t\t\t\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<ADropDownList_IdName>(   14);
__builder4.AddAttribute(16, "ElementName", "AuthorDDL");
__builder4.AddAttribute(17, "HasPointerHelp", true);
__builder4.AddAttribute(18, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(19, "PointerHelpYPos", Helper.PadString($"{ Texts.year_1 }", 4));
__builder4.AddAttribute(20, "PointerHelpText", Texts.PH_BookAuthorSelect);
__builder4.AddAttribute(21, "CaptionText", Texts.CM_BookAuthor);
__builder4.AddAttribute(22, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(23, "Rectangle", Rectangle);
__builder4.AddAttribute(24, "Left", new System.Func<System.Int32>(() => Rectangle.Left));
__builder4.AddAttribute(25, "Width", new System.Func<System.Int32>(() => Rectangle.Width));
__builder4.AddAttribute(26, "TabIndex", 
__TabIndex
++
);
__builder4.AddComponentReferenceCapture(15, (__value) => {
AuthorDDL = (ADropDownList_IdName)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(27, "\r\n\r\n\t\t\t\t\t\t");

__builder4.OpenComponent<ADropDownList_IdName>(   28);
__builder4.AddAttribute(30, "ElementName", "PublisherDDL");
__builder4.AddAttribute(31, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(32, "PointerHelpYPos", Helper.PadString($"{ Texts.year_23}", 4));
__builder4.AddAttribute(33, "PointerHelpText", Texts.PH_BookPublisherSelect);
__builder4.AddAttribute(34, "CaptionText", Texts.CM_BookPublisher);
__builder4.AddAttribute(35, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(39, "Rectangle", Rectangle.Duplicate ( HRectangle.Location.TopRight ));
__builder4.AddAttribute(40, "TabIndex", 
__TabIndex
++
);
__builder4.AddComponentReferenceCapture(29, (__value) => {
PublisherDDL = (ADropDownList_IdName)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(41, "\r\n\t\t\t\t\t\r\n\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<ADropDownList_IdName>(   42);
__builder4.AddAttribute(44, "ElementName", "CategoryDDL");
__builder4.AddAttribute(45, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(46, "PointerHelpYPos", Helper.PadString($"{ Texts.year_2 }", 4));
__builder4.AddAttribute(47, "PointerHelpText", Texts.PH_BookCategorySelect);
__builder4.AddAttribute(48, "CaptionText", Texts.CM_BookCategory);
__builder4.AddAttribute(49, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(51, "Rectangle", Rectangle.Duplicate (HRectangle.Location.BottomLeft));
__builder4.AddAttribute(52, "Left", new System.Func<System.Int32>(() => Rectangle.Left));
__builder4.AddAttribute(53, "Width", new System.Func<System.Int32>(() => Rectangle.Width));
__builder4.AddAttribute(54, "TabIndex", 
__TabIndex
++
);
__builder4.AddComponentReferenceCapture(43, (__value) => {
CategoryDDL = (ADropDownList_IdName)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(55, "\r\n\t\t\t\t\t\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<ADropDownList_IdName>(56);
__builder4.AddAttribute(58, "ElementName", "SeriesDDL");
__builder4.AddAttribute(59, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(60, "PointerHelpYPos", Helper.PadString($"{ Texts.year_3 }", 4));
__builder4.AddAttribute(61, "PointerHelpText", Texts.PH_BookSeriesSelect);
__builder4.AddAttribute(62, "CaptionText", Texts.CM_BookSeries);
__builder4.AddAttribute(63, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(65, "Rectangle", Rectangle.Duplicate ( HRectangle.Location.BottomRight));
__builder4.AddAttribute(66, "TabIndex", 
__TabIndex
++
);
__builder4.AddComponentReferenceCapture(57, (__value) => {
SeriesDDL = (ADropDownList_IdName)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(67, "\r\n\r\n\t\t\t\t\t\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<ADropDownList_IdName>(68);
__builder4.AddAttribute(70, "ElementName", "GenreDDL");
__builder4.AddAttribute(71, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(72, "PointerHelpYPos", Helper.PadString($"{ Texts.year_4 }", 4));
__builder4.AddAttribute(73, "PointerHelpText", Texts.PH_BookGenreSelect);
__builder4.AddAttribute(74, "CaptionText", Texts.CM_BookGenre);
__builder4.AddAttribute(75, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(77, "Rectangle", Rectangle.Duplicate ( HRectangle.Location.BottomLeft));
__builder4.AddAttribute(78, "Left", new System.Func<System.Int32>(() => Rectangle.Left));
__builder4.AddAttribute(79, "Width", new System.Func<System.Int32>(() => Rectangle.Width));
__builder4.AddAttribute(80, "TabIndex", 
__TabIndex
++
);
__builder4.AddComponentReferenceCapture(69, (__value) => {
GenreDDL = (ADropDownList_IdName)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(81, "\r\n\t\t\t\t\t\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<AEditBox> (82);
__builder4.AddAttribute(84, "ElementName", "BookNamePartEdit");
__builder4.AddAttribute(85, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(86, "PointerHelpYPos", Helper.PadString($"{ Texts.year_7 }", 4));
__builder4.AddAttribute(87, "PointerHelpText", Texts.PH_BookNamePart);
__builder4.AddAttribute(88, "CaptionText", Texts.CM_BookNamePart);
__builder4.AddAttribute(89, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(93, "Rectangle", Rectangle);
__builder4.AddAttribute(94, "TabIndex", 
__TabIndex
++
);
__builder4.AddAttribute(95, "OnEnterKeyDown", new System.Func<System.Threading.Tasks.Task>(async () => await BookNamePartEdit_OnEnterKeyDown_A ()));
__builder4.AddComponentReferenceCapture(83, (__value) => {
BookNamePartEdit = (AEditBox)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(96, "\r\n\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<AEditBox> (97);
__builder4.AddAttribute(99, "ElementName", "ISBNPartEdit");
__builder4.AddAttribute(100, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(101, "PointerHelpYPos", Helper.PadString($"{ Texts.year_8 }", 4));
__builder4.AddAttribute(102, "PointerHelpText", Texts.PH_BookISBNPart);
__builder4.AddAttribute(103, "CaptionText", Texts.CM_BookISBNPart);
__builder4.AddAttribute(104, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(106, "Rectangle", Rectangle.Duplicate ( HRectangle.Location.BottomLeft));
__builder4.AddAttribute(107, "Left", new System.Func<System.Int32>(() => Rectangle.Left));
__builder4.AddAttribute(108, "Width", new System.Func<System.Int32>(() => Rectangle.Width));
__builder4.AddAttribute(109, "TabIndex", 
__TabIndex
++
);
__builder4.AddAttribute(110, "OnEnterKeyDown", new System.Func<System.Threading.Tasks.Task>(async () => await ISBNPartEdit_OnEnterKeyDown_A ()));
__builder4.AddComponentReferenceCapture(98, (__value) => {
ISBNPartEdit = (AEditBox)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(111, "\r\n\r\n\t\t\t\t\t\r\n\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<AUpResetControl> (112);
__builder4.AddAttribute(114, "ElementName", "BookOrderUpReset");
__builder4.AddAttribute(115, "PointerHelpText", Texts.PH_Load);
__builder4.AddAttribute(116, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(117, "PointerHelpYPos", Helper.PadString($"{ Texts.year_9c}", 4));
__builder4.AddAttribute(118, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(119, "Rectangle", Rectangle.Duplicate ( HRectangle.Location.TopRight));
__builder4.AddAttribute(120, "TabIndex", 
__TabIndex
++
);
__builder4.AddAttribute(121, "OnUpButton_Click", new System.Func<System.Threading.Tasks.Task>(async () => await SelectBooksButton_OnClick_A ()));
__builder4.AddComponentReferenceCapture(113, (__value) => {
BookOrderUpReset = (AUpResetControl)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(123, "\r\n\r\n\t\t\t\t\t\r\n\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<ADropDownList>(124);
__builder4.AddAttribute(126, "ElementName", "BookOrderDDL");
__builder4.AddAttribute(127, "ItemList", LocalComponentStore.ItemList_BookOrder_Keys);
__builder4.AddAttribute(128, "ItemTitles", LocalComponentStore.ItemTitles_BookOrder_Titles);
__builder4.AddAttribute(129, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(130, "PointerHelpYPos", Helper.PadString($"{ Texts.year_9b}", 4));
__builder4.AddAttribute(131, "PointerHelpText", Texts.PH_BookOrder);
__builder4.AddAttribute(132, "CaptionText", Texts.CM_BookOrder);
__builder4.AddAttribute(133, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(134, "Rectangle", Rectangle.Duplicate (  HRectangle.Location.BottomRight));
__builder4.AddAttribute(135, "OnItemChanged", new System.Func<System.Int32, System.Threading.Tasks.Task>(async (__value) => await BookOrderDDL_OnItemChanged_A ( __value )));
__builder4.AddAttribute(136, "TabIndex", 
__TabIndex
++
);
__builder4.AddComponentReferenceCapture(125, (__value) => {
BookOrderDDL = (ADropDownList)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(137, "\r\n\t\t\t\t\t");
					__builder4.CloseElement();
					__builder4.AddContent(138, "\r\n\r\n\t\t\t\t\t");
					__builder4.AddMarkupContent(139, "<h5>Подобрать по:</h5>\r\n\r\n\t\t\t\t\t\r\n\t\t\t\t\t");
					__builder4.OpenElement(140, "div");
					__builder4.AddAttribute(141, "class", "PropertyGroup");
					__builder4.AddContent(142, "\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<AResetControl>(       143);
__builder4.AddAttribute(145, "ElementName", "BookNamePartReset");
__builder4.AddAttribute(146, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(147, "PointerHelpYPos", Helper.PadString($"{ Texts.year_7 }", 4));
__builder4.AddAttribute(148, "PointerHelpText", Texts.PH_BookNamePartReset);
__builder4.AddAttribute(149, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(150, "Rectangle", Rectangle);
__builder4.AddAttribute(151, "TabIndex", 
__TabIndex
++
);
__builder4.AddAttribute(152, "OnResetButton_Click", new System.Func<System.Threading.Tasks.Task>(async () => await BookNamePartReset_Clicked_A() ));
__builder4.AddComponentReferenceCapture(144, (__value) => {
BookNamePartReset = (AResetControl)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(153, 
					 "\t\t"
					);
					__builder4.AddContent(154, "\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<AResetControl> (155);
__builder4.AddAttribute(157, "ElementName", "ISBNPartReset");
__builder4.AddAttribute(158, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(159, "PointerHelpYPos", Helper.PadString($"{ Texts.year_8 }", 4));
__builder4.AddAttribute(160, "PointerHelpText", Texts.PH_BookISBNPartReset);
__builder4.AddAttribute(161, "WidthPercent", Helper.PadString($"40", 3));
__builder4.AddAttribute(163, "Rectangle", Rectangle.Duplicate ( HRectangle.Location.BottomLeft));
__builder4.AddAttribute(164, "TabIndex", 
__TabIndex
++
);
__builder4.AddAttribute(165, "OnResetButton_Click", new System.Func<System.Threading.Tasks.Task>(async () => await ISBNPartReset_Clicked_A () ));
__builder4.AddComponentReferenceCapture(156, (__value) => {
ISBNPartReset = (AResetControl)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(166, 
					 "\t\t\t\t"
					);
					__builder4.AddContent(167, "\r\n\t\t\t\t\t");
					__builder4.CloseElement();
					__builder4.AddContent(168, "\r\n\r\n\t\r\n\t\t\t\t\t");
					__builder4.OpenElement(169, "div");
					__builder4.AddAttribute(170, "class", "PropertyGroup");
					__builder4.AddContent(171, "\r\n\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<AButton> (172);
__builder4.AddAttribute(174, "ElementName", "ResetButton");
__builder4.AddAttribute(175, "Text", Texts.BT_Reset);
__builder4.AddAttribute(176, "OnClick", 
                                                       EventCallback.Factory.Create (this, Reset_Clicked)
);
__builder4.AddComponentReferenceCapture(173, (__value) => {
ResetButton = (AButton)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(177, "\r\n\t\t\t\t\t\t\t");

__builder4.OpenComponent<AButton> (178);
__builder4.AddAttribute(180, "ElementName", "SelectBooksButton");
__builder4.AddAttribute(181, "PointerHelpXPos", Helper.PadString($"{Rectangle.Left.ToString ()}% ", 4));
__builder4.AddAttribute(182, "PointerHelpYPos", Helper.PadString($"{ Texts.year_9b}", 4));
__builder4.AddAttribute(183, "PointerHelpText", Texts.PH_Load);
__builder4.AddAttribute(184, "Text", Texts.BT_Load);
__builder4.AddAttribute(185, "OnClick", 
                                                            EventCallback.Factory.Create (this, SelectBooksButton_OnClick_A)
);
__builder4.AddComponentReferenceCapture(179, (__value) => {
SelectBooksButton = (AButton)__value;
}
);
__builder4.CloseComponent();

					__builder4.AddContent(186, "\r\n\t\t\t\t\t");
					__builder4.CloseElement();
					__builder4.AddContent(187, 
					 "\t\t"
					);
				}
				));
				__builder3.CloseComponent();
				__builder3.AddContent(188, "\r\n\r\n\r\n\t\t\t");
				__builder3.OpenComponent<PageSubStack>(189);
				__builder3.AddAttribute(190, "ChildContent", (RenderFragment)((__builder4) => {
					__builder4.AddContent(191, "\r\n\r\n\t\t\t\t\t");
					__builder4.AddMarkupContent(192, "<h5>Выбранный список книг:</h5>\r\n\r\n\t\t\t\t\t");

__builder4.OpenComponent<BookCard>(193);
__builder4.AddAttribute(195, "CaptionText", 
Texts.MSG_SelectedBookCount.Replace ("{n}", $"{BookCards.Count}")
);
__builder4.AddAttribute(196, "TitlePlaceholderText", 
Texts.Book
);
__builder4.AddAttribute(197, "OnBookCardEdit_Click", new System.Func<PageLinkReference<BookCard.BookCardItem>, System.Threading.Tasks.Task>(async (__value) => await BookCardEditButton_OnClick_A  ( __value )));
__builder4.AddAttribute(198, "OnBookInfo_Click", new System.Func<PageLinkReference<BookCard.BookCardItem>, System.Threading.Tasks.Task>(async (__value) => await BookInfoButton_OnClick_A  ( __value )));
__builder4.AddAttribute(199, "OnBookDelete_Click", new System.Func<System.Guid, System.Threading.Tasks.Task>(async (__value) => await BookCardDeleteButton_OnClick_A ( __value )));
__builder4.AddComponentReferenceCapture(194, (__value) => {
BookCard = (BookCard)__value;
}
);
__builder4.CloseComponent();
				}
				));
				__builder3.CloseComponent();
				__builder3.AddContent(200, "\r\n\t\t\t");
			}
			));
			__builder2.AddAttribute(202, "Title", Texts.CM_SelectBooksParameters);
			__builder2.AddComponentReferenceCapture(201, (__value) => {
__PageSubStack = (PageSubStack)__value;
			}
			);
			__builder2.CloseComponent();
			__builder2.AddContent(203, "\r\n\r\n\t");
			__builder2.AddMarkupContent(204, "<br />\r\n\r\n\t");
			__builder2.OpenComponent<BookInfo>(205);
			__builder2.AddAttribute(207, "CaptionText", Texts.CM_BookInfo);
			__builder2.AddComponentReferenceCapture(206, (__value) => {
BookInfo = (BookInfo)__value;
			}
			);
			__builder2.CloseComponent();
			__builder2.AddContent(208, "\r\n\t");
			__builder2.AddMarkupContent(209, "\r\n<br />\r\n");
		}
		));
		__builder.CloseComponent();
	}
	}
}
namespace BookRegistry.Client.DB {
	public abstract class ResultSetItemBase: CommonHelpers.WASM.HPropertyNNBase {
	}
	public abstract class SPOutputBase: CommonHelpers.WASM.HPropertyNNBase {
	}
}
namespace BookRegistry.Client.DB {
	public class IdName_Item: ResultSetItemBase, IIdNameItemView {
			[Newtonsoft.Json.JsonProperty						( Order = -2147483648 )]
		public	Guid				ID								{ get; set; }
			[Newtonsoft.Json.JsonProperty						( Order = -2147483647 )]
		public	string				Name							{ get; set; }
 	public override string ToString () {
			return	$"{Name}";
		}
		public	IdName_Item			IdName_DuplicateItem () {
			return new() {
				ID					= ID,
				Name				= Name,
			};
		}
	}
	public class BookAuthor_Item: IdName_Item {
		public	BookAuthor_Item		BookAuthor_DuplicateItem () {
			return new() {
				ID					= ID,
				Name				= Name,
			};
		}
	}
	public class BookCategory_Item: IdName_Item {
		public	BookCategory_Item	BookCategory_DuplicateItem () {
			return new() {
				ID					= ID,
				Name				= Name,
			};
		}
	}
	public class LiteratureGenre_Item: IdName_Item {
			[Newtonsoft.Json.JsonProperty						( Order = -2147483646 )]
		public	Guid				CategoryId						{ get; set; }
		public	LiteratureGenre_Item LiteratureGenre_DuplicateItem () {
			return new() {
				ID					= ID,
				Name				= Name,
				CategoryId			= CategoryId,
			};
		}
	}
	public class BookPublisher_Item: IdName_Item {
		public	BookPublisher_Item	BookPublisher_DuplicateItem () {
			return new() {
				ID					= ID,
				Name				= Name,
			};
		}
	}
	public class BookSeries_Item: IdName_Item {
			[Newtonsoft.Json.JsonProperty						( Order = -2147483646 )]
		public	int?				BookCount						{ get; set; }
		public	BookSeries_Item		BookSeries_DuplicateItem () {
			return new() {
				ID					= ID,
				Name				= Name,
				BookCount			= BookCount,
			};
		}
	}
}
namespace BookRegistry.Client.DB {
	public class BookSaving_Input: ApiArgumentsBase {
		public	string?				ISBN							{ get; set; }
		public	string				Name							{ get; set; }
		public	int?				ReleaseYear						{ get; set; }
		public	string?				Description						{ get; set; }
		public	Guid				AuthorId						{ get; set; }
		public	Guid				PublisherId						{ get; set; }
		public	Guid				SeriesId						{ get; set; }
		public	Guid				CategoryId						{ get; set; }
		public	Guid				GenreId							{ get; set; }
	}
}
namespace BookRegistry.Client.DB {
	public class AddBook_Input: BookSaving_Input {
			[Newtonsoft.Json.JsonProperty						(Order = 1)]
		public	Guid?				ID								{ get; set; }
	}
}
namespace BookRegistry.Client.DB {
	public class ServiceUser_Info: ResultSetItemBase {
		public	string				LoginName						{ get; set; }
		public	DateTime			RegistrationUtc					{ get; set; }
		public	string				Initials						{ get; set; }
		public	string				FirstName						{ get; set; }
		public	string				SecondName						{ get; set; }
		public	string				LastName						{ get; set; }
		public	bool				IsAdministrator					{ get; set; }
		public	bool				IsActiveUser					{ get; set; }
		public	DateTime			RegistrationDate () {
			return	RegistrationUtc.ToLocalTime ();
		}
		public	ServiceUser_Info	ServiceUser_DuplicateInfo () {
			return new() {
				LoginName			= LoginName,
				RegistrationUtc		= RegistrationUtc,
				Initials			= Initials,
				FirstName			= FirstName,
				SecondName			= SecondName,
				LastName			= LastName,
				IsAdministrator		= IsAdministrator,
				IsActiveUser		= IsActiveUser,
			};
		}
	}
}
namespace BookRegistry.Client.DB {
	public class SelectBooks_Input: ApiArgumentsBase {
		public	string?				NamePart						{ get; set; }
		public	string?				ISBNPart						{ get; set; }
		public	Guid?				AuthorId						{ get; set; }
		public	Guid?				CategoryId						{ get; set; }
		public	Guid?				GenreId							{ get; set; }
		public	Guid?				PublisherId						{ get; set; }
		public	Guid?				SeriesId						{ get; set; }
		public	int?				ReleaseYear_From				{ get; set; }
		public	int?				ReleaseYear_To					{ get; set; }
		public	string?				SortingKey						{ get; set; }
	}
	public class SelectBooks_Item: ResultSetItemBase {
		public	Guid				ID								{ get; set; }
		public	string				Name							{ get; set; }
		public	string?				ISBN							{ get; set; }
		public	int?				ReleaseYear						{ get; set; }
		public	string?				Description						{ get; set; }
		public	Guid				AuthorId						{ get; set; }
		public	string				AuthorName						{ get; set; }
		public	Guid				PublisherId						{ get; set; }
		public	string				PublisherName					{ get; set; }
		public	Guid				SeriesId						{ get; set; }
		public	string				SeriesName						{ get; set; }
		public	Guid				CategoryId						{ get; set; }
		public	string				CategoryName					{ get; set; }
		public	Guid				GenreId							{ get; set; }
		public	string				GenreName						{ get; set; }
		public	SelectBooks_Item	SelectBooks_DuplicateItem () {
			return new() {
				ID					= ID,
				Name				= Name,
				ISBN				= ISBN,
				ReleaseYear			= ReleaseYear,
				Description			= Description,
				AuthorId			= AuthorId,
				AuthorName			= AuthorName,
				CategoryId			= CategoryId,
				CategoryName		= CategoryName,
				GenreId				= GenreId,
				GenreName			= GenreName,
				PublisherId			= PublisherId,
				PublisherName		= PublisherName,
				SeriesId			= SeriesId,
				SeriesName			= SeriesName,
			};
		}
	}
}
namespace BookRegistry.Client.DB {
	public class UpdateBook_Input: BookSaving_Input {
			[Newtonsoft.Json.JsonProperty						(Order = 1)]
		public	Guid				ID								{ get; set; }
	}
}
namespace BookRegistry.Client.Components {
	public partial class BookCard: AComponent {
		protected ElementReference?			DescriptionTEXTAREA;
		protected AEditBox					BookNameEdit;
		protected AEditBox					ISBNEdit;
		protected AEditBox					ReleaseYearEdit;
		protected ADropDownList_IdName		AuthorDDL;
		protected ADropDownList_IdName		CategoryDDL;
		protected ADropDownList_IdName		GenreDDL;
		protected ADropDownList_IdName		PublisherDDL;
		protected ADropDownList_IdName		SeriesDDL;
		protected AButton					ApplyButton;
		protected AButton					ShowErrorsButton;
		protected AErrorList				ErrorList;
 	protected override	void OnDispose () {
		if ( ApplyButton		!= null )
			ApplyButton.On_Click -= ApplyButton_OnClick;
		if ( ShowErrorsButton	!= null )
			ShowErrorsButton.On_Click-= ShowErrorsButton_OnClick;
		base.OnDispose ();
	}
 	protected override	void OnInitialized () {
		base.OnInitialized ();
	}
 	protected override	void OnAfterRender (bool firstRender) {
		if ( firstRender ) {
			ApplyButton.On_Click		+= ApplyButton_OnClick;
			ShowErrorsButton.On_Click	+= ShowErrorsButton_OnClick;
		}
		base.OnAfterRender (firstRender);
	}
 	protected override	void On_Load () {
		#region INITIALIZE BOOKCARD ERRORPROPERTYNAMES ...
		BookCardItem.PropertyNames_BookCard_InputEditBoxNames_Init ();
		#endregion
		#region RESETTING DATA-BOUND CONTROLS ...
		AuthorDDL					.ClearList ();
		CategoryDDL					.ClearList ();
		GenreDDL					.ClearList ();
		PublisherDDL				.ClearList ();
		SeriesDDL					.ClearList ();
		BookNameEdit				.ClearText ();
		ISBNEdit					.ClearText ();
		ReleaseYearEdit				.ClearText ();
		ErrorList					.ClearList () ;
		#endregion
	}
 	protected async override Task On_AfterLoad_A () {
		#region RESETTING DATA-BOUND CONTROLS ...
		await AuthorDDL				.FillBy_TableType_A (   LocalComponentStore.TT_Authors);
		await CategoryDDL			.FillBy_TableType_A (   LocalComponentStore.TT_Categories);
		await GenreDDL				.FillBy_TableType_A (   LocalComponentStore.TT_Genres);
		await PublisherDDL			.FillBy_TableType_A (   LocalComponentStore.TT_Publishers);
		await SeriesDDL				.FillBy_TableType_A (   LocalComponentStore.TT_Series);
		if ( null != Item_DTO ) {
			BookNameEdit.Text		=	Item_DTO.Name.ToString ();
			ISBNEdit.Text			=	Item_DTO.ISBN?.ToString ();
			ReleaseYearEdit.Text	=	Item_DTO.ReleaseYear.ToString ();
			AuthorDDL				.SelectItemByValue (Item_DTO.AuthorId);
			CategoryDDL				.SelectItemByValue (Item_DTO.CategoryId);
			GenreDDL				.SelectItemByValue (Item_DTO.GenreId);
			PublisherDDL			.SelectItemByValue (Item_DTO.PublisherId);
			SeriesDDL				.SelectItemByValue (Item_DTO.SeriesId);
		}
		#endregion
	}
 	protected override	void BuildRenderTree (RenderTreeBuilder __builder) {
		__builder.OpenElement(0, "table");
		__builder.AddAttribute(1, "id", "BookCard");
		__builder.AddAttribute(2, "style", "width: 100%;");
		__builder.AddAttribute(3, "onkeypress", "return (event.keyCode!=13);");
		__builder.AddContent(4, "\r\n\t\t");
		__builder.OpenElement(5, "tbody");
		__builder.AddContent(6, "\r\n \t\t");
		__builder.OpenElement(7, "tr");
		__builder.AddContent(8, "\r\n\t\t");
		__builder.OpenElement(9, "td");
		__builder.AddAttribute(10, "class", "TD_CaptionText");
		__builder.AddAttribute(12, "align", "CENTER");
		__builder.AddAttribute(13, "valign", "MIDDLE");
		__builder.AddAttribute(14, "colspan", "2");

__builder.AddContent(11, Caption);

		__builder.CloseElement();
		__builder.AddContent(15, "\r\n\t\t");
		__builder.CloseElement();
		__builder.AddContent(16, "\r\n\t\t\r\n\t\t");
		__builder.OpenElement(17, "tr");
		__builder.AddContent(18, "\r\n\t\t");
		__builder.OpenElement(19, "td");
		__builder.AddAttribute(20, "id", "TD_LeftPane");
		__builder.AddContent(21, "\r\n\t\t\t\t");

__builder.OpenComponent<AEditBox> (22);
__builder.AddAttribute(24, "ElementName", "BookName");
__builder.AddAttribute(25, "Style", "Width: 100%;");
__builder.AddAttribute(26, "TabIndex", 100);
__builder.AddAttribute(27, "PointerHelpText", Texts.PH_EditBox_BookName);
__builder.AddAttribute(28, "PlaceholderText", Texts.PH_BookName);
__builder.AddAttribute(29, "CaptionText", Texts.CM_BookName);
__builder.AddAttribute(30, "PointerHelpXPos", Helper.PadString($"{Layout.Left.ToString ()}% ", 4));
__builder.AddAttribute(31, "PointerHelpYPos", Helper.PadString($"{1* Layout.Bottom_ROW_HEIGHT}", 4));
__builder.AddAttribute(32, "LayoutTopRight", Layout.TopRight);
__builder.AddAttribute(33, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(34, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddAttribute(35, "OnEnterKeyDown", new System.Func<System.Threading.Tasks.Task>(async () => await BookNameEdit_OnEnterKeyDown_A () ));
__builder.AddComponentReferenceCapture(23, (__value) => {
BookNameEdit = (AEditBox)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(36, "\r\n\r\n\t\t\t\t");

__builder.OpenComponent<ADropDownList_IdName>(37);
__builder.AddAttribute(39, "ElementName", "AuthorDDL");
__builder.AddAttribute(40, "Style", "Width: 100%;");
__builder.AddAttribute(41, "TabIndex", 101);
__builder.AddAttribute(42, "PointerHelpText", Texts.PH_BookAuthorSelect);
__builder.AddAttribute(43, "PlaceholderText", Texts.PH_BookAuthor);
__builder.AddAttribute(44, "CaptionText", Texts.CM_BookAuthor);
__builder.AddAttribute(45, "PointerHelpXPos", Helper.PadString($"{Layout.Left.ToString ()}% ", 4));
__builder.AddAttribute(46, "PointerHelpYPos", Helper.PadString($"{4* Layout.Bottom_ROW_HEIGHT}", 4));
__builder.AddAttribute(47, "LayoutTopRight", Layout.BottomLeft);
__builder.AddAttribute(48, "ValueBinding", Item_DTO?.AuthorId ?? Guid.Empty);
__builder.AddAttribute(49, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(50, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddComponentReferenceCapture(38, (__value) => {
AuthorDDL = (ADropDownList_IdName)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(51, "\r\n\r\n\t\t\t\t");

__builder.OpenComponent<ADropDownList_IdName>(52);
__builder.AddAttribute(54, "ElementName", "CategoryDDL");
__builder.AddAttribute(55, "Style", "Width: 100%;");
__builder.AddAttribute(56, "TabIndex", 102);
__builder.AddAttribute(57, "PointerHelpText", Texts.PH_BookCategorySelect);
__builder.AddAttribute(58, "PlaceholderText", Texts.PH_BookCategory);
__builder.AddAttribute(59, "CaptionText", Texts.CM_BookCategory);
__builder.AddAttribute(60, "PointerHelpXPos", Helper.PadString($"{Layout.Left.ToString ()}% ", 4));
__builder.AddAttribute(61, "PointerHelpYPos", Helper.PadString($"{6* Layout.Bottom_ROW_HEIGHT}", 4));
__builder.AddAttribute(62, "LayoutTopRight", Layout.BottomLeft);
__builder.AddAttribute(63, "ValueBinding", Item_DTO?.CategoryId ?? Guid.Empty);
__builder.AddAttribute(64, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(65, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddComponentReferenceCapture(53, (__value) => {
CategoryDDL = (ADropDownList_IdName)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(66, "\r\n\r\n\t\t");

__builder.OpenComponent<AEditBox>    (72);
__builder.AddAttribute(74, "ElementName", "ISBN");
__builder.AddAttribute(75, "Style", "Width: 100%;");
__builder.AddAttribute(76, "TabIndex", 110);
__builder.AddAttribute(77, "PointerHelpText", Texts.PH_EditBox_BookISBN);
__builder.AddAttribute(78, "PlaceholderText", Texts.PH_Book_ISBN);
__builder.AddAttribute(79, "CaptionText", Texts.CM_BookISBN);
__builder.AddAttribute(80, "PointerHelpXPos", Helper.PadString($"{Layout.Left.ToString ()}% ", 4));
__builder.AddAttribute(81, "PointerHelpYPos", Helper.PadString($"{8* Layout.Bottom_ROW_HEIGHT}", 4));
__builder.AddAttribute(82, "LayoutTopRight", Layout.BottomRight);
__builder.AddAttribute(83, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(84, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddComponentReferenceCapture(73, (__value) => {
ISBNEdit = (AEditBox)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(85, "\r\n\r\n\t\t\t\t");

__builder.OpenComponent<AEditBox>    (86);
__builder.AddAttribute(88, "ElementName", "ReleaseYear");
__builder.AddAttribute(89, "Style", "Width: 100%;");
__builder.AddAttribute(90, "TabIndex", 120);
__builder.AddAttribute(91, "PointerHelpText", Texts.PH_EditBox_BookReleaseYear);
__builder.AddAttribute(92, "PlaceholderText", Texts.PH_Book_ReleaseYear);
__builder.AddAttribute(93, "CaptionText", Texts.CM_BookReleaseYear);
__builder.AddAttribute(94, "PointerHelpXPos", Helper.PadString($"{Layout.Left.ToString ()}% ", 4));
__builder.AddAttribute(95, "PointerHelpYPos", Helper.PadString($"{10* Layout.Bottom_ROW_HEIGHT}", 4));
__builder.AddAttribute(96, "LayoutTopRight", Layout.BottomRight);
__builder.AddAttribute(97, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(98, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddComponentReferenceCapture(87, (__value) => {
ReleaseYearEdit = (AEditBox)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(99, "\r\n\r\n\t\t\t\t");

__builder.OpenComponent<ADropDownList_IdName>(100);
__builder.AddAttribute(102, "ElementName", "PublisherDDL");
__builder.AddAttribute(103, "Style", "Width: 100%;");
__builder.AddAttribute(104, "TabIndex", 130);
__builder.AddAttribute(105, "PointerHelpText", Texts.PH_BookPublisherSelect);
__builder.AddAttribute(106, "PlaceholderText", Texts.PH_BookPublisher);
__builder.AddAttribute(107, "CaptionText", Texts.CM_BookPublisher);
__builder.AddAttribute(108, "PointerHelpXPos", Helper.PadString($"{Layout.Left.ToString ()}% ", 4));
__builder.AddAttribute(109, "PointerHelpYPos", Helper.PadString($"{12* Layout.Bottom_ROW_HEIGHT}", 4));
__builder.AddAttribute(110, "LayoutTopRight", Layout.BottomLeft);
__builder.AddAttribute(111, "ValueBinding", Item_DTO?.PublisherId ?? Guid.Empty);
__builder.AddAttribute(112, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(113, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddComponentReferenceCapture(101, (__value) => {
PublisherDDL = (ADropDownList_IdName)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(114, "\r\n\r\n\t\t\t\t");

__builder.OpenComponent<ADropDownList_IdName>(115);
__builder.AddAttribute(117, "ElementName", "SeriesDDL");
__builder.AddAttribute(118, "Style", "Width: 100%;");
__builder.AddAttribute(119, "TabIndex", 140);
__builder.AddAttribute(120, "PointerHelpText", Texts.PH_BookSeriesSelect);
__builder.AddAttribute(121, "PlaceholderText", Texts.PH_BookSeries);
__builder.AddAttribute(122, "CaptionText", Texts.CM_BookSeries);
__builder.AddAttribute(123, "PointerHelpXPos", Helper.PadString($"{Layout.Left.ToString ()}% ", 4));
__builder.AddAttribute(124, "PointerHelpYPos", Helper.PadString($"{14* Layout.Bottom_ROW_HEIGHT}", 4));
__builder.AddAttribute(125, "LayoutTopRight", Layout.BottomRight);
__builder.AddAttribute(126, "ValueBinding", Item_DTO?.SeriesId ?? Guid.Empty);
__builder.AddAttribute(127, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(128, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddComponentReferenceCapture(116, (__value) => {
SeriesDDL = (ADropDownList_IdName)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(129, "\r\n\t\t\t\r\n\t\t\t\t");

__builder.OpenComponent<ADropDownList_IdName>(130);
__builder.AddAttribute(132, "ElementName", "GenreDDL");
__builder.AddAttribute(133, "Style", "Width: 100%;");
__builder.AddAttribute(134, "TabIndex", 150);
__builder.AddAttribute(135, "PointerHelpText", Texts.PH_BookGenreSelect);
__builder.AddAttribute(136, "PlaceholderText", Texts.PH_BookGenre);
__builder.AddAttribute(137, "CaptionText", Texts.CM_BookGenre);
__builder.AddAttribute(138, "PointerHelpXPos", Helper.PadString($"{Layout.Left.ToString ()}% ", 4));
__builder.AddAttribute(139, "PointerHelpYPos", Helper.PadString($"{16* Layout.Bottom_ROW_HEIGHT}", 4));
__builder.AddAttribute(140, "LayoutTopRight", Layout.BottomLeft);
__builder.AddAttribute(141, "ValueBinding", Item_DTO?.GenreId ?? Guid.Empty);
__builder.AddAttribute(142, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(143, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddComponentReferenceCapture(131, (__value) => {
GenreDDL = (ADropDownList_IdName)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(144, "\r\n\t\t");
		__builder.CloseElement();
		__builder.AddContent(145, "\r\n\t\t\r\n\t\t");
		__builder.OpenElement(146, "td");
		__builder.AddAttribute(147, "id", "TD_RightPane");
		__builder.AddContent(148, "\r\n\t\t\t\t");
		__builder.OpenElement(149, "p");
		__builder.AddContent(150, Texts.CM_BookDescription);
		__builder.CloseElement();
		__builder.AddContent(151, "\r\n\t\t\t\t");
		__builder.OpenElement(152, "textarea");
		__builder.AddAttribute(153, "rows", AEditBox.GetRows (155, Layout.Bottom_ROW_HEIGHT));
		__builder.AddAttribute(154, "cols", "40");
		__builder.AddAttribute(155, "placeholder", Texts.PH_BookDescription);
		__builder.AddAttribute(156, "onkeydown", "return (event.keyCode!=13);");
		__builder.AddAttribute(157, "maxlength", AEditBox.GetChars_MaxCount (155, Layout.Bottom_ROW_HEIGHT));
		__builder.AddAttribute(158, "wrap", "Hard");
		__builder.AddAttribute(159, "style", "resize: none;");
		__builder.AddAttribute(160, "tabindex", "160");
		__builder.AddAttribute(202, "value", Item_DTO?.Description);
		__builder.AddAttribute(203, "onchange", EventCallback.Factory.CreateBinder (this, __value => { if ( null != Item_DTO ) Item_DTO.Description = __value; }, Item_DTO?.Description));
		__builder.AddElementReferenceCapture(204, (__value) => {
DescriptionTEXTAREA = __value;
		}
		);
		__builder.AddContent(161, "\r\n");
		__builder.AddContent(162, "\t\t\t\t\t");
		__builder.CloseElement();
		__builder.AddContent(163, "\r\n\r\n\t\t\t\t");

__builder.OpenComponent<AOkResetControl>  (164);
__builder.AddAttribute(166, "Style", "Width: 100%; ");
__builder.AddAttribute(167, "TabIndex", 170);
__builder.AddAttribute(168, "PointerHelpText", Texts.PH_OkApplyIconButton);
__builder.AddAttribute(169, "TargetPageName", Texts.PH_ApplyButton);
__builder.AddAttribute(170, "TargetPageLabel", "Book card");
__builder.AddAttribute(171, "PointerHelpXPos", Helper.PadString($"{Layout.Left.ToString ()}% ", 4));
__builder.AddAttribute(172, "PointerHelpYPos", Helper.PadString($"{18* Layout.Bottom_ROW_HEIGHT}", 4));
__builder.AddAttribute(173, "LayoutTopRight", Layout.BottomLeft);
__builder.AddAttribute(174, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(175, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddAttribute(176, "OnOkButton_Click", new System.Func<System.Threading.Tasks.Task<System.Boolean>>(async () => await ApplyButton_OnClick_A ()));
__builder.AddComponentReferenceCapture(165, (__value) => {
ApplyButton = (AButton)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(177, "\r\n\r\n\t\t\t\t");

__builder.OpenComponent<AButton>  (178);
__builder.AddAttribute(180, "ElementName", "ShowErrors");
__builder.AddAttribute(181, "Style", "Width: 100%;");
__builder.AddAttribute(182, "LayoutTopRight", Layout.BottomRight);
__builder.AddAttribute(183, "TabIndex", 180);
__builder.AddAttribute(184, "PointerHelpText", Texts.PH_ShowErrorsButton);
__builder.AddAttribute(185, "Text", Texts.BT_ShowErrors);
__builder.AddAttribute(186, "PointerHelpXPos", Helper.PadString($"{Layout.Left.ToString ()}% ", 4));
__builder.AddAttribute(187, "PointerHelpYPos", Helper.PadString($"{20* Layout.Bottom_ROW_HEIGHT}", 4));
__builder.AddAttribute(188, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(189, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddComponentReferenceCapture(179, (__value) => {
ShowErrorsButton = (AButton)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(190, "\r\n\r\n\t\t\t\t");

__builder.OpenComponent<AErrorList>(191);
__builder.AddAttribute(193, "PointerHelpText", Texts.PH_ErrorList);
__builder.AddAttribute(194, "LayoutTopRight", Layout.BottomRight);
__builder.AddAttribute(195, "Left", new System.Func<System.Int32>(() => Layout.Left));
__builder.AddAttribute(196, "Width", new System.Func<System.Int32>(() => Layout.Width));
__builder.AddAttribute(197, "MaximalHeight", 155*Layout.Bottom_ROW_HEIGHT);
__builder.AddComponentReferenceCapture(192, (__value) => {
ErrorList = (AErrorList)__value;
}
);
__builder.CloseComponent();

		__builder.AddContent(198, "\r\n\t\t\t");
		__builder.CloseElement();
		__builder.AddContent(199, "\r\n\t\t");
		__builder.CloseElement();
		__builder.AddContent(200, "\r\n\r\n\t");
		__builder.CloseElement();
		__builder.AddContent(201, "\r\n");
		__builder.CloseElement();
	}
	}
}
