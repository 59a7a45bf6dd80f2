using System.Collections.Generic;

namespace CommonHelpers
{
    /// <summary>
    /// 数据库存储过程的结果类型（只带有一个列表的、返回值和输出值都为空的）
    /// </summary>
    /// <typeparam name="TListItem">列表项数据类型</typeparam>
    [HDbOrmType()]
    public partial class HSPResult<TListItem> : HSPCommandResult
    {
        /// <summary>
        /// 存储过程返回的列表
        /// </summary>
        readonly List<TListItem> _List_;

        /// <summary>
        /// 是否有列表
        /// </summary>
        public bool HasList => _List_ != null;

        /// <summary>
        /// 存储过程返回的列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TListItem> List => GetList() ?? throw HSPResultError.OutputListUnavailable;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResult() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResult(HSPResultParameters resultParams,
        [HOptional()] List<TListItem> list) : base(resultParams) => _List_ = list;

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        public HSPResult(HSPResultN<TListItem> result) : base(result.Success, result.Status, result.OutMessage) => _List_ = result.List;

        /// <summary>
        /// 获取输出列表
        /// </summary>
        [HOptionalResult()]
        public List<TListItem> GetList()
        {
            // The availability check runs first, so List on an unfilled result throws Unavailable,
            // not OutputListUnavailable. HasList does not check availability and returns false on
            // an unfilled result.
            VerifyAvailable();
            // The list passed to the constructor is kept as the same reference, so a caller that
            // still holds it can change what this result returns. Null means no list, while an
            // empty list counts as present: HasList is true and List does not throw.
            return _List_;
        }

    } // class end

    /// <summary>
    /// （存储过程有返回值，带一个列表，且没有输出值的结果类型）
    /// </summary>
    /// <typeparam name="TListItem">列表项数据类型</typeparam>
    [HDbOrmType()]
    public class HSPResultRV<TListItem> : HSPCommandResultRV
    {
        /// <summary>
        /// 存储过程返回的列表
        /// </summary>
        readonly List<TListItem> _List_;

        /// <summary>
        /// 是否有列表
        /// </summary>
        public bool HasList => _List_ != null;

        /// <summary>
        /// 存储过程返回的列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TListItem> List => GetList() ?? throw HSPResultError.OutputListUnavailable;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResultRV() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResultRV(HSPResultParameters resultParams,
        [HOptional()] List<TListItem> list) : base(resultParams) => _List_ = list;

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        public HSPResultRV(HSPResultRVN<TListItem> result) : base(result.RetValue, result.Status, result.OutMessage) => _List_ = result.List;

        /// <summary>
        /// 获取输出列表
        /// </summary>
        [HOptionalResult()]
        public List<TListItem> GetList()
        {
            // Same order as in HSPResult: the availability check runs before the strict null check
            // in List. Null means no list; an empty list counts as present.
            VerifyAvailable();
            return _List_;
        }

    } // class end

    /// <summary>
    /// （储过程有输出值，带返回一个列表，且没有返回值的结果类型）
    /// </summary>
    /// <typeparam name="TOutData">输出数据的类型</typeparam>
    /// <typeparam name="TListItem">列表项数据类型</typeparam>
    [HDbOrmType()]
    public class HSPResultOut<TOutData, TListItem> : HSPCommandResultOut<TOutData> where TOutData : class
    {
        /// <summary>
        /// 存储过程返回的列表
        /// </summary>
        readonly List<TListItem> _List_;

        /// <summary>
        /// 是否有列表
        /// </summary>
        public bool HasList => _List_ != null;

        /// <summary>
        /// 存储过程返回的列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TListItem> List => GetList() ?? throw HSPResultError.OutputListUnavailable;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResultOut() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResultOut(HSPResultParameters resultParams,
        [HOptional()] TOutData output,
        [HOptional()] List<TListItem> list) : base(resultParams, output) => _List_ = list;

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        public HSPResultOut(HSPResultOutN<TOutData, TListItem> result) : base(result) => _List_ = result.List;

        /// <summary>
        /// 获取输出列表
        /// </summary>
        [HOptionalResult()]
        public List<TListItem> GetList()
        {
            // The list check comes after the base constructor has already validated resultParams
            // and stored the output, so a null resultParams throws before any list is stored.
            VerifyAvailable();
            return _List_;
        }

    } // class end

    /// <summary>
    /// （储过程有返回值和输出值，且带一个列表的结果类型）
    /// </summary>
    /// <typeparam name="TOutData">输出数据的类型</typeparam>
    /// <typeparam name="TListItem">列表项数据类型</typeparam>
    [HDbOrmType()]
    public class HSPResultOutRV<TOutData, TListItem> : HSPCommandResultOutRV<TOutData> where TOutData : class
    {
        /// <summary>
        /// 存储过程返回的列表
        /// </summary>
        readonly List<TListItem> _List_;

        /// <summary>
        /// 是否有列表
        /// </summary>
        public bool HasList => _List_ != null;

        /// <summary>
        /// 存储过程返回的列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TListItem> List => GetList() ?? throw HSPResultError.OutputListUnavailable;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResultOutRV() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResultOutRV(HSPResultParameters resultParams,
        [HOptional()] TOutData output,
        [HOptional()] List<TListItem> list) : base(resultParams, output) => _List_ = list;

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        public HSPResultOutRV(HSPResultOutRVN<TOutData, TListItem> result) : base(result) => _List_ = result.List;

        /// <summary>
        /// 获取输出列表
        /// </summary>
        [HOptionalResult()]
        public List<TListItem> GetList()
        {
            // Same order as the other list readers: Unavailable is raised before
            // OutputListUnavailable can be.
            VerifyAvailable();
            return _List_;
        }

    } // class end

    /// <summary>
    /// （储过程有输出值，且带两个列表的结果类型）
    /// </summary>
    /// <typeparam name="TOutData">输出数据的类型</typeparam>
    /// <typeparam name="TList1_Item">第一个列表的列表项数据类型</typeparam>
    /// <typeparam name="TList2_Item">第二个列表的列表项数据类型</typeparam>
    [HDbOrmType()]
    public class HSPResultOut_2<TOutData, TList1_Item, TList2_Item> : HSPCommandResultOut<TOutData> where TOutData : class
    {
        /// <summary>
        /// 输出到"第一个"列表
        /// </summary>
        readonly List<TList1_Item> _List_1_;

        /// <summary>
        /// 输出到"第二个"列表
        /// </summary>
        readonly List<TList2_Item> _List_2_;

        /// <summary>
        /// 是否有列表 1
        /// </summary>
        public bool HasList_1 => _List_1_ != null;

        /// <summary>
        /// 是否有列表 2
        /// </summary>
        public bool HasList_2 => _List_2_ != null;

        /// <summary>
        /// 输出到"第一个"列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

        /// <summary>
        /// 输出到"第二个"列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResultOut_2() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="list_1">输出到"第一个"列表</param> 
        /// <param name="list_2">输出到"第二个"列表</param> 
        public HSPResultOut_2(HSPResultParameters resultParams,
        [HOptional()] TOutData output,
        [HOptional()] List<TList1_Item> list_1,
        [HOptional()] List<TList2_Item> list_2) : base(resultParams, output) { _List_1_ = list_1; _List_2_ = list_2; }

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        public HSPResultOut_2(HSPResultOutN_2<TOutData, TList1_Item, TList2_Item> result) : base(result)
        {
            // The lists are taken from the source result's public List_1 and List_2, so the copy
            // shares the same list instances rather than duplicating them.
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
        }

        /// <summary>
        /// 获取输出到"第一个"列表
        /// </summary>
        [HOptionalResult()]
        public List<TList1_Item> GetList_1()
        {
            // Each list has its own availability check and its own strict error
            // (OutputListUnavailable_1 / _2), so a caller can tell which list was missing. Either
            // list may be null independently of the other.
            VerifyAvailable();
            return _List_1_;
        }

        /// <summary>
        /// 获取输出到"第二个"列表
        /// </summary>
        [HOptionalResult()]
        public List<TList2_Item> GetList_2()
        {
            // A null second list does not affect the first; the HasList_1 and HasList_2 checks are
            // independent and never throw.
            VerifyAvailable();
            return _List_2_;
        }
    } // class end

    /// <summary>
    /// （储过程有返回值和输出值，且带两个列表的结果类型）
    /// </summary>
    /// <typeparam name="TOutData">输出数据的类型</typeparam>
    /// <typeparam name="TList1_Item">第一个列表的列表项数据类型</typeparam>
    /// <typeparam name="TList2_Item">第二个列表的列表项数据类型</typeparam>
    [HDbOrmType()]
    public class HSPResultOutRV_2<TOutData, TList1_Item, TList2_Item> : HSPCommandResultOutRV<TOutData> where TOutData : class
    {
        /// <summary>
        /// 输出到"第一个"列表
        /// </summary>
        readonly List<TList1_Item> _List_1_;

        /// <summary>
        /// 输出到"第二个"列表
        /// </summary>
        readonly List<TList2_Item> _List_2_;

        /// <summary>
        /// 是否有列表 1
        /// </summary>
        public bool HasList_1 => _List_1_ != null;

        /// <summary>
        /// 是否有列表 2
        /// </summary>
        public bool HasList_2 => _List_2_ != null;

        /// <summary>
        /// 输出到"第一个"列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

        /// <summary>
        /// 输出到"第二个"列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResultOutRV_2() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResultOutRV_2(HSPResultParameters resultParams,
        [HOptional()] TOutData output,
        [HOptional()] List<TList1_Item> list_1,
        [HOptional()] List<TList2_Item> list_2) : base(resultParams, output) { _List_1_ = list_1; _List_2_ = list_2; }

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        public HSPResultOutRV_2(HSPResultOutRVN_2<TOutData, TList1_Item, TList2_Item> result) : base(result)
        {
            // The lists are shared with the source result, not copied.
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
        }

        /// <summary>
        /// 获取输出到"第一个"列表
        /// </summary>
        [HOptionalResult()]
        public List<TList1_Item> GetList_1()
        {
            // Unavailable is raised before OutputListUnavailable_1 for an unfilled result.
            VerifyAvailable();
            return _List_1_;
        }

        /// <summary>
        /// 获取输出到"第二个"列表
        /// </summary>
        [HOptionalResult()]
        public List<TList2_Item> GetList_2()
        {
            // Unavailable is raised before OutputListUnavailable_2 for an unfilled result.
            VerifyAvailable();
            return _List_2_;
        }
    } // class end

    /// <summary>
    /// （储过程有输出值，且带三个列表的结果类型）
    /// </summary>
    /// <typeparam name="TOutData">输出数据的类型</typeparam>
    /// <typeparam name="TList1_Item">第一个列表的列表项数据类型</typeparam>
    /// <typeparam name="TList2_Item">第二个列表的列表项数据类型</typeparam>
    /// <typeparam name="TList3_Item">第三个列表的列表项数据类型</typeparam>
    [HDbOrmType()]
    public class HSPResultOut_3<TOutData, TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultOut<TOutData> where TOutData : class
    {
        /// <summary>
        /// 输出到"第一个"列表
        /// </summary>
        readonly List<TList1_Item> _List_1_;

        /// <summary>
        /// 输出到"第二个"列表
        /// </summary>
        readonly List<TList2_Item> _List_2_;

        /// <summary>
        /// 输出到"第三个"列表
        /// </summary>
        readonly List<TList3_Item> _List_3_;

        /// <summary>
        /// 是否有列表 1
        /// </summary>
        public bool HasList_1 => _List_1_ != null;

        /// <summary>
        /// 是否有列表 2
        /// </summary>
        public bool HasList_2 => _List_2_ != null;

        /// <summary>
        /// 是否有列表 3
        /// </summary>
        public bool HasList_3 => _List_3_ != null;

        /// <summary>
        /// 输出到"第一个"列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

        /// <summary>
        /// 输出到"第二个"列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;

        /// <summary>
        /// 输出到"第三个"列表（该方法在没有列表时发生错误）
        /// </summary>
        [HStrictResult()]
        public List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;

        /// <summary>
        /// 构造函数
        /// </summary>
        public HSPResultOut_3() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="list_1">输出到"第一个"列表</param> 
        /// <param name="list_2">输出到"第二个"列表</param> 
        /// <param name="list_3">输出到"第三个"列表</param> 
        public HSPResultOut_3(HSPResultParameters resultParams,
        [HOptional()] TOutData output,
        [HOptional()] List<TList1_Item> list_1,
        [HOptional()] List<TList2_Item> list_2,
        [HOptional()] List<TList3_Item> list_3) : base(resultParams, output) { _List_1_ = list_1; _List_2_ = list_2; _List_3_ = list_3; }

        /// <summary>
        /// 构造函数（用于克隆）
        /// </summary>
        public HSPResultOut_3(HSPResultOutN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result) : base(result)
        {
            // All three lists are taken by reference from the source result; any of them may be
            // null on its own.
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
            _List_3_ = result.List_3;
        }

        /// <summary>
        /// 获取输出到"第一个"列表
        /// </summary>
        [HOptionalResult()]
        public List<TList1_Item> GetList_1()
        {
            // The availability check runs before the strict accessor's null check, so an unfilled
            // result always throws Unavailable.
            VerifyAvailable();
            return _List_1_;
        }

        /// <summary>
        /// 获取输出到"第二个"列表
        /// </summary>
        [HOptionalResult()]
        public List<TList2_Item> GetList_2()
        {
            // The second list has its own strict error, OutputListUnavailable_2, separate from the
            // errors for the other lists.
            VerifyAvailable();
            return _List_2_;
        }

        /// <summary>
        /// 获取输出到"第三个"列表
        /// </summary>
        [HOptionalResult()]
        public List<TList3_Item> GetList_3()
        {
            // The third list is checked the same way; a null here only affects List_3 and
            // HasList_3.
            VerifyAvailable();
            return _List_3_;
        }
    } // class end

}
