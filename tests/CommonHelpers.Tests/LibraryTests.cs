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
