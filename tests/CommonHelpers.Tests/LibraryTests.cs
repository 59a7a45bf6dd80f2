using System;
using System.IO;
using CommonHelpers;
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
  }
}
