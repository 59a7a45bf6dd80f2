/*
 * Renders the about page as a hand-written render tree: a test button that raises a wrapped
 * exception, static descriptive markup, a contents list, four numbered blocks and a table of
 * assembly properties. Two static helpers build raw HTML strings, returned as MarkupString, for
 * each block header and each table row, and BuildRenderTree inserts them with AddContent so Blazor
 * emits them as markup rather than as text. The contents list and the block headers share the same
 * four element ids and the same title fields, and each header links to its neighbours, so the ids
 * passed in BuildRenderTree must stay consistent with each other. Any exception during rendering
 * is passed to ProcessRenderingError.
 */
namespace BookRegistry.Client.Pages
   { using System;
     using System.Linq;
     using System.Text;
     using Microsoft.AspNetCore.Components;
     using Microsoft.AspNetCore.Components.Rendering;
     using TELRENEX;
     using CommonHelpers.WASM;
     using BookRegistry.Client.Shared;

   [Route("/about")]
   public class AboutPage : APageComponent
      { protected readonly string BlockTitle_Internals      = "WASM-client internals, code packing (client/server) etc",
                                  BlockTitle_AtServerSide   = "At server-side",
                                  BlockTitle_InsideDatabase = "Inside database (enhanced SQL-code as “soft-paft” of Web-service)",
                                  BlockTitle_Resume         = "Resume";

        /// <summary>
        /// Both load-time steps are handed to go as one delegate and run in this order: the UI
        /// settings are applied first, then the background-focus flag is set.
        /// </summary>
        protected override void On_Load() =>
           go(delegate { AboutMI.ApplyToUI();
                         DeferredFocusBackground = true;
                       }); // On_Load

        /// <summary>
        /// Wraps a thrown exception as inner of a second one, so the error handler has a two-level
        /// chain to display; the chain goes to ProcessRenderingError, which leads to the error page.
        /// </summary>
        private void UnhandledExceptionButton_OnClick() =>
            GO(delegate { try { throw new ApplicationException("Test error #1 has been thrown."); }
                          catch (Exception e)
                              { UComponentBase.ProcessRenderingError(GetType(), new ApplicationException("Test error #2 has been thrown.", e), true); } // local
                        }); // UnhandledExceptionButton_OnClick


        /// <summary>
        /// Shorthand overload that passes a null sub-level. The main overload turns it into -1,
        /// which reaches the switch's default branch and the level-1 sub-title classes. All four
        /// calls in BuildRenderTree use the main overload with level 0.
        /// </summary>
        static MarkupString BlockTitleHRef(string blockNoStr, string id, string href, string caption,
                                           string upperBlockId = null, string lowerBlockId = null)
           => BlockTitleHRef(blockNoStr, null, id, href, caption, upperBlockId, lowerBlockId);

        /// <summary>
        /// Builds one block header as an HTML string: a paragraph holding the block number, an
        /// anchor whose id is the scroll target for the contents list and for neighbouring headers,
        /// and two small navigation links. The up link targets upperBlockId, or the page top when
        /// that is null, and the down link targets lowerBlockId, or the page bottom. Example: block
        /// II is called with upper "about_pg_InternalsA" and lower "about_pg_InsideDatabase", so
        /// both links scroll to neighbours, while block IV gets a null lower id and its down link
        /// goes to the page bottom.
        /// </summary>
        static MarkupString BlockTitleHRef(string blockNoStr, int? subTitleLevel, string id, string href, string caption,
                                           string upperBlockId = null, string lowerBlockId = null)
           { StringBuilder sb = new();
             string spanClass_1, aClass_1;
             // A null level becomes -1, which no switch case names, so it shares the default
             // branch with level 1.
             int level = subTitleLevel ?? -1;

                // Levels are checked with HOps.IsBetween against -1 and 2 before any markup is
                // built, so a rejected level throws ArgumentException naming subTitleLevel instead
                // of producing a header.
                if (!HOps.IsBetween(level, -1, 2))
                   throw new ArgumentException($@"Incorrect value for block-title sublevel: {subTitleLevel}.", nameof(subTitleLevel));

                // Only 0 and 2 get their own classes: 0 is the top-level block title used on this
                // page and 2 is the deeper sub-title. Every other accepted level, including -1
                // from null and 1, gets the level-1 sub-title classes.
                switch (level)
                      { case 0: spanClass_1 = "page_BlockTitleNumberSPAN";         aClass_1 = "page_BlockTitleA"; break;
                        case 2: spanClass_1 = "page_BlockSubTitleNumberSPAN_2";    aClass_1 = "page_BlockSubTitleA_2"; break;
                        default:spanClass_1 = "page_BlockSubTitleNumberSPAN_1";    aClass_1 = "page_BlockSubTitleA_1"; break;
                      } // switch

             sb.Append(@"<p class=""bigSpacingP"">");
             // The block number sits in its own span ahead of a non-breaking space, which keeps it
             // on the same line as the title anchor.
             sb.Append(@"<span class=""" + spanClass_1 + @""">" + blockNoStr + @"</span>");
             sb.Append(@"&nbsp;");
             // id, href and caption are concatenated exactly as given, so they must already be
             // valid inside an attribute or as HTML content. The same id is repeated in the
             // onclick call, so a click scrolls to this very anchor.
             sb.Append(@"<a id=""" + id + @""" class=""" + aClass_1 + @""" href=""" + href + @""" ");
             sb.Append(@"title=""Sctoll-to (up-align)"" ");
             // The onclick result is returned to the browser. When HRef_ScrollToId returns false,
             // the default jump to the href fragment is cancelled; otherwise the fragment
             // navigation also happens.
             sb.Append(@"onclick=""return HRef_ScrollToId('" + id + @"')"">");
             sb.Append(@caption);
             sb.Append(@"</a>");
             // The line break places the two navigation links below the title.
             sb.Append(@"<br>");

                // Up link: with a neighbour id it scrolls to that block, and without one it
                // scrolls to the page top. The two variants also differ in href fragment, tooltip,
                // glyph and glyph span class.
                if (upperBlockId != null)
                   { sb.Append(@"<span class=""symbolic_faint_text"">[</span>");
                     // tabindex -1 keeps these helper links out of the sequential Tab order, so
                     // keyboard users tab past them.
                     sb.Append(@"<a href=""#to_upper_block"" title=""Scroll to upper block"" tabindex=""-1"" ");
                     // On focus, the neighbour variant passes this header's id to
                     // HRef_EscapeFocus, whereas the page-top variant calls it with no argument.
                     sb.Append(@"onfocus=""HRef_EscapeFocus('" + id + @"')""");
                     // Scrolling to a neighbour goes through the deferred scroll helper, unlike
                     // the title anchor, which calls HRef_ScrollToId directly.
                     sb.Append(@"onclick=""return HRef_DeferredScrollToId('" + upperBlockId + @"')"">&nbsp;&nbsp;&nbsp;");
                     sb.Append(@"<span class=""symbolic_bold_text"">&#x21E1;</span>&nbsp;&nbsp;&nbsp;</a>");
                     sb.Append(@"<span class=""symbolic_faint_text"">]</span>");
                   }
                  else
                   { sb.Append(@"<span class=""symbolic_faint_text"">[</span>");
                     sb.Append(@"<a href=""#to_page_top"" title=""Scroll to page-top"" tabindex=""-1"" ");
                     sb.Append(@"onfocus=""HRef_EscapeFocus()""");
                     sb.Append(@"onclick=""return HRef_DeferredScrollToPageTop()"">&nbsp;&nbsp;&nbsp;");
                     sb.Append(@"<span class=""symbolic_text"">&#x21D1;</span>&nbsp;&nbsp;&nbsp;</a>");
                     sb.Append(@"<span class=""symbolic_faint_text"">]</span>");
                   } // else ..upperBlockId==null

                // The down link mirrors the up link: a non-null lowerBlockId selects the neighbour
                // variant, and null falls back to the page bottom.
                if (lowerBlockId != null)
                   { sb.Append(@"<span class=""symbolic_faint_text"">[</span>");
                     sb.Append(@"<a href=""#to_lower_block"" title=""Scroll to lower block"" tabindex=""-1"" ");
                     sb.Append(@"onfocus=""HRef_EscapeFocus('" + id + @"')""");
                     sb.Append(@"onclick=""return HRef_DeferredScrollToId('" + lowerBlockId + @"')"">&nbsp;&nbsp;&nbsp;");
                     sb.Append(@"<span class=""symbolic_bold_text"">&#x21E3;</span>&nbsp;&nbsp;&nbsp;</a>");
                     sb.Append(@"<span class=""symbolic_faint_text"">]</span>");
                   }
                  else
                   { sb.Append(@"<span class=""symbolic_faint_text"">[</span>");
                     sb.Append(@"<a href=""#to_page_bottom"" title=""Scroll to page-bottom"" tabindex=""-1"" ");
                     sb.Append(@"onfocus=""HRef_EscapeFocus()""");
                     sb.Append(@"onclick=""return HRef_DeferredScrollToPageBottom()"">&nbsp;&nbsp;&nbsp;");
                     sb.Append(@"<span class=""symbolic_text"">&#x21D3;</span>&nbsp;&nbsp;&nbsp;</a>");
                     sb.Append(@"<span class=""symbolic_faint_text"">]</span>");
                   } // else ..lowerBlockId==null

             sb.Append(@"</p>");
             // The cast to MarkupString makes Blazor insert the string as raw HTML instead of
             // escaped text.
             return (MarkupString)sb.ToString();
           } // BlockTitleHRef


        /// <summary>
        /// Builds one three-cell table row: the name, an empty separator cell and the value. A null
        /// value leaves the value cell empty, and with boldValue the value is wrapped in b tags; in
        /// this page the assembly-name row is the only one rendered bold. The name is appended
        /// verbatim.
        /// </summary>
        static MarkupString PropertyTR(string name, string value, bool boldValue = false)
           { StringBuilder sb = new ();
             sb.Append(@"<tr>");
             sb.Append(@"<td class=""propertyNameTD"">");
             sb.Append(@name);
             sb.Append(@"</td>");
             sb.Append(@"<td class=""propertySeparatorTD""></td>");
             sb.Append(@"<td class=""propertyValueTD"">");
             if (boldValue) sb.Append(@"<b>");
             if (value != null) sb.Append(@value);
             if (boldValue) sb.Append(@"</b>");
             sb.Append(@"</td>");
             // AppendLine ends each row with a newline, so consecutive rows sit on separate lines
             // in the emitted markup.
             sb.AppendLine(@"</tr>");
             return (MarkupString)sb.ToString();
           } // PropertyTR


        /// <summary>
        /// The numbers passed to each builder call are fixed sequence numbers that Blazor uses to
        /// diff successive renders. They must stay literal and unique within this method, so a
        /// newly inserted node needs a new number rather than one computed at runtime. The whole
        /// tree is built inside try, and any failure is handed to ProcessRenderingError with this
        /// page's type instead of being rethrown here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
           { try
                { builder.OpenElement(0, "div");
                     builder.AddAttribute(1, "style", "float: right");
                     builder.AddMarkupContent(2, "<span style=\"color: Red; font-size: x-large; vertical-align: middle\">&#x21AF;</span>\r\n   ");
                     // AButton receives its parameters as attributes: tooltip, an extra CSS class,
                     // Focusable false, the click handler cast to Action, and the caption as a
                     // ChildContent fragment. That fragment uses its own builder, so its sequence
                     // number 9 is scoped to that child builder.
                     builder.OpenComponent<AButton>(3);
                        builder.AddAttribute(4, "Title", "Unhandled exception test");
                        builder.AddAttribute(5, "Classes", "ml-1");
                        builder.AddAttribute(6, "Focusable", false);
                        builder.AddAttribute(7, "ON_Click", (Action)UnhandledExceptionButton_OnClick);
                        builder.AddAttribute(8, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(9, "Throw unexpected error")));
                     builder.CloseComponent();
                  builder.CloseElement();
                  builder.AddMarkupContent(10, "\r\n");

                  // Static markup fragments follow: the page title with an image, a contact block,
                  // an introductory paragraph and the heading of the contents list. Each is a
                  // single AddMarkupContent call, so its HTML is inserted unchanged.
                  builder.AddMarkupContent(11, "<p class=\"page_ImpressiveTitle\">\r\n   About <b>BookRegistry</b>-application (sample of DB-operation tool)\r\n   <img src=\"images/book_registry.png\" class=\"ml-1\"></p>\r\n");
                  builder.AddMarkupContent(12, "<div id=\"about_pg_ContactsDIV\"><div style=\"text-align: right\"><span class=\"about_pg_ContactsCaptionSPAN\">Author requisites (contacts):</span><br></div>\r\n   <div style=\"margin-top: 5px\"><span class=\"about_pg_AuthorRequisiteNameSPAN\">Author<b>:</b></span>\r\n         <b>Alex Sampleson</b><br>\r\n      <span class=\"about_pg_AuthorRequisiteNameSPAN\">E-Mail<b>:</b></span>\r\n         <a href=\"mailto:alex.sampleson@mail.example\" title=\"Mail-to\">alex.sampleson@mail.example</a><br>\r\n      <span class=\"about_pg_AuthorRequisiteNameSPAN\">Residence<b>:</b></span>\r\n         Sampletown, Exampleland\r\n   </div></div>\r\n");
                  builder.AddMarkupContent(13, "<p align=\"justify\"><b>BookRegistry</b>-program is a sample Web-application which is intended to probe <b>Blazor-WASM</b> framework\r\n   and to work out some generalized C#-cooperation: WASM-Blazor client (C#) versus Web-server in ASP.NetCore (C#),\r\n   plus necessary TypeScript for access to DOM. The purpose was to elaborate a multilingual support\r\n   (in programming languages) for traditional client-server functionality that should be accessible from Web-page\r\n   (so-called client-server app.engine for Web).\r\n</p>\r\n");
                  builder.AddMarkupContent(14, "<span class=\"page_ContentTitleSPAN mt-1\">Content:</span>\r\n");

                  // Contents list: each item is an anchor whose href fragment matches its header's
                  // href and whose onclick scrolls to that header's id. For example, the first
                  // item scrolls to 'about_pg_InternalsA', the id BlockTitleHRef later gives block
                  // I. Changing a block id therefore means changing it both here and in the
                  // matching BlockTitleHRef call.
                  builder.OpenElement(15, "ol");
                     builder.AddAttribute(16, "class", "primaryIndexOL");
                     builder.OpenElement(17, "li");
                        builder.OpenElement(18, "a");
                           builder.AddAttribute(19, "href", "#internals");
                           builder.AddAttribute(20, "title", "Sctoll to");
                           builder.AddAttribute(21, "onclick", "return HRef_ScrollToId('about_pg_InternalsA')");
                           builder.AddContent(22, BlockTitle_Internals);
                        builder.CloseElement();
                     builder.CloseElement();
                     builder.AddMarkupContent(23, "\r\n   ");
                     builder.OpenElement(24, "li");
                        builder.OpenElement(25, "a");
                           builder.AddAttribute(26, "href", "#at_server_side");
                           builder.AddAttribute(27, "title", "Sctoll to");
                           builder.AddAttribute(28, "onclick", "return HRef_ScrollToId('about_pg_AtServerSideA')");
                           builder.AddContent(29, BlockTitle_AtServerSide);
                        builder.CloseElement();
                     builder.CloseElement();
                     builder.AddMarkupContent(30, "\r\n   ");
                     builder.OpenElement(31, "li");
                        builder.OpenElement(32, "a");
                           builder.AddAttribute(33, "href", "#inside_database");
                           builder.AddAttribute(34, "title", "Sctoll to");
                           // Block III's id has no trailing A, unlike the other three. The onclick
                           // here uses the same spelling as its header, and the two must keep
                           // matching.
                           builder.AddAttribute(35, "onclick", "return HRef_ScrollToId('about_pg_InsideDatabase')");
                           builder.AddContent(36, BlockTitle_InsideDatabase);
                        builder.CloseElement();
                     builder.CloseElement();
                     builder.AddMarkupContent(37, "\r\n   ");
                     builder.OpenElement(38, "li");
                        builder.OpenElement(39, "a");
                           builder.AddAttribute(40, "href", "#resume");
                           builder.AddAttribute(41, "title", "Sctoll to");
                           builder.AddAttribute(42, "onclick", "return HRef_ScrollToId('about_pg_ResumeA')");
                           builder.AddContent(43, BlockTitle_Resume);
                        builder.CloseElement();
                     builder.CloseElement();
                  builder.CloseElement();

                  builder.AddContent(44, BlockTitleHRef("I.", 0, "about_pg_InternalsA", "#internals", BlockTitle_Internals, null, "about_pg_AtServerSideA"));
                  // Static prose for block I. These paragraphs carry no ids, so navigation lands
                  // only on the header anchors.
                  builder.AddMarkupContent(45, "<p class=\"littleSpacingP_J\">\r\n   SPA (<i><b>S</b>ingle <b>P</b>age <b>A</b>pplication</i>) is equipped with so-called <b><i>Brivomex</i></b>-layout,\r\n   which has been designed as SPA-container for clean internal SPA-navigation and possibility of explicit cancellation\r\n   (abandoment by user) of server request invocation. Such cancellable busy-operation is realized here as semi-blocking\r\n   visual procedure.\r\n</p>\r\n");
                  builder.AddMarkupContent(46, "<p class=\"littleSpacingP_J\"><b>Brivomex</b>-layout is implemented with help of <b>TypeScript</b> (there is C# API for Blazor-client; .NET-classes:\r\n   <b>TELRENEX.UBrivomex</b> and <b>TELRENEX.UBrivomexMI</b>). Brivomex HTML (layout elements in markup) was intentionally built\r\n   at topmost in <b>wwwroot</b>&#x2F;<b>index.html</b> (instead of Razor-file) — for the sake of sense presence of embedded SPA-enhancement,\r\n   as if it has been built-in into browser (for such perceptional effect).\r\n</p>\r\n");
                  builder.AddMarkupContent(47, "<p class=\"littleSpacingP_J\"><b>BookRegistry</b>-application consists of a set of modules (DLLs) and each side (client/server) has its own subset.<br>\r\n   This Blazor-based program (WASM-client) uses special error control technique for UI-access from C#.\r\n   This technique is based on extensive usage of corresponding exception guards in UI-message/event circuit.\r\n   This mechanism together with other helpers of visual character are packed into <b>TELRENEX</b> auxiliary library\r\n   (<b>TELRENEX.dll</b>-module; <b>TELRENEX</b>-namespace). Public types (lib.classes etc) has following name-patterns:\r\n   “<b><i>U…</i></b>” (prefixed) and “<b><i>…AFX</i></b>” (suffixed).<br>\r\n   Other app.-framework extensions are implemented in client-project, in <b>TELRENEX.App</b>-subfolder.<br>\r\n   In addition, this application uses its own modest component collection located in “<b>Client\\Shared</b>”-subfolder\r\n   (“<b><i>A…</i></b>”-classes).<br>\r\n   In folder “<b>SHARED\\$General.AFX</b>” there are extension classes for both sides: C#-client &#x2F; C#-server.<br>\r\n   (<b>AFX</b>-abbreviation means here <i><b>A</b>pplication <b>F</b>ramework <b>E</b>xtension</i>.)\r\n</p>\r\n");
                  builder.AddMarkupContent(48, "<p class=\"littleSpacingP\"><b>BookRegistry</b>-application is build with auxiliary base library <b><i>DotNetHelpers</i></b>\r\n   (set of libs with extensions of general runtime character), which is represented by following modules:<br>\r\n   – <b>CommonHelpers.WASM.dll</b> (at client-side);<br>\r\n   – <b>CommonHelpers.dll</b>+<b>CommonHelpers.2.dll</b>+<b>CommonHelpers.3.dll</b> (at server-side).\r\n</p>\r\n");
                  builder.AddMarkupContent(49, "<p class=\"littleSpacingP\"><u>Satellite library sources (<b>DotNetHelpers</b> base-lib.):</u><br>\r\n   – “HandicraftSDK\\DotNetHelpers\\Libraries\\.WASM\\<b>CommonHelpers.WASM</b>” (code-packages: <b><i>$Core</i></b>);<br>\r\n   – “HandicraftSDK\\DotNetHelpers\\Libraries\\.WIN32\\<b>CommonHelpers.*</b>” (code-packages:\r\n   <b><i>$Core</i></b>, <b><i>$Plus</i></b>, <b><i>$Console</i></b>, <b><i>$Data</i></b>, <b><i>$ORM</i></b>, …).\r\n</p>");

                  builder.AddContent(50, BlockTitleHRef("II.", 0, "about_pg_AtServerSideA", "#at_server_side", BlockTitle_AtServerSide, "about_pg_InternalsA", "about_pg_InsideDatabase"));
                  builder.AddMarkupContent(51, "<p class=\"littleSpacingP_J\">\r\n   On side of Web-server service code is separated into following two different parts:\r\n   “<b>solid-code</b>” (C#-controllers) and “<b>soft-code</b>” (procedural T-SQL).\r\n   In spite of any difficulties of such division, soft-code is very useful thing, because it may be corrected\r\n   on the fly, without need of server restart. Also the code may be changed by little pieces as opposed to solid C# EXE/DLL-recompilation.<br></p>\r\n");
                  builder.AddMarkupContent(52, "<p class=\"littleSpacingP_J\">\r\n   In <b>BookRegistry</b> Web-server each query to database is represented by two nearly-situated files of same base-name:\r\n   <b><i>&lt;NamedQuery&gt;</i>.sql</b> and <b><i>&lt;NamedQuery&gt;</i>.cs</b>. Such DB-query is visible not only for server-side C#,\r\n   but also exposes correspondent data-structures and/or error-statuses for C#-client (WASM app.).\r\n   Directives of conditional compilation are used intensively for the sake of flexibility\r\n   (instead of simple DLL-sharing by means of .NET-standard format).<br>\r\n   The project uses (intentionally) its own specially-made support for database access — extremely lightweight ORM to SP\r\n   and “traditional queries”, which sits directly on ADO.NET.\r\n</p>\r\n");
                  builder.AddMarkupContent(53, "<p class=\"littleSpacingP_J\">\r\n   Database data-models (structures) are normally declared only once in C# — simultaneously for server and client sides\r\n   (with some differences, that is achieved via conditional compilation).\r\n   This approach is used to form interaction API (Web-client—Web-server) with minimal involvement of usage of JSON-attributes for C#.\r\n   Exchangeable C# data-models are implemented as so-called self-checking objects, with strict property getters\r\n   applied to values, whose type (in C#) does not provide null. Such autonomous checking technique (C#-only)\r\n   is used to guarantee consistency of nulls.<br>\r\n   At client-side additional JSON-to-null checking is fired automatically by service invocation routine (in AFX) —\r\n   when response-object is received from server. It is realized as so-called “back-packing”-test (in AFX)\r\n   for the sake of null-checking (before access to response object properties from application writer client-code).\r\n</p>");

                  // Block III links up to block II and down to block IV.
                  builder.AddContent(54, BlockTitleHRef("III.", 0, "about_pg_InsideDatabase", "#inside_database", BlockTitle_InsideDatabase, "about_pg_AtServerSideA", "about_pg_ResumeA"));
                  builder.AddMarkupContent(55, "<p class=\"littleSpacingP_J\">\r\n   At DB-level — <b>Transact-SQL</b> is used for queries. SQL-code is maintained with help of <b><i>SQL-file technology</i></b> —\r\n   lightweight scripting&#x2F;command-line tools for Transact-SQL enhancement, which allows to organize SQL-project on base\r\n   of traditional file&#x2F;directory structure usage (for code-files), with corresponding code-translation: from SQL-files to SQL-database.<br>\r\n   In <b>BookRegistry</b>-application SQL-code is located in following folders:<br>\r\n   – “<b>SHARED\\$ClientServer\\!DB-queries (application SP)</b>”: top-level stored procedures;<br>\r\n   – “<b>SQL (DB-modelling)</b>”: base stored procedures, table creation, initial data filling, data deletion, table-structure removal etc.\r\n</p>\r\n");
                  builder.AddMarkupContent(56, "<p class=\"littleSpacingP\"><u><b>SQL-file technology</b> includes following components:</u><br>\r\n   – <b><i>$SqlTrans</i></b> command utility (SQL-file to DB translation, preprocessor etc; it is based on well-known <b>SQLCMD</b>-tool);<br>\r\n   – other CMD-utilities: <b><i>$SqlUplodad</i></b>, <b><i>$SqlToCsvExp</i></b> (<b><i>SqlToCsvExport.exe</i></b>), <b><i>$SqlCon</i></b>, <b><i>$SQL</i></b>;<br>\r\n   – <b><i>SQLAUX</i></b> scripting library (helper objects like SP, scalar/table-function, etc; import definitions, templates etc);<br>\r\n   – integration features (plugin/marco for <b>Far-Manager</b>, settings/instructions, etc);<br>\r\n   – miscellaneous templates and samples, illustration pictures etc.\r\n</p>");

                  builder.AddContent(57, BlockTitleHRef("IV.", 0, "about_pg_ResumeA", "#resume", BlockTitle_Resume, "about_pg_InsideDatabase", null));
                  builder.AddMarkupContent(58, "<p class=\"littleSpacingP_J\"><b>BookRegistry</b>-program together with its libraries (<b>TELRENEX.dll</b>, <b>DotNetHelpers</b>,\r\n   modest app.component lib. and other AFX-subfolders in application projects), — all this has been built/united\r\n   as minimal implementation of simple idea: to launch <u><b>Client-Server WASM-application</b> in <b>C#</b>, <b>TypeScript</b> and <b>T-SQL</b></u>.\r\n   <b>BookRegistry</b>-program (WASM-Blazor app.) is working example of this idea.<br>\r\n   (This minimal sample code-project was produced in <b>April 2020</b>.)\r\n</p>\r\n\r\n");
                  // Heading and table of assembly properties. The values are literal strings and
                  // are not read from the running assembly.
                  builder.AddMarkupContent(59, "<p class=\"bigSpacingP\"><span class=\"small_bold_text\">Main assembly properties (WASM):</span></p>\r\n");

                  builder.OpenElement(60, "table");
                     builder.AddAttribute(61, "class", "propertyTABLE");
                     // The header row is static markup. The body rows come from PropertyTR,
                     // separated by whitespace fragments that have their own sequence numbers.
                     builder.AddMarkupContent(62, "<thead><tr><th class=\"propertyNameTH\">Assembly attribute</th>\r\n         <th class=\"propertySeparatorTH\"></th>\r\n         <th class=\"propertyValueTH\">Value</th></tr></thead>\r\n   ");
                     builder.OpenElement(63, "tbody");
                        builder.AddContent(64, PropertyTR("Assembly (name)", "BookRegistry.Client", true));
                        builder.AddMarkupContent(65, "\r\n      ");
                        builder.AddContent(66, PropertyTR("Exe-module", "BookRegistry.Client.dll"));
                        builder.AddMarkupContent(67, "\r\n      ");
                        builder.AddContent(68, PropertyTR("Product", "BookRegistry application"));
                        builder.AddMarkupContent(69, "\r\n      ");
                        builder.AddContent(70, PropertyTR("Version", "2021.01.18.1"));
                        builder.AddMarkupContent(71, "\r\n      ");
                        builder.AddContent(72, PropertyTR("Configuration", "Debug"));
                        builder.AddMarkupContent(73, "\r\n      ");
                        builder.AddContent(74, PropertyTR("Target framework", "net5.0"));
                        builder.AddMarkupContent(75, "\r\n      ");
                        builder.AddContent(76, PropertyTR("Description", "Sample Web-application based on Blazor-WASM (Client)"));
                        builder.AddMarkupContent(77, "\r\n      ");
                        builder.AddContent(78, PropertyTR("Company", "Alex Sampleson"));
                        builder.AddMarkupContent(79, "\r\n      ");
                        builder.AddContent(80, PropertyTR("Authors", "Alex Sampleson"));
                        builder.AddMarkupContent(81, "\r\n      ");
                        builder.AddContent(82, PropertyTR("Copyright", "© Alex Sampleson, 2020"));
                        builder.AddMarkupContent(83, "\r\n      ");
                        builder.AddContent(84, PropertyTR("Public key token", "1fa2f5a4f1a747ec"));
                     builder.CloseElement();
                  builder.CloseElement();
                }
             catch (Exception e)
                { UComponentBase.ProcessRenderingError(GetType(), e, true); }
           } // BuildRenderTree
      }
}
