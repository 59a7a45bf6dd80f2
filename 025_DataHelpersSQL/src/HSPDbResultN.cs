/*
 * Declares the parameterless asynchronous delegate shapes used for multi-result work. One family
 * returns a bare list or a tuple of two to five lists and is what the Do_A overloads in
 * HDbQueryPerformer accept. A second family returns an HSPResultN wrapper parameterised by one to
 * five item types. A third adds a leading TOutData type, constrained to a reference type.
 */
namespace DataHelpers.SQL;

using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Threading.Tasks;


/// <summary>
/// Tuple element order fixes meaning: Item1 must hold TList1_Item values, and so on, and the Do_A
/// overload of the same arity returns this tuple untouched.
/// </summary>
[h_db_orm_type]
    public delegate Task<
        (
            List<TList1_Item>,
            List<TList2_Item>
        )
    > HAsyncDbQueryRoutine_2<
        TList1_Item,
        TList2_Item
    >()
    ;


    [h_db_orm_type]
    public delegate Task<
        (
            List<TList1_Item>,
            List<TList2_Item>,
            List<TList3_Item>
        )
    > HAsyncDbQueryRoutine_3<
        TList1_Item,
        TList2_Item,
        TList3_Item
    >()
    ;// HAsyncDbQueryRoutine_3<TList1_Item, TList2_Item, TList3_Item>
    
    
    [h_db_orm_type]
    public delegate Task<
        (
            List<TList1_Item>,
            List<TList2_Item>,
            List<TList3_Item>,
            List<TList4_Item>
        )
    > HAsyncDbQueryRoutine_4<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item
    >()
    ;// HAsyncDbQueryRoutine_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item>
    
    
    
    [h_db_orm_type]
    public delegate Task<
        (
            List<TList1_Item>,
            List<TList2_Item>,
            List<TList3_Item>,
            List<TList4_Item>,
            List<TList5_Item>
        )
    > HAsyncDbQueryRoutine_5<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item,
        TList5_Item
    >()
    ;// HAsyncDbQueryRoutine_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>
    
    
    
/// <summary>
/// The single-list form has no numeric suffix; both performer classes take it for their one-list
/// Do_A.
/// </summary>
[h_db_orm_type]
public delegate Task<
        List<TListItem
        >> HAsyncDbQueryRoutine<
        
        TListItem
        
        >();




/// <summary>
/// This returns a single HSPResultN_2 value rather than a bare tuple, so how the two lists sit
/// inside it is set by that type, not here.
/// </summary>
[h_db_orm_type]
public delegate Task<
    HSPResultN_2<
        TList1_Item,
        TList2_Item
    >
>
HAsyncSPRoutineN_2<
    TList1_Item,
    TList2_Item
>();

[h_db_orm_type]
public delegate Task<
    HSPResultN_3<
        TList1_Item,
        TList2_Item,
        TList3_Item
    >
>
HAsyncSPRoutineN_3<
    TList1_Item,
    TList2_Item,
    TList3_Item
>();

[h_db_orm_type]
public delegate Task<
    HSPResultN_4<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item
    >
>
HAsyncSPRoutineN_4<
    TList1_Item,
    TList2_Item,
    TList3_Item,
    TList4_Item
>();

[h_db_orm_type]
public delegate Task<
    HSPResultN_5<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item,
        TList5_Item
    >
>
HAsyncSPRoutineN_5<
    TList1_Item,
    TList2_Item,
    TList3_Item,
    TList4_Item,
    TList5_Item
>();





[h_db_orm_type]
public delegate Task<
        HSPResultN<
        TListItem
        >> HAsyncSPRoutineN<
        
        TListItem
        
        >();




/// <summary>
/// The out variants put TOutData first and constrain it to a reference type, so a value type such
/// as int cannot be supplied for it; the item types stay unconstrained.
/// </summary>
[h_db_orm_type]
public delegate Task<
        HSPResultOutN_2<
        TOutData,
        TList1_Item,
        TList2_Item
        >> HAsyncSPRoutineOutN_2<
        
        TOutData,
        TList1_Item,
        TList2_Item
        
        >()
        
        where TOutData : class;

[h_db_orm_type]
public delegate Task<
        HSPResultOutN_3<
        TOutData,
        TList1_Item,
        TList2_Item,
        TList3_Item
        >> HAsyncSPRoutineOutN_3<
        
        TOutData,
        TList1_Item,
        TList2_Item,
        TList3_Item
        
        >()
        
        where TOutData : class;
        
        
/// <summary>
/// The largest out-data variant here takes four list types beside TOutData.
/// </summary>
[h_db_orm_type]
public delegate Task<
        HSPResultOutN_4<
        TOutData,
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item
        >> HAsyncSPRoutineOutN_4<
        
        TOutData,
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item
        
        >()
        
        where TOutData : class;
