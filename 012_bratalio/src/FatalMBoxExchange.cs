/*
 * Mutable carrier whose fields mirror MessageBox's text, caption and type, plus result and
 * exception.
 */
namespace bratalio
{
    internal
    class FatalMBoxExchange
    {
        public string    Text;
        public string    Caption;
        public uint      Type;
        public int       Result;
        public Exception Exception;
    }
}
