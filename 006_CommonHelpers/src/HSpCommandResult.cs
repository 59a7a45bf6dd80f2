/*
 * Wraps the outcome of a stored-procedure call: either a success flag (HSPCommandResult) or an
 * integer return value (HSPCommandResultRV), plus a Guid status, an optional message and, in the
 * Out subclasses, optional typed output data. An instance is Available when built from
 * HSPResultParameters, whose values the HSP helpers extract, or from explicit values by the
 * cloning constructors; the parameterless constructors leave it Invalid. Fields are readonly, so
 * this state is fixed once construction ends. The Success, Status, OutMessage, RetValue and
 * GetOutput accessors call VerifyAvailable first, so reading them on an Invalid result throws
 * HSPResultError.Unavailable. Strict accessors (_OutMessage, Output) then throw a specific error
 * when the value is null, while the optional ones return null.
 */
using System;

namespace CommonHelpers
{
    /// <summary>
    /// 数据库存储过程中，无输出值且无返回值的结果
    /// </summary>
    [HDbOrmType()]
    public partial class HSPCommandResult
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        readonly bool _Success_;

        /// <summary>
        /// 状态标志
        /// </summary>
        readonly System.Guid _Status_;

        /// <summary>
        /// 输出消息
        /// </summary>
        readonly string _OutMessage_;

        /// <summary>
        /// 当前结果的状态类型
        /// </summary>
        public HSPResultStateForm StateForm { get; }

        /// <summary>
        /// 是否是一个有效的结果
        /// </summary>
        public bool IsAvailable => StateForm == (HSPResultStateForm.Available);

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success
        {
            get
            {
                // Without this guard an Invalid result would return the default false, which a
                // caller could not tell apart from a real failure reported by the procedure.
                VerifyAvailable();
                return _Success_;
            }
        }

        /// <summary>
        /// 状态标志
        /// </summary>
        [HOptionalValue()]
        public System.Guid Status
        {
            get
            {
                // On an Invalid result the stored field is Guid.Empty, so the guard keeps that
                // default from being read as a real status.
                VerifyAvailable();
                return _Status_;
            }
        }

        /// <summary>
        /// 输出消息
        /// </summary>
        [HOptionalValue()]
        public string OutMessage
        {
            get
            {
                // An Invalid result holds a null message; the guard throws instead, so null here
                // only ever means the procedure supplied no message.
                VerifyAvailable();
                return _OutMessage_;
            }
        }

        /// <summary>
        /// 如果不成功，返回错误信息
        /// </summary>
        [HNotNull()]
        public string ErrorMessage
        {
            get
            {
                // Reading Success runs VerifyAvailable, so an Invalid result throws rather than
                // yielding text. For example, Success false with a null OutMessage gives
                // ErrorMessageNotProvided, while Success true gives NoError even if a message was
                // supplied.
                if (!Success)
                    return OutMessage ?? HSPResultErrorMsg.ErrorMessageNotProvided;
                else
                    return HSPResultErrorMsg.NoError;
            }
        }

        /// <summary>
        /// 输出消息，该方法在没有输出消息时发生错误
        /// </summary>
        [HStrictResult()]
        public string _OutMessage => OutMessage ?? throw HSPResultError.OutMessageUnavailable;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPCommandResult() => StateForm = HSPResultStateForm.Invalid;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPCommandResult(HSPResultParameters resultParams)
        {
            // The null check runs before any field or StateForm is assigned, so a null argument
            // throws and no Available instance with unset values is ever created.
            HArgChecking.VerifyNotNull(resultParams);

            // Setting Available is what lets the guarded getters return the values extracted on
            // the following lines.
            StateForm = HSPResultStateForm.Available;
            _Success_ = HSP.Success(resultParams);
            _Status_ = HSP.Status(resultParams);
            _OutMessage_ = HSP.OutMessage(resultParams);
        }

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        /// <param name="success">是否成功</param>
        /// <param name="status">状态标志</param>
        /// <param name="outMessage">输出消息</param>
        public HSPCommandResult(bool success, System.Guid status, string outMessage)
        {
            // Takes the three values exactly as passed, with no checks, and always marks the
            // result Available; the subclasses' cloning constructors use it to copy values out of
            // their N-suffixed counterparts.
            StateForm = HSPResultStateForm.Available;
            _Success_ = success;
            _Status_ = status;
            _OutMessage_ = outMessage;
        }

