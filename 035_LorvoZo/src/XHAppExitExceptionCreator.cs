namespace LorvoZo
{
    /// <summary>
    /// 製作 <see cref="XHAppExitException"/>。
    /// </summary>
    public static class XHAppExitExceptionCreator
    {
        /// <summary>
        /// 自錯誤訊息格式化字串與零至多個陣列作為格式化引數來製作一個物件。
        /// </summary>
        /// <param name="messageFmt">錯誤訊息格式化字串。</param>
        /// <param name="parameters">零至多個陣列作為格式化引數。</param>
        public static XHAppExitException Create(string messageFmt, params object[] parameters)
        {
            // Both the format and the argument array must be non-null before formatting.
            XHArgChecking.VerifyNotNulls(messageFmt, parameters);
            // string.Format throws FormatException if the format refers to more arguments than are
            // given.
            return new XHAppExitException( string.Format(messageFmt, parameters) );
        }

        static XHAppExitExceptionCreator()
        {
            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }
}
