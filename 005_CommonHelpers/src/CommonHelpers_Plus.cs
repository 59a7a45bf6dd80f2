namespace CommonHelpers {
  public static class CommonHelpers_Plus {
    #region Construction & Destruction

    /// <summary>
    /// Touching the core library first ensures its static setup runs before this one.
    /// </summary>
    static CommonHelpers_Plus()
    {
      // Make sure we used CommonHelpers library core
      CommonHelpers_Core.Access();
    }

    #endregion

    /// <summary>
    /// Empty on purpose: calling it forces the static constructor to run.
    /// </summary>
    public static void Access()
    {
    }
  }
}