        /// <summary>
        /// 验证当前结果是否可用
        /// </summary>
        /// <exception cref="HSPResultError.Unavailable">如果当前结果不可用</exception>
        public void VerifyAvailable()
        {
            // Any state other than Available, including the Invalid state set by the parameterless
            // constructor, throws.
            if (StateForm != HSPResultStateForm.Available)
                throw HSPResultError.Unavailable;
        }

    } // class end


    /// <summary>
    /// （存储过程有返回值但无输出值的结果类型）
    /// </summary>
    [HDbOrmType()]
    public class HSPCommandResultRV
    {
        /// <summary>
        /// 返回值
        /// </summary>
        readonly int _RetValue_;

        /// <summary>
        /// 状态标志
        /// </summary>
        readonly System.Guid _Status_;

        /// <summary>
        /// 输出消息
        /// </summary>
        readonly string _OutMessage_;

        /// <summary>
        /// 当前结果的状态类型
        /// </summary>
        public HSPResultStateForm StateForm { get; }

        /// <summary>
        /// 是否是一个有效的结果
        /// </summary>
        public bool IsAvailable => StateForm == (HSPResultStateForm.Available);

        /// <summary>
        /// 存储过程返回值
        /// </summary>
        public int RetValue
        {
            get
            {
                // An Invalid result would otherwise return 0, which could be mistaken for a
                // genuine return value from the procedure.
                VerifyAvailable();
                return _RetValue_;
            }
        }

        /// <summary>
        /// 状态标志
        /// </summary>
        [HOptionalValue()]
        public System.Guid Status
        {
            get
            {
                // Same guard as RetValue, so an Invalid result never exposes Guid.Empty as a
                // status.
                VerifyAvailable();
                return _Status_;
            }
        }

        /// <summary>
        /// 输出消息
        /// </summary>
        [HOptionalValue()]
        public string OutMessage
        {
            get
            {
                // The guard runs before the null test in OutMessageAsError and _OutMessage, so an
                // Invalid result throws Unavailable rather than falling back to the not-provided
                // text.
                VerifyAvailable();
                return _OutMessage_;
            }
        }

        /// <summary>
        /// 如果不成功，返回错误信息
        /// </summary>
        [HNotNull()]
        public string OutMessageAsError => OutMessage ?? HSPResultErrorMsg.ErrorMessageNotProvided;

        /// <summary>
        /// 输出消息，该方法在没有输出消息时发生错误
        /// </summary>
        [HStrictResult()]
        public string _OutMessage => OutMessage ?? throw HSPResultError.OutMessageUnavailable;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPCommandResultRV() => StateForm = HSPResultStateForm.Invalid;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPCommandResultRV(HSPResultParameters resultParams)
        {
            // The argument is checked before StateForm is set, so a null argument throws and no
            // half-built Available result remains.
            HArgChecking.VerifyNotNull(resultParams);

            // Marks the result Available, then fills the return value, message and status from the
            // parameters through the HSP helpers.
            StateForm = HSPResultStateForm.Available;
            _RetValue_ = HSP.RetValue(resultParams);
            _OutMessage_ = HSP.OutMessage(resultParams);
            _Status_ = HSP.Status(resultParams);
        }

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        /// <param name="retValue">存储过程返回值</param>
        /// <param name="status">状态标志</param>
        /// <param name="outMessage">输出消息</param>
        public HSPCommandResultRV(int retValue, System.Guid status, string outMessage)
        {
            // Used by HSPCommandResultOutRV's cloning constructor; the values are stored as given
            // and the result is always Available.
            StateForm = HSPResultStateForm.Available;
            _RetValue_ = retValue;
            _Status_ = status;
            _OutMessage_ = outMessage;
        }

        /// <summary>
        /// 验证当前结果是否可用
        /// </summary>
        /// <exception cref="HSPResultError.Unavailable">如果当前结果不可用</exception>
        public void VerifyAvailable()
        {
            // Only Available passes; any other StateForm value throws HSPResultError.Unavailable.
            if (StateForm != HSPResultStateForm.Available)
                throw HSPResultError.Unavailable;
        }

    } // class end


    /// <summary>
    /// （储过程无返回值但有输出值的结果类型）
    /// </summary>
    /// <typeparam name="TOutData">输出数据的类型</typeparam>
    [HDbOrmType()]
    public class HSPCommandResultOut<TOutData> : HSPCommandResult where TOutData : class
    {
        /// <summary>
        /// 输出数据
        /// </summary>
        readonly TOutData _Output_;

        /// <summary>
        /// 是否有输出值
        /// </summary>
        public bool HasOutput => _Output_ != null;

        /// <summary>
        /// 输出（该方法在没有输出值时发生错误）
        /// </summary>
        [HStrictResult()]
        public TOutData Output => GetOutput() ?? throw HSPResultError.OutputDataUnavailable;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPCommandResultOut() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPCommandResultOut(HSPResultParameters resultParams, [HOptional()] TOutData output) : base(resultParams) => _Output_ = output;

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        public HSPCommandResultOut(HSPCommandResultOutN<TOutData> result) : base(result.Success, result.Status, result.OutMessage) => _Output_ = result.Output;

        /// <summary>
        /// 获取输出数据
        /// </summary>
        [HOptionalResult()]
        public TOutData GetOutput()
        {
            // The availability check comes before the null output is returned. HasOutput reads the
            // field directly, so on an Invalid result it gives false instead of throwing.
            VerifyAvailable();
            return _Output_;
        }

    } // class end


    /// <summary>
    /// （储过程有返回值和输出值的结果类型）
    /// </summary>
    /// <typeparam name="TOutData">输出数据的类型</typeparam>
    [HDbOrmType()]
    public class HSPCommandResultOutRV<TOutData> : HSPCommandResultRV where TOutData : class
    {
        /// <summary>
        /// 输出数据
        /// </summary>
        readonly TOutData _Output_;

        /// <summary>
        /// 是否有输出值
        /// </summary>
        public bool HasOutput => _Output_ != null;

        /// <summary>
        /// 输出（该方法在没有输出值时发生错误）
        /// </summary>
        [HStrictResult()]
        public TOutData Output => GetOutput() ?? throw HSPResultError.OutputDataUnavailable;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPCommandResultOutRV() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPCommandResultOutRV(HSPResultParameters resultParams, [HOptional()] TOutData output) : base(resultParams) => _Output_ = output;

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        public HSPCommandResultOutRV(HSPCommandResultOutRVN<TOutData> result) : base(result.RetValue, result.Status, result.OutMessage) => _Output_ = result.Output;

        /// <summary>
        /// 获取输出数据
        /// </summary>
        [HOptionalResult()]
        public TOutData GetOutput()
        {
            // The constructor allows a null output, so this can return null on an Available
            // result. Output adds the OutputDataUnavailable throw for callers that require a
            // value.
            VerifyAvailable();
            return _Output_;
        }

    } // class end

}
