/*
 * Defines an abstract exception base that can carry an optional associated data object, along with
 * static helpers that turn exception chains into text. The helpers share a process-wide registry
 * of "packing" exception types, which are wrappers whose own message is skipped. The static
 * constructor seeds this registry with TargetInvocationException and TypeInitializationException,
 * and a single lock guards it. GetErrorMessage and SkipPackingExceptions walk the InnerException
 * chain from the outermost exception inward and pass over links that XHType.IsValueOneOf matches
 * against a snapshot of that registry. Constructor messages go through NormalizeMessageText, and a
 * null message stays null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace LorvoZo
{
  [Serializable]
  public abstract class XHException : Exception
  {
    /// <summary>
    /// Marked volatile so a value written through the protected setter is visible to readers of
    /// AssociatedData on other threads without a lock.
    /// </summary>
    private volatile object _AssociatedData_;
    /// <summary>
    /// Keys are exception Types and every value is the same marker object, so the table works as a
    /// set; a missing key reads back as null.
    /// </summary>
    private static readonly Hashtable _PackingExceptionTypeTable_;
    private static readonly object _PackingExceptionTypeMarker_;
    /// <summary>
    /// Every read, write and enumeration of the packing table takes this lock.
    /// </summary>
    private static readonly object _StaticSyncRoot_;

    public static string ThroughExceptionRethrownMessageFmt
    {
      get
      {
        // The resource lookup is keyed by this getter's own MethodBase; the hard-coded texts below
        // are only a fallback when no resource string is found.
        MethodBase method = MethodBase.GetCurrentMethod();
        string str = LorvoZoResources.TryGetString(method);
        if (str != null)
          return str;
        switch (XHInCodeSupportedLanguageSelector.UILanguage)
        {
          case XHInCodeSupportedLanguage.English:
            return "Through exception of type \"{0}\" was rethrown after its interception.";
          case XHInCodeSupportedLanguage.Russian:
            return "Сквозное исключение типа \"{0}\" было повторно сгенерировано после его перехвата.";
          // Any UI language other than the two handled here is treated as unreachable.
          default:
            throw XHAssertionFailure.DEAD_BRANCH();
        }
      }
    }

    public XHException()
    {
    }

    public XHException(string message)
      : base(NormalizeMessageText(message))
    {
    }

    public XHException(string message, Exception innerException)
      : base(NormalizeMessageText(message), innerException)
    {
    }

    public XHException(object associatedData)
    {
      this._AssociatedData_ = associatedData;
    }

    public XHException(string message, object associatedData)
      : base(NormalizeMessageText(message))
    {
      this._AssociatedData_ = associatedData;
    }

    /// <summary>
    /// The base receives a null message, so it supplies its own default text.
    /// </summary>
    public XHException(Exception innerException, object associatedData)
      : base((string) null, innerException)
    {
      this._AssociatedData_ = associatedData;
    }

    public XHException(string message, Exception innerException, object associatedData)
      : base(NormalizeMessageText(message), innerException)
    {
      this._AssociatedData_ = associatedData;
    }

    [XHLockFree]
    public object AssociatedData
    {
      get
      {
        return this._AssociatedData_;
      }
      protected set
      {
        this._AssociatedData_ = value;
      }
    }

    protected XHException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public static string GetMessage(Exception e)
    {
      XHArgChecking.VerifyNotNull<Exception>(e);
      // A null, empty or whitespace message falls back to the type's full name, such as
      // "System.InvalidOperationException".
      return !string.IsNullOrWhiteSpace(e.Message) ? e.Message : e.GetType().ToString();
    }

    public static string GetErrorMessage(Exception e)
    {
      XHArgChecking.VerifyNotNull<Exception>(e);
      // Uses a snapshot of the registry taken at call time.
      return XHException.GetErrorMessage(e, XHException.GetPackingExceptionTypes());
    }

    public static string GetErrorMessage(Exception e, params Type[] packingExceptionTypes)
    {
      XHArgChecking.VerifyNotNull<Exception>(e);
      XHException.VerifyExceptionArgTypes(packingExceptionTypes);
      // Collects the non-packing links in order from the outermost to the innermost.
      List<Exception> exceptionList = new List<Exception>();
      for (Exception exception = e; exception != null; exception = exception.InnerException)
      {
        if (!XHType.IsValueOneOf(exception, packingExceptionTypes))
          exceptionList.Add(exception);
      }
      // If every link is a packing wrapper, the outermost exception's own message is used instead.
      if (exceptionList.Count == 0)
        return XHException.GetMessage(e);
      StringBuilder stringBuilder = new StringBuilder();
      // For example, the chain TargetInvocationException → IOException("A") →
      // ArgumentException("B") yields "• A", a newline, then "• B"; when only one link remains,
      // its message is returned with no bullet.
      for (int index = 0; index < exceptionList.Count; index = checked (index + 1))
      {
        if (index > 0)
          stringBuilder.AppendLine();
        if (exceptionList.Count > 1)
          stringBuilder.Append("• ");
        stringBuilder.Append(XHException.GetMessage(exceptionList[index]));
      }
      return stringBuilder.ToString();
    }

    public static string ComposeMessage(Exception e)
    {
      return XHException.ComposeMessage(e, false);
    }

    public static string ComposeMessage(Exception e, bool withStackTrace)
    {
      // e is dereferenced without a null check; the result reads "System.IO.IOException: Disk
      // full", or only the type name when the message is blank.
      string str = !string.IsNullOrWhiteSpace(e.Message) ? string.Format("{0}: {1}", e.GetType(), e.Message) : e.GetType().ToString();
      if (!withStackTrace)
        return str;
      // StackTrace is null for an exception that was never thrown, and then nothing is appended.
      return str + (e.StackTrace != null ? Environment.NewLine + e.StackTrace : "");
    }

    public static string ComposeChainedMessage(Exception e)
    {
      return XHException.ComposeChainedMessage(e, false);
    }

    public static string ComposeChainedMessage(Exception e, bool withStackTrace)
    {
      return XHException.ComposeChainedMessage(e, withStackTrace, false);
    }

    public static string ComposeChainedMessage(Exception e, bool withStackTrace, bool separateItems)
    {
      StringBuilder stringBuilder = new StringBuilder();
      for (Exception exception = e; exception != null; exception = exception.InnerException)
      {
        // Each entry after the first starts on a new line, and separateItems adds one blank line
        // between entries.
        if (exception != e)
        {
          stringBuilder.AppendLine();
          if (separateItems)
            stringBuilder.AppendLine();
        }
        // The test is made on the outermost e rather than the current link, so either every entry
        // gets a bullet or, for a lone exception, none does.
        if (e.InnerException != null)
          stringBuilder.Append("• ");
        stringBuilder.Append(XHException.ComposeMessage(exception, withStackTrace));
      }
      return stringBuilder.ToString();
    }

    private static string NormalizeMessageText(string message)
    {
      if (message == null)
        return null;
      return XHString.ConvertAsText(message);
    }

    public static bool IsPackingException(Exception e)
    {
      XHArgChecking.VerifyNotNull<Exception>(e);
      lock (XHException._StaticSyncRoot_)
        return XHException._PackingExceptionTypeTable_[e.GetType()] != null;
    }

    public static Exception SkipPackingExceptions(Exception e)
    {
      XHArgChecking.VerifyNotNull<Exception>(e);
      return XHException.SkipPackingExceptions(e, XHException.GetPackingExceptionTypes());
    }

    public static Exception SkipPackingExceptions(Exception e, params Type[] packingExceptionTypes)
    {
      XHArgChecking.VerifyNotNull<Exception>(e);
      XHException.VerifyExceptionArgTypes(packingExceptionTypes);
      for (Exception exception = e; exception != null; exception = exception.InnerException)
      {
        if (!XHType.IsValueOneOf(exception, packingExceptionTypes))
          return exception;
      }
      // When all links are packing wrappers, the outermost exception is returned, not the
      // innermost.
      return e;
    }

    public static Type[] GetPackingExceptionTypes()
    {
      lock (XHException._StaticSyncRoot_)
      {
        // The keys are copied while the lock is held, so callers get an array that later
        // registrations cannot change.
        Type[] typeArray = new Type[XHException._PackingExceptionTypeTable_.Keys.Count];
        int num = 0;
        foreach (Type exceptionType in XHException._PackingExceptionTypeTable_.Keys)
        {
          typeArray[num] = exceptionType;
          num = checked (num + 1);
        }
        return typeArray;
      }
    }

    public static void RegisterPackingException(Type exceptionType)
    {
      XHException.VerifyExceptionArgType(exceptionType);
      lock (XHException._StaticSyncRoot_)
      {
        // Registering the same type again only rewrites the same marker, so duplicates are
        // harmless.
        XHException._PackingExceptionTypeTable_[exceptionType] = XHException._PackingExceptionTypeMarker_;
      }
    }

    public static void RegisterPackingExceptions(params Type[] exceptionTypes)
    {
      // All entries are checked before any is registered, so one invalid type leaves the registry
      // unchanged.
      XHException.VerifyExceptionArgTypes(exceptionTypes);
      foreach (Type exceptionType in exceptionTypes)
        XHException.RegisterPackingException(exceptionType);
    }

    public static void UnregisterPackingException(Type exceptionType)
    {
      XHException.VerifyExceptionArgType(exceptionType);
      lock (XHException._StaticSyncRoot_)
      {
        // Hashtable.Remove does nothing for a type that is not registered.
        XHException._PackingExceptionTypeTable_.Remove(exceptionType);
      }
    }

    public static void UnregisterPackingExceptions(params Type[] exceptionTypes)
    {
      XHException.VerifyExceptionArgTypes(exceptionTypes);
      foreach (Type exceptionType in exceptionTypes)
        XHException.UnregisterPackingException(exceptionType);
    }

    private static void VerifyExceptionArgType(Type exceptionType)
    {
      XHArgChecking.VerifyNotNull<Type>(exceptionType);
      XHArgChecking.VerifyTypeOf<Exception>(exceptionType);
    }

    private static void VerifyExceptionArgTypes(Type[] exceptionTypes)
    {
      foreach (Type exceptionType in exceptionTypes)
        XHException.VerifyExceptionArgType(exceptionType);
    }

    static XHException()
    {
      // The table, the marker and the lock must exist before the RegisterPackingExceptions call
      // below, which uses all three.
      XHException._PackingExceptionTypeTable_ = new Hashtable();
      XHException._PackingExceptionTypeMarker_ = new object();
      XHException._StaticSyncRoot_ = new object();
      LorvoZo_Core.Access();
      XHException.RegisterPackingExceptions(typeof (TargetInvocationException), typeof (TypeInitializationException));
    }
  }
}
