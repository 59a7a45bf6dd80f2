/*
 * The page fetches forecast summaries from the server with WebApi.FetchData_A and shows them as a
 * table; the two check boxes set the delay and error flags sent with the request. BuildRenderTree
 * captures the button and check box components into fields, OnAfterRender then hooks the button's
 * click once, and OnDispose unhooks it. On_Load resets the controls and clears Summaries and
 * PageErrorMessage, On_AfterLoad_A fills one of them, and the click handler reruns that fetch.
 * ForecastSummary_Item holds one table row, with the Fahrenheit value derived from Celsius.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using BookRegistry.Client.Shared;
using BookRegistry.Client.DB;
//###   PAGE  TEMPLATE  CLASS  ###
namespace BookRegistry.Client.Pages {
	[Route("/fetchdata")]
	public class FetchDataPage: APageComponent {
		/// <summary>
		/// Set by the component reference capture in BuildRenderTree, so it stays null until the
		/// first render has run.
		/// </summary>
		protected AButton				GetDataButton;
		protected ACheckBox				WithTestDelayCBox;
		protected ACheckBox				SimulateErrorCBox;
		/// <summary>
		/// When this is null the table body renders no rows, which is the state On_Load leaves.
		/// </summary>
		protected List<ForecastSummary_Item>	Summaries;
		/// <summary>
		/// Holds the message of the last failed fetch, shown in the same paragraph as CurrentTask.
		/// </summary>
		protected string						PageErrorMessage;
 	protected override	void OnDispose () {
		// This removal pairs with the subscription in OnAfterRender, so the button does not keep
		// calling into a disposed page.
		GetDataButton.On_Click	-= GetDataButton_OnClick;
		base.OnDispose ();
	}
 	protected override	void OnInitialized () {
		base.OnInitialized ();
	}
 	/// <summary>
 	/// Subscribing only when firstRender is true keeps one handler per page, and waits until the
 	/// captured GetDataButton reference exists.
 	/// </summary>
 	protected override	void OnAfterRender (bool firstRender) {
		if ( firstRender )
			GetDataButton.On_Click	+= GetDataButton_OnClick;
		base.OnAfterRender (firstRender);
	}
 	/// <summary>
 	/// Makes the button visible, enables both check boxes and drops any earlier result or error
 	/// before the load step runs.
 	/// </summary>
 	protected override	void On_Load () {
		GetDataButton.Visible	= true;
		WithTestDelayCBox.Enabled= true;
		SimulateErrorCBox.Enabled= true;
		Summaries				= null;
		PageErrorMessage		= null;
	}
 	/// <summary>
 	/// The check box states are read at the moment of the call. On failure Summaries keeps its
 	/// previous value, so after a click the old rows stay visible under the error text.
 	/// </summary>
 	protected async override Task On_AfterLoad_A () {
		try {
			Summaries			= await WebApi.FetchData_A (WithTestDelayCBox.IsChecked, SimulateErrorCBox.IsChecked);
		}
		catch ( Exception e ) {
			PageErrorMessage	= e.Message + " !";
		}
	}
 	/// <summary>
 	/// Clears the task text and the old error first, so the paragraph shows only what the new fetch
 	/// produces.
 	/// </summary>
 	protected 					void GetDataButton_OnClick () {
		CurrentTask				= null;
		PageErrorMessage		= null;
		On_AfterLoad_A ();
	}
 	protected override	void BuildRenderTree (RenderTreeBuilder __builder) {
		__builder.OpenComponent<PageStack>(0);
		__builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) => {
			__builder2.AddContent(2, "\r\n\t");
			__builder2.AddMarkupContent(3, "<h1>Weather Forecasts</h1>\r\n\r\n\t");
			__builder2.AddMarkupContent(4, "<p>This component demonstrates fetching data from the server.</p>\r\n\r\n\t\r\n\t");
			__builder2.OpenElement(5, "p");
			__builder2.AddAttribute(6, "class", "NoActiveContentMessage");
			// CurrentTask and PageErrorMessage share one paragraph; either one may be empty.
			__builder2.AddContent(7, CurrentTask);
			__builder2.AddContent(8, PageErrorMessage);
			__builder2.CloseElement();
			__builder2.AddContent(9, "\r\n\r\n\t");
			__builder2.AddMarkupContent(10, "<p>To simulate delay in retrieving 'Forecast summary' from the server, please check <code>WithTestDelay</code> !</p>\r\n\r\n");
			__builder2.AddMarkupContent(11, "<p>To simulate error in retrieving 'Forecast summary' from the server, please check <code>SimulateError</code> !</p>\r\n\r\n\t");
			__builder2.OpenComponent<PageSubStack>(12);
			__builder2.AddAttribute(13, "ChildContent", (RenderFragment)((__builder3) => {
				__builder3.AddContent(14, "\r\n\r\n\t\t");
				__builder3.OpenComponent<ACheckBox>(15);
				__builder3.AddAttribute(17, "ElementName", "WithTestDelayCB");
				__builder3.AddAttribute(18, "Text", Texts.CM_WithTestDelay);
				// Each reference capture overwrites the field on every render, which keeps the
				// field pointing at the live component instance.
				__builder3.AddComponentReferenceCapture(16, (__value) => {
WithTestDelayCBox = (ACheckBox)__value;
				}
				);
				__builder3.CloseComponent();
				__builder3.AddContent(19, "\r\n\r\n\t\t");
				__builder3.OpenComponent<ACheckBox>(20);
				__builder3.AddAttribute(22, "ElementName", "SimulateErrorCB");
				__builder3.AddAttribute(23, "Text", Texts.CM_SimulateError);
				__builder3.AddComponentReferenceCapture(21, (__value) => {
SimulateErrorCBox = (ACheckBox)__value;
				}
				);
				__builder3.CloseComponent();
				__builder3.AddContent(24, "\r\n\r\n\t\t");
				__builder3.OpenComponent<AButton>(25);
				__builder3.AddAttribute(27, "ElementName", "GetDataButton");
				__builder3.AddAttribute(28, "Text", Texts.CM_Reload);
				__builder3.AddComponentReferenceCapture(26, (__value) => {
GetDataButton = (AButton)__value;
				}
				);
				__builder3.CloseComponent();
				__builder3.AddContent(29, "\r\n\r\n\t");
			}
			));
			__builder2.AddAttribute(31, "Title", Texts.CM_Buttons);
			__builder2.AddComponentReferenceCapture(30, (__value) => {
__PageSubStack = (PageSubStack)__value;
			}
			);
			__builder2.CloseComponent();
			__builder2.AddContent(32, "\r\n\r\n\t\r\n\t");
			__builder2.AddMarkupContent(33, "<p><em>Loading...</em></p>\r\n");
			__builder2.AddContent(34, "");
			__builder2.AddContent(35, "\r\n\r\n\t\r\n\t");
			__builder2.OpenElement(36, "table");
			__builder2.AddAttribute(37, "class", "table table-striped");
			__builder2.AddContent(38, "\r\n\t\t");
			__builder2.OpenElement(39, "thead");
			__builder2.AddContent(40, "\r\n\t\t\t");
			__builder2.OpenElement(41, "tr");
			__builder2.AddContent(42, "\r\n\t\t\t\t");
			__builder2.OpenElement(43, "th");
			__builder2.AddContent(44, Texts.LBL_ForecastDate);
			__builder2.CloseElement();
			__builder2.AddContent(45, "\r\n\t\t\t\t");
			__builder2.OpenElement(46, "th");
			__builder2.AddContent(47, Texts.LBL_ForecastTemperatureC);
			__builder2.CloseElement();
			__builder2.AddContent(48, "\r\n\t\t\t\t");
			__builder2.OpenElement(49, "th");
			__builder2.AddContent(50, Texts.LBL_ForecastTemperatureF);
			__builder2.CloseElement();
			__builder2.AddContent(51, "\r\n\t\t\t\t");
			__builder2.OpenElement(52, "th");
			__builder2.AddContent(53, Texts.LBL_ForecastSummary);
			__builder2.CloseElement();
			__builder2.AddContent(54, "\r\n\t\t\t");
			__builder2.CloseElement();
			__builder2.AddContent(55, "\r\n\t\t");
			__builder2.CloseElement();
			__builder2.AddContent(56, "\r\n\r\n\t\t");
			__builder2.OpenElement(57, "tbody");
// A null list skips the loop, and an empty list gives the same empty body.
if ( Summaries != null )
		foreach ( ForecastSummary_Item? iSummary in Summaries ) {
			__builder2.OpenElement(58, "tr");
			__builder2.AddContent(59, "\r\n\t\t\t\t");
			__builder2.OpenElement(60, "td");
			__builder2.AddContent(61, 
								iSummary.Date.ToString("d")
			);
			__builder2.CloseElement();
			__builder2.AddContent(62, "\r\n\t\t\t\t");
			__builder2.OpenElement(63, "td");
			__builder2.AddContent(64, 
								iSummary.TemperatureC
			);
			__builder2.CloseElement();
			__builder2.AddContent(65, "\r\n\t\t\t\t");
			__builder2.OpenElement(66, "td");
			__builder2.AddContent(67, 
								iSummary.TemperatureF
			);
			__builder2.CloseElement();
			__builder2.AddContent(68, "\r\n\t\t\t\t");
			__builder2.OpenElement(69, "td");
			__builder2.AddContent(70, 
								iSummary.Summary
			);
			__builder2.CloseElement();
			__builder2.AddContent(71, "\r\n\t\t\t");
			__builder2.CloseElement();
			__builder2.AddContent(72, "\r\n\t\t");
		}
			__builder2.AddMarkupContent(73, "\r\n\r\n\t\t");
			__builder2.CloseElement();
			__builder2.AddContent(74, "\r\n\t");
			__builder2.CloseElement();
			__builder2.AddContent(75, "\r\n");
		}
		));
		__builder.CloseComponent();
	}
	}
}
namespace BookRegistry.Client.DB {
	public class ForecastSummary_Item: ResultSetItemBase {
		public	DateTime			Date							{ get; set; }
		public	string				Summary							{ get; set; }
		public	int					TemperatureC					{ get; set; }
		/// <summary>
		/// Celsius is divided by 0.5556 and truncated toward zero before 32 is added. For example,
		/// 20 gives 35.997, which truncates to 35, so the result is 67; -5 gives -8.999, which
		/// truncates to -8, so the result is 24.
		/// </summary>
		public	int					TemperatureF					=> 32 + (int) (TemperatureC / 0.5556);
		/// <summary>
		/// Only the three stored properties are copied; TemperatureF is recomputed from the copied
		/// TemperatureC.
		/// </summary>
		public	ForecastSummary_Item ForecastSummary_DuplicateItem () {
			return new() {
				Date				= Date,
				Summary				= Summary,
				TemperatureC		= TemperatureC,
			};
		}
	}
}
