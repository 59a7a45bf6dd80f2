/*
 * Runs caller-supplied asynchronous database work and turns every exception it raises into an
 * HDbException, so callers handle one exception type. HDbAccessPerformer wraps bodies that return
 * nothing or a single value. Its overloads that take a procedure name attach that name to the
 * exception before it leaves. HDbQueryPerformer does the same for routines returning one to five
 * lists, and the multi-list forms pack those lists into a value tuple. No state is shared, and
 * each call awaits its body once and passes the result straight through.
 */
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Collections.Generic;


namespace CommonHelpers {
    //
    // ORM
    //

    [HDbOrmType]
    public static class HDbAccessPerformer {

        //
        // ASYNC, NO BODY FUNCTION RESULT
        //

        public static async Task Do_A(System.Func<Task> bodyA) {
            
            // The body is awaited inside the try so that exceptions from its asynchronous part,
            // not just from its synchronous start, reach the catch clauses below.
            try {
                await bodyA();
            }
            catch (HDbException dbEx) { 
                // An HDbException from the body, for example from a nested Do_A call, is rethrown
                // without a second layer of wrapping. This clause must stay before the
                // System.Exception one, because C# rejects a catch that an earlier, more general
                // catch already covers.
                throw dbEx; 
            }
            catch (System.Exception ex) {
                // Any other failure, such as a SqlException, becomes an HDbException built from
                // the original exception.
                throw new HDbException(ex); 
            }
        }

        //
        // ASYNC, WITH BODY FUNCTION RESULT
        //
        
        public static async Task<R> Do_A<R>(System.Func<Task<R>> bodyA) {
            
            try {
                // The body's result is returned unchanged; a failure yields no value, since every
                // path out of a catch throws.
                return await bodyA();
            }
            catch (HDbException dbEx) {
                throw dbEx; 
            }
            catch (System.Exception ex) { 
                throw new HDbException(ex); 
            }
        }

        //
        // Overload: Used to pass stored procedure name
        //

        public static async Task Do_A( string procedureName, System.Func<Task> bodyA) {
            
            try {
                await bodyA();
            }
            catch (HDbException dbEx) { 
                // An exception that is already wrapped is given this call's procedure name through
                // set__procedureName before being rethrown, so a failure from a nested call also
                // carries the name passed here.
                dbEx.set__procedureName(procedureName);
                throw dbEx; 
            }
            catch (System.Exception ex) {
                // A new wrapper receives the procedure name directly when it is constructed.
                throw new HDbException(ex, procedureName); 
            }
        }

        //
        // Overload: Used to pass stored procedure name
        //
        
        public static async Task<R> Do_A<R>( string procedureName, System.Func<Task<R>> bodyA) {
            
            try {
                // Same flow as the overload without a result, with the body's value passed back to
                // the caller.
                return await bodyA();
            }
            catch (HDbException dbEx) {
                dbEx.set__procedureName(procedureName);
                throw dbEx; 
            }
            catch (System.Exception ex) { 
                throw new HDbException(ex, procedureName); 
            }
        }

        

    }
    
    //
    // ORM
    //

    [HDbOrmType]
    public static class HDbQueryPerformer {


        //
        // Async
        //

        public async static Task< List<TListItem> > Do_A<TListItem>( 
                                                                                HAsyncDbQueryRoutine< TListItem > bodyA
                                                                            ) {
            
            try {
                // The routine is invoked with no arguments, so whatever it queries must already be
                // captured inside it; its list is returned as is.
                return await bodyA(); 
            }
            catch (HDbException dbEx) {
                
                throw dbEx; 
            }
            catch (System.Exception ex) {
                
                // Wrapped without a procedure name, because none of the query performer's
                // overloads receive one.
                throw new HDbException(ex); 
            }
        }

        //
        // Async - ValueTuple 2
        //

        public async static Task< ( List<TList1_Item>, List<TList2_Item> ) > Do_A<TList1_Item, TList2_Item>( 
                                                                                                                                HAsyncDbQueryRoutine_2< TList1_Item, TList2_Item > bodyA
                                                                                                                            ) {
            
            try {
                // The two lists come back as one tuple from a single await, so the caller gets
                // both lists together or an HDbException, never one list alone.
                return await bodyA(); 
            }
            catch (HDbException dbEx) 
                                    { throw dbEx; }
            catch (System.Exception ex) 
                                    { throw new HDbException(ex); }
        }

        //
        // Async - ValueTuple 3
        //

        public async static Task< ( List<TList1_Item>, List<TList2_Item>, List<TList3_Item> ) > 

            Do_A<TList1_Item, TList2_Item, TList3_Item>(

                    HAsyncDbQueryRoutine_3< TList1_Item, TList2_Item, TList3_Item > bodyA
                                                                                                                

            ) {
                
                try {
                    // Three-list form; error handling matches the single-list form.
                    return await bodyA(); 
                }
                catch (HDbException dbEx)      { throw dbEx; }
                catch (System.Exception ex)     { throw new HDbException(ex); }
            }

        //
        // Async - ValueTuple 4
        //

        public async static Task< ( List<TList1_Item>, List<TList2_Item>, List<TList3_Item>, List<TList4_Item> ) > 
            
            Do_A<TList1_Item, TList2_Item, TList3_Item, TList4_Item>( 

                    HAsyncDbQueryRoutine_4< TList1_Item, TList2_Item, TList3_Item, TList4_Item > bodyA
                                                                                                                

                        ) {
                
                try {
                    // Four-list form, with the same pass-through and wrapping rules.
                    return await bodyA(); 
                }
                catch (HDbException dbEx)      { throw dbEx; }
                catch (System.Exception ex)     { throw new HDbException(ex); }
            }

        //
        // Async - ValueTuple 5
        //

        public async static Task< ( List<TList1_Item>, List<TList2_Item>, List<TList3_Item>, List<TList4_Item>, List<TList5_Item> ) > 
            
            Do_A<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>( 
            
                    HAsyncDbQueryRoutine_5< TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item > bodyA
                                                                                                                
                        ) {
                
                try {
                    // Five lists is the largest tuple shape offered here; any further shape would
                    // need its own routine delegate type and its own overload like these.
                    return await bodyA(); 
                }
                catch (HDbException dbEx)      { throw dbEx; }
                catch (System.Exception ex)     { throw new HDbException(ex); }
            }


    }

}
