using System;
using System.Runtime.CompilerServices;

namespace LorvoZo
{
  public static class LorvoZo_Core
  {

    public const Boolean IsDebugConfiguration =
#if DEBUG
      true;
#else
      false;
#endif

    public const Boolean IsReleaseConfiguration =
#if RELEASE
      true;
#else
      false;
#endif

    //--------------------------------------


    /// <summary>
    /// <para>
    /// [Номинально] (глобальный класс для внутреннего использования)
    /// </para>
    /// </summary>
    public static void Access()
    {
      //нет кода
    }

    public static Boolean GetIsDebugConfiguration()
    {
      return IsDebugConfiguration;
    }

    public static Boolean GetIsReleaseConfiguration()
    {
      return IsReleaseConfiguration;
    }

    //------------------------------------------------------------


    /// <summary>
    /// <para>
    /// [Номинально] (Статический конструктор одного класса
    /// не должен ссылаться на статические поля других классов)
    /// </para>
    /// </summary>
    static LorvoZo_Core()
    {
      XHFatalError.Access();
      XHProgram.Access();

      var minOS = LorvoZoLibrary.GetMinimalSupportedOS();

      if (!XHOperatingSystem.CheckOperatingSystem(minOS))
        throw XHInvEnvironmentExceptionCreator.Create(
          "LorvoZo Library requires \"{0}\" minimal OS.",
          XHOperatingSystem.GetNameOrVersionString(minOS));
    }

  }

}
