using System;
using System.IO;
using CommonHelpers;
using CommonHelpers.WASM;
using Xunit;

namespace CommonHelpers.Tests
{
  public class LibraryTests
  {
    // Initialize with the flags a program passes; a companion assembly is looked up by its simple
    // name (no strong name exists), so a missing one is reported as that file.
    [Fact]
    public void Initialize_LoadsCompanionsBySimpleName()
    {
      CommonHelpersLibrary.Initialize(CommonHelpersInitFlags.SpecifyMainThread | CommonHelpersInitFlags.InitRandom);
      Assert.Same(typeof(HOps).Assembly, CommonHelpersLibrary.GetOrLoadCommonHelpersAssembly());

      var e = Assert.Throws<FileNotFoundException>(
        () => CommonHelpersLibrary.Initialize(CommonHelpersInitFlags.ThirdAssemblyUsage));
      Assert.StartsWith("CommonHelpers.3", e.FileName);
    }

    // SystemAssemblyUsage loads CommonHelpers.Sys, which does not stand beside these tests.
    [Fact]
    public void Initialize_SystemAssemblyUsage_LoadsCommonHelpersSys()
    {
      var e = Assert.Throws<FileNotFoundException>(
        () => CommonHelpersLibrary.Initialize(CommonHelpersInitFlags.SystemAssemblyUsage));
      Assert.StartsWith("CommonHelpers.Sys", e.FileName);
    }

    // AvoidFatalErrorOnAssertion makes a failed assertion throw instead of taking the fatal-error path.
    [Fact]
    public void Initialize_AvoidFatalErrorOnAssertion_AssertionsThrow()
    {
      try
      {
        CommonHelpersLibrary.Initialize(CommonHelpersInitFlags.AvoidFatalErrorOnAssertion);
        Assert.Throws<HAssertionFailedException>(() => HAssertion.FAIL("broken rule"));
      }
      finally { HAssertion.UseExceptions = true; }
    }

    // A missing file is reported unless the caller asks to ignore it.
    [Fact]
    public void File_Delete_MissingFile_ThrowsUnlessIgnored()
    {
      string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
      Assert.Throws<FileNotFoundException>(() => HFile.Delete(path));
      HFile.Delete(path, ignoreNotFoundError: true);
    }

    // Each walk of the typified view starts at the first element.
    [Fact]
    public void TypifiedEnumerable_CanBeWalkedTwice()
    {
      var view = new HTypifiedEnumerable<int>(new System.Collections.ArrayList { 1, 2 });
      Assert.Equal(new[] { 1, 2 }, view);
      Assert.Equal(new[] { 1, 2 }, view);
    }

    [Fact]
    public void AsStringComparer_IgnoreCase_InCurrentCulture()
    {
      Assert.Equal(0, new HAsStringComparer(true).Compare("abc", "ABC"));
      Assert.NotEqual(0, new HAsStringComparer(false).Compare("abc", "ABC"));
    }

    // An empty member leaves no second separator.
    [Fact]
    public void MakeSeparationWith_SkipsEmptyMembers()
    {
      Assert.Equal("a,b", CommonHelpers.WASM.HString.MakeSeparationWith(',', "a", "", "b"));
      Assert.Equal("a;b", CommonHelpers.WASM.HString.MakeSeparationWith(";", "a", "", "", "b"));
    }

    // HShellLinkProperties.GetEnvironmentRollback hands out this view; the rollback it is taken from
    // must keep its entries for EndEnvironmentObstruction.
    [Fact]
    public void SimpleDictionary_ShallowReadonlyInstance_SharesAndKeepsTheEntries()
    {
      var rollback = new HSimpleDictionary<string, string>();
      rollback["HOME"] = "/root";
      Assert.Equal("/root", rollback.GetShallowReadonlyInstance()["HOME"]);
      Assert.Equal("/root", rollback["HOME"]);
    }
  }
}
