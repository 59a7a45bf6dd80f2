/*
 * Adds a book through the book card. An ISBN with a space is refused by the client with a message
 * and no AddBook request. A valid ISBN sends the typed name, ISBN and year with the chosen series.
 */
using BookRegistry.Client.Components;
using BookRegistry.Client.Shared;
using BookRegistry.Client.Tests.Support;
using Bunit;
using Xunit;

namespace BookRegistry.Client.Tests;

public class BookCardTests : ClientTest
{
   [Fact]
   public void AddsABookOnlyAfterItsInputChecksPass()
   {
      // ClientTest sets no AddBook route, so this test answers it with a new id.
      Server.Routes["AddBook"] = args => FakeServer.Ok(new { NewId = Guid.NewGuid() });
      var app = Start();
      LogIn(app);
      // Each list that GetBookSelectionCollections fills has one item, so an author count of 1
      // means the lists have loaded.
      Settle(app, () => Session.IsOpen && Component<ADropDownList_IdName>(app).ItemCount == 1);

      ClickButton(app, "Add new book");
      Settle(app, () => Home.IsOnBookCardSubpage);
      var card = app.FindComponent<BookCard>();
      var edits = card.FindComponents<AEditBox>();   // name, ISBN, year
      Type(edits[0], "Anna Karenina");
      Type(edits[1], "978 0");
      Type(edits[2], "1878");
      // Index 0 is each list's only item, since Choose skips the empty first option.
      foreach (var list in card.FindComponents<ADropDownList_IdName>()) Choose(list, 0);

      ClickButton(app, "ADD BOOK-RECORD");
      Assert.Equal("ISBN-field must not contain spaces.", MessageBoxText(app));
      Settle(app);
      // Settling before this check makes sure the rejection came from the client and not from a
      // request still on its way.
      Assert.Empty(Server.BodiesOf("AddBook"));

      Type(edits[1], "978-0-11");
      ClickButton(app, "ADD BOOK-RECORD");
      Settle(app, () => Home.IsOnMainContent);

      var added = Server.BodiesOf("AddBook").Single();
      Assert.Equal("Anna Karenina", (string)added["Name"]);
      Assert.Equal("978-0-11", (string)added["ISBN"]);
      Assert.Equal(1878, (int)added["ReleaseYear"]);
      // Series1 is the only series, picked by the loop above.
      Assert.Equal(Series1, (Guid)added["SeriesId"]);
   }
}
