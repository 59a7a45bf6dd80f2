/*
 * Exercises the home page filters against the fake server. Selecting by author and name part sends
 * both in the SelectBooks query and lists the matching book. Resetting empties the chosen genre
 * and the typed ISBN part and disables the select button.
 */
using BookRegistry.Client.Shared;
using BookRegistry.Client.Tests.Support;
using Bunit;
using Xunit;

namespace BookRegistry.Client.Tests;

public class HomePageTests : ClientTest
{
   [Fact]
   public void LoadsTheListsAndSelectsBooksByTheFilters()
   {
      var app = Start();
      // One author item means the selection lists have loaded.
      Settle(app, () => Component<ADropDownList_IdName>(app).ItemCount == 1);

      Choose(app.FindComponents<ADropDownList_IdName>()[0], 0);   // author
      Type(app.FindComponents<AEditBox>()[0], "War");              // name part
      Click(app, "#pg_home_SelectBooksBUTTON");
      // ClientTest's SelectBooks route filters only by NamePart, and "War" matches its one book,
      // so one row is expected.
      Settle(app, () => app.FindAll("#cmp_booklist_TABLE tbody tr").Count == 1);

      var query = Server.BodiesOf("SelectBooks").Single();
      // Author1 is the only author, chosen at item 0 above.
      Assert.Equal(Author1, (Guid)query["AuthorId"]);
      Assert.Equal("War", (string)query["NamePart"]);
      Assert.Contains("War and Peace", app.Find("#cmp_booklist_TABLE").TextContent);
   }
}

public class HomePageResetTests : ClientTest
{
   [Fact]
   public void ResetRequisitesEmptiesEveryFilter()
   {
      var app = Start();
      Settle(app, () => Component<ADropDownList_IdName>(app).ItemCount == 1);
      Choose(app.FindComponents<ADropDownList_IdName>()[2], 0);   // genre
      Type(app.FindComponents<AEditBox>()[1], "978");              // ISBN part
      // A null disabled attribute means reset is enabled now that a filter is set.
      Assert.Null(app.Find("#pg_home_ResetRequisitesBUTTON").GetAttribute("disabled"));

      Click(app, "#pg_home_ResetRequisitesBUTTON");
      Settle(app);

      Assert.False(Component<ADropDownList_IdName>(app, 2).IsSelected);
      Assert.False(Component<AEditBox>(app, 1).HasText);
      // With every filter empty the select button is disabled again.
      Assert.NotNull(app.Find("#pg_home_SelectBooksBUTTON").GetAttribute("disabled"));
   }
}
