using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Resources;

namespace LorvoZo
{
    /// <summary>
    /// LorvoZo 資源物件存取界面。
    /// </summary>
    public static class LorvoZoResources
    {
        /// <summary>
        /// 取得 LorvoZo 資源物件管理器。
        /// </summary>
        public static ResourceManager ResourceManager
        {
            // Returns null when the companion resource assembly was not found at type
            // initialization, so callers must handle a missing manager.
            get
            {
                return _ResourceManager_;
            }
        }
        static readonly ResourceManager _ResourceManager_;

        /// <summary>
        /// 嘗試取得指定 get 存取器方法指向的屬性之資源字串值。
        /// </summary>
        /// <param name="getMethod">get 存取器方法。</param>
        /// <returns>指定屬性之資源字串值。</returns>
        /// <remarks>
        /// <para><i>getMethod</i> 參數參考的屬性名稱與型別名稱將被用來提取資源字串值。</para>
        /// <para>資源鍵為 <b>TypeNameWithStrippedNamespaceName</b>::<b>PropertyName</b>。</para>
        /// <para>若因故無法取得字串值，本方法將會傳回 <b>null</b>，而不會釋放任何例外 (亦不會發出 Debug.Assert)。</para>
        /// </remarks>
        public static String TryGetString(MethodBase getMethod)
        {
            // The flag is per thread, so diagnostic printing is suppressed only for the thread
            // inside this call, and other threads still report errors.
            _IsInTryGetString_ = true;
            try
            {
                return DoTryGetString(getMethod);
            }
            catch(Exception ex)
            {
                /* Because this function might be called by those functions to
                 * display error messages, a detailed error message printing
                 * here may be redundant and cause the recursion of calling
                 * to TryGetString; for this reason, thus we pass the detailed
                 * message to a protected function, in which _IsInTryGetString_
                 * is tested and printing action can be suppressed. */
                try
                {
                    // The detailed message can itself come from TryGetString; the guarded
                    // DetailedPrintError keeps this from recursing, and the inner catch keeps the
                    // method's no-throw promise.
                    DetailedPrintError(
                        $"LorvoZo string resource access ( \"{getMethod}\" )"
                        , ex.ToString()
                        );
                }
                catch
                {
                }

                return null;
            }
            finally
            {
                // Reset in finally so a failed lookup never leaves printing suppressed for later
                // calls on this thread.
                _IsInTryGetString_ = false;
            }
        }
        [ThreadStatic]
        static bool _IsInTryGetString_ = false;

        //======================================================================

        /// <summary>
        /// For LorvoZo.Core internal use only.
        /// </summary>
        static LorvoZoResources()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();

            // Only a missing file is treated as "no resources"; any other load failure propagates
            // and makes the type initializer fail.
            Assembly siblingAsm;
            String asmIdentityName = String.Format(
                "LorvoZo.Resources, Version={0}, Culture=neutral, PublicKeyToken={1}"
                , "0.0.0.0"
                , "1fa2f5a4f1a747ec"
                );
            try
            {
                siblingAsm = Assembly.Load(asmIdentityName);
            }
            catch (Exception ex)
            {
                // Returning here leaves _ResourceManager_ null, which DoTryGetString treats as "no
                // localized text available".
                if (ex is FileNotFoundException)
                    return;
                throw;
            }

            _ResourceManager_ = new ResourceManager("LorvoZo.Resources", siblingAsm);
        }

        static void Access()
        {
        }

        //======================================================================

        // Will throw exceptions.
        static String DoTryGetString(MethodBase getMethod)
        {
            XHArgChecking.VerifyNotNull(getMethod);

            // A null manager or in-code language mode both mean the caller should fall back to its
            // built-in text.
            if (ResourceManager == null || LorvoZoLanguage.IsInCodeSupported)
                return null;

            String typeName = getMethod.DeclaringType.ToString();
            // The first dot separates the root namespace, e.g. "LorvoZo.XHCOMError" gives 7, and
            // the key prefix is "XHCOMError".
            int dotIndex = typeName.IndexOf('.');
            // Requires a dot that is neither first nor last and a root namespace of exactly
            // "LorvoZo"; types elsewhere have no resource entries.
            if (
                !XHOps.IsExBetween(dotIndex, 0, typeName.Length - 1)
                ||
                 typeName.Substring(0, dotIndex) != "LorvoZo"
                )
            {
                DetailedPrintError("LorvoZo string resource access"
                    , "Incorrect type name for the resource: \"{0}\"."
                    , typeName
                    );
                return null;
            }

            // The key joins the namespace-stripped type name and property name with a single
            // colon, e.g. "XHCOMError:SomeProperty".
            String key = $"{typeName.Substring(dotIndex + 1)}:{XHPropertyInfo.ExtractNameByGetMethod(getMethod)}";

            String value;
            try
            {
                value = ResourceManager.GetString(key);
                // A missing key is reported but still returns null rather than throwing.
                if (value == null)
                    DetailedPrintError("LorvoZo string resource extraction"
                        , "String name is not found: {0}."
                        , key
                        );
            }
            catch (Exception ex)
            {
                DetailedPrintError($"LorvoZo string resource extraction ( \"{key}\" )"
                    , XHException.ComposeChainedMessage(ex)
                    );
                value = null;
            }

            return value;
        }

        static void DetailedPrintError(String caption, String details)
        {
            // Suppressed while inside TryGetString to avoid re-entering it through error-message
            // formatting.
            if (!_IsInTryGetString_)
                XHDebug.DetailedPrintError(caption, details);
        }

        static void DetailedPrintError(String caption, String detailsFmt, params object[] parameters)
        {
            if (!_IsInTryGetString_)
                XHDebug.DetailedPrintError(caption, detailsFmt, parameters);
        }

        //======================================================================
    }
}
