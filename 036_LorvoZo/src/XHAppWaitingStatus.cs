using System;

namespace LorvoZo
{
    /// <summary>
    /// Содержит данные, сопутствующие состоянию занятости приложения: название занятия, объект-источник, признак невынужденного характера взятия состояния занятия.
    /// </summary>
    public class XHAppWaitingStatus
    {
        static XHAppWaitingStatus()
        {
            // Neutral is assigned before Access runs, so package setup triggered by Access can
            // already read it. It is a single shared instance with a null caption and data.
            Neutral = new XHAppWaitingStatus();
            LorvoZo_Windows.Access();
        }

        /// <summary>
        /// Состояние в свободное состояние, без комментариев.
        /// </summary>
        public static readonly XHAppWaitingStatus Neutral;

        /// <summary>
        /// The backing fields are internal, so code in the assembly can edit a status even though
        /// the public properties are read-only; Duplicate exists to take a copy before such edits.
        /// </summary>
        internal string _Caption_;
        /// <summary>
        /// Название текущей занятости.
        /// </summary>
        public string Caption { get { return _Caption_; } }

        internal object _Data_;
        /// <summary>
        /// Объект, с которым можно ассоциировать текущее состояние занятости. Часто это текущий делегат или команда.
        /// </summary>
        public object Data { get { return _Data_; } }

        internal bool _IsSuspended_;
        /// <summary>
        /// Указывает, является ли приведение приложения в 'IsBusy == true' невынужденным. В таком случае это может принудительно приводить в занятость приложения, для которых не установлено 'SynchronizeIsBusyWithApplication == true'. Свойство позволяет использовать занятость приложения без влияния на другие окна.
        /// </summary>
        public bool IsSuspended { get { return _IsSuspended_; } }

        /// <summary>
        /// Инициализирует пустое состояния.
        /// </summary>
        public XHAppWaitingStatus() // public need
        {
        }

        /// <summary>
        /// Инициализирует новое состояние ожидания.
        /// </summary>
        /// <param name="caption">Название занятости.</param>
        public XHAppWaitingStatus([XHOptional] string caption)
            : this(caption, null)
        {
        }

        /// <summary>
        /// Инициализирует новое состояние ожидания.
        /// </summary>
        /// <param name="caption">Название занятости.</param>
        /// <param name="data">Сопутствующие данные.</param>
        public XHAppWaitingStatus([XHOptional] string caption, [XHOptional] Object data)
        {
            _Caption_ = caption;
            _Data_ = data;
        }

        internal XHAppWaitingStatus Duplicate()
        {
            // A shallow copy: Caption, Data and IsSuspended are copied as they are, and Data still
            // points to the same object as the original.
            return (XHAppWaitingStatus)MemberwiseClone();
        }
    }
}
