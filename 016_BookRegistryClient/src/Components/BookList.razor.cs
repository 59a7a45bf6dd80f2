/*
 * Book list component that takes its rows as a SelectBooks_Item list parameter.
 */
using System.Collections.Generic;
using DB = BookRegistry.Client.DB;

namespace BookRegistry.Client.Components
{
    public partial class BookList : AComponent
    {
        [Microsoft.AspNetCore.Components.Parameter]
        public List<DB.SelectBooks_Item> Items { get; set; }
    }
}
