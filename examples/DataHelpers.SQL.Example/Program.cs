// DataHelpers.SQL example: runs the stored procedure BooksOfAuthor of 025_DataHelpersSQL/db/example.sql
// (loaded into MariaDB by stubs/SqlClient/start-mariadb.sh) through HSP: its two result sets become
// lists of Author and Book, its output parameter bookCount a BookCount, and its return value, status
// and message the HSPResultOutRV_2 result.
//
//   dotnet run --project examples/DataHelpers.SQL.Example [author name]
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using DataHelpers.SQL;

namespace DataHelpers.SQL.Example
{
  /// <summary>A row of the first result set.</summary>
  public class Author : HResultSetItemBase
  {
    public int Id { get; }
    public string Name { get; }
    public int Born { get; }

    public Author()
    {
      Id = INT("Id");
      Name = STR("Name");
      Born = INT("Born");
    }
  }

  /// <summary>A row of the second result set.</summary>
  public class Book : HResultSetItemBase
  {
    public string Title { get; }
    public int Published { get; }

    public Book()
    {
      Title = STR("Title");
      Published = INT("Published");
    }
  }

  /// <summary>The procedure's output parameter.</summary>
  public class BookCount : HSPOutputBase
  {
    public int Count { get; }

    public BookCount(SqlParameter bookCount) => Count = INT(bookCount);
  }

  public static class Program
  {
    public const string ConnectionString = "Data Source=.;Initial Catalog=DataHelpersExample;Integrated Security=True";

    /// <summary>Calls BooksOfAuthor for one author and gathers everything it returns.</summary>
    public static async Task<HSPResultOutRV_2<BookCount, Author, Book>> BooksOfAuthor_A(string authorName)
    {
      using (new HSP("BooksOfAuthor"))
      {
        var (resultParams, command) = HSP.PrepareCommand(HSqlParam.In("authorName", authorName));
        SqlParameter bookCount = HSqlParam.AddOut(command, "bookCount", DbType.Int32);
        command.Connection = await HSP.GetOpenConnection_A();

        var (authors, books) = await HDbQueryPerformer.Do_A(async () =>
        {
          SqlDataReader rdr = await HSqlCommandDispose.ExecuteReader_A(command);
          var list_1 = await HQueryExecContextBase.RSetToList_A<Author>(1, rdr);
          await rdr.NextResultAsync();
          var list_2 = await HQueryExecContextBase.RSetToList_A<Book>(2, rdr, closeReader: true);
          return (list_1, list_2);
        });

        // the output parameters have their values once the reader is closed
        return new HSPResultOutRV_2<BookCount, Author, Book>(resultParams, new BookCount(bookCount), authors, books);
      }
    }

    public static async Task<int> Main(string[] args)
    {
      HQueryExecContextBase.ConnectionStringAccessor = () => ConnectionString;

      foreach (string name in args.Length > 0 ? args : new[] { "Leo Tolstoy", "Nobody" })
      {
        var result = await BooksOfAuthor_A(name);

        Console.WriteLine($"BooksOfAuthor('{name}'): return value {result.RetValue}, status {result.Status}");
        Console.WriteLine($"  message: {result.OutMessage}");
        Console.WriteLine($"  output bookCount: {result.Output.Count}");
        Console.WriteLine($"  result set 1 (authors): {result.List_1.Count} row(s)");
        foreach (var a in result.List_1)
          Console.WriteLine($"    #{a.Id} {a.Name}, born {a.Born}");
        Console.WriteLine($"  result set 2 (books): {result.List_2.Count} row(s)");
        foreach (var b in result.List_2)
          Console.WriteLine($"    {b.Published} {b.Title}");
      }
      return 0;
    }
  }
}
