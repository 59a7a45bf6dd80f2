using System;

namespace LorvoZo
{
    /// <summary>
    /// 標記器。
    /// </summary>
    public class XHMarker
    {
        /// <summary>
        /// 取得或設定內部標記。
        /// </summary>
        public Object InnerMarker
        {
            get
            {
                return _InnerMarker_;
            }
            set
            {
                // A marker created read-only rejects every later assignment.
                if(IsReadOnly)
                    throw new InvalidOperationException();

                _InnerMarker_ = value;
            }
        }
        private Object _InnerMarker_;

        /// <summary>
        /// 取得佔位值。
        /// </summary>
        public static Object Placeholder
        {
            get
            {
                return _Placeholder_;
            }
        }
        private static readonly Object _Placeholder_;

        /// <summary>
        /// 取得是否為唯讀。
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return _ReadOnly_;
            }
        }
        private bool _ReadOnly_;

        /// <summary>
        /// 初始化一個 <see cref="XHMarker"/> 的實例。
        /// </summary>
        public XHMarker()
            : this(null)
        {
        }

        /// <summary>
        /// 初始化一個 <see cref="XHMarker"/> 的實例。
        /// </summary>
        /// <param name="innerMarker">內部標記。</param>
        public XHMarker(Object innerMarker)
            : this(innerMarker, false)
        {
        }

        /// <summary>
        /// 初始化一個 <see cref="XHMarker"/> 的實例。
        /// </summary>
        /// <param name="innerMarker">內部標記。</param>
        /// <param name="readOnly">是否不可變。</param>
        public XHMarker(Object innerMarker, bool readOnly)
        {
            // readOnly is fixed at construction; no member changes it afterwards.
            _InnerMarker_ = innerMarker;
            _ReadOnly_ = readOnly;
        }

        static XHMarker()
        {
            // A fresh object, so Placeholder compares by reference equal to nothing but itself.
            _Placeholder_ = new object();

            // Maintain the assembly order.
            LorvoZo_Core.Access();
        }
    }
}
