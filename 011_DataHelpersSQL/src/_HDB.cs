/*
 * Shared helpers for running SQL Server commands and mapping their results. Reader results flow
 * from an SqlCommand or an HSqlOperator into RSetToList or RSetToList_A, which build one item per
 * row through AssignProperties and can close the reader; the DoReaderCommand overloads chain these
 * with closeReader set. GetFieldIndex resolves column ordinals with an optional caller-supplied
 * cache. GetFieldValue, GetOutputParameterValue and GetSPReturnValue unbox values under DBNull and
 * cast rules and raise localized exceptions. CreateSPCommand* builds stored-procedure commands
 * that carry the shared static CommandTimeout.
 */
using System;
using System.Data.SqlClient; 
using System.Collections.Generic;  

using SysData = System.Data; 
using System.Threading.Tasks;
using bratalio;

namespace DataHelpers.SQL {

/// <summary>
/// Internal extension shorthands that forward to bratalio helpers; STR is the only member here with
/// logic of its own.
/// </summary>
static class Extensions
{
	[strict_result]
	public static 
	T  NN<T>( this T    sourceInstance ) 
	   where  T: class                                      =>    bratalio.not_null._(sourceInstance)
	;
	[strict_result, returns_source]
	public static 
	nint  NZ(   this nint    sourcePtr    )                 =>    bratalio.not_null._(sourcePtr)
	;
	[strict_result]
	public static 
	T   V<T>( this T? sourceNullableValue )     where T: struct   =>   bratalio.not_null.V(sourceNullableValue)
	;

	/// <summary>
	/// With throwOnNull false, a null obj and a null ToString result both give an empty string, so
	/// STR(null, false) returns "". With throwOnNull true, a null obj is passed to NN and a null
	/// ToString result is passed to str.NN().
	/// </summary>
	public static string  STR( this object obj, bool throwOnNull = true/*обратная совместимость*/
	                      )
	{
		if ( obj is null  &&  !throwOnNull )  return "";
		string  str = obj .NN() .ToString();
		return  str ?? ( throwOnNull ? str.NN() : "" );
	}

	public static string   TXT( this string multilineStr ) => bratalio.str.TXT(multilineStr);
	public static string TXT_N( this string multilineStr ) => bratalio.str.TXT_N(multilineStr);
	public static string TXT_E( this string multilineStr ) => bratalio.str.TXT_E(multilineStr);

	public static string   FMT( this string messageFmt, params object[] args ) => 
	                       bratalio.str.FMT(messageFmt, args);

	public static string EM( this Exception e ) => bratalio.except.EM(e);
	public static string EM( this Exception e, params Type[] packingExceptionTypes ) => bratalio.except.EM(e, packingExceptionTypes);
}

/// <summary>
/// Builds HDatabaseException instances through bratalio.e_impl, either from a format string and
/// arguments or by wrapping an existing exception.
/// </summary>
public static class HDBExceptionCreator
{
	public static HDatabaseException
	 New(string messageFmt, params object[] args)
	{
		return   bratalio.e_impl<HDatabaseException>.New(messageFmt, args);
	}
	public static HDatabaseException
	 New(Exception error)
	{
		return   bratalio.e_impl<HDatabaseException>.New(error);
	}
}

/// <summary>
/// Each getter builds a new HDatabaseException whose text bratalio.local.T selects from an English
/// and a Russian message, so every access yields a fresh instance that is ready to throw.
/// </summary>
public static class HDBExceptions
{
	public static HDatabaseException
	 ExpectedResultSetWasNotReceived { get =>
		 new
		(bratalio.local.T("Expected result-set was not recieved.", 
		         "Ожидаемый резалт-сет не был получен." 
		         ) )
	 ;} 
	public static HDatabaseException
	 NotMoreThanOneRecordWasExpectedInRSet { get =>
		 new 
		(bratalio.local.T("Not more than one record was expected in result-set.", 
		          "Ожидалось не более одной записи в резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 NotMoreThanOneRecordWasExpectedIn1stRSet { get =>
		 new 
		(bratalio.local.T("Not more than one record was expected in 1-st result-set.", 
		          "Ожидалось не более одной записи в 1-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 NotMoreThanOneRecordWasExpectedIn2ndRSet { get =>
		 new 
		(bratalio.local.T("Not more than one record was expected in 2-nd result-set.", 
		          "Ожидалось не более одной записи во 2-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 NotMoreThanOneRecordWasExpectedIn3rdRSet { get =>
		 new 
		(bratalio.local.T("Not more than one record was expected in 3-rd result-set.", 
		          "Ожидалось не более одной записи в 3-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 NotMoreThanOneRecordWasExpectedIn4thRSet { get =>
		 new 
		(bratalio.local.T("Not more than one record was expected in 4-th result-set.", 
		          "Ожидалось не более одной записи в 4-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 NotMoreThanOneRecordWasExpectedIn5thRSet { get =>
		 new 
		(bratalio.local.T("Not more than one record was expected in 5-th result-set.", 
		          "Ожидалось не более одной записи в 5-м резалт-сете." 
		          ) )
	 ;} 

	public static HDatabaseException
	 ExactlyOneRecordWasExpectedInRSet { get =>
		 new 
		(bratalio.local.T("Exactly one record was expected in result-set.", 
		          "Ожидалась ровно одна запись в резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 ExactlyOneRecordWasExpectedIn1stRSet { get =>
		 new 
		(bratalio.local.T("Exactly one record was expected in 1-st result-set.", 
		          "Ожидалась ровно одна запись в 1-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 ExactlyOneRecordWasExpectedIn2ndRSet { get =>
		 new 
		(bratalio.local.T("Exactly one record was expected in 2-nd result-set.", 
		          "Ожидалась ровно одна запись во 2-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 ExactlyOneRecordWasExpectedIn3rdRSet { get =>
		 new 
		(bratalio.local.T("Exactly one record was expected in 3-rd result-set.", 
		          "Ожидалась ровно одна запись в 3-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 ExactlyOneRecordWasExpectedIn4thRSet { get =>
		 new 
		(bratalio.local.T("Exactly one record was expected in 4-th result-set.", 
		          "Ожидалась ровно одна запись в 4-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 ExactlyOneRecordWasExpectedIn5thRSet { get =>
		 new 
		(bratalio.local.T("Exactly one record was expected in 5-th result-set.", 
		          "Ожидалась ровно одна запись в 5-м резалт-сете." 
		          ) )
	 ;} 

	public static HDatabaseException
	 AtLeastOneRecordWasExpectedInRSet { get =>
		 new 
		(bratalio.local.T("At least one record was expected in result-set.", 
		          "Ожидалась как минимум одна запись в резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 AtLeastOneRecordWasExpectedIn1stRSet { get =>
		 new 
		(bratalio.local.T("At least one record was expected in 1-st result-set.", 
		          "Ожидалась как минимум одна запись в 1-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 AtLeastOneRecordWasExpectedIn2ndRSet { get =>
		 new 
		(bratalio.local.T("At least one record was expected in 2-nd result-set.", 
		          "Ожидалась как минимум одна запись во 2-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 AtLeastOneRecordWasExpectedIn3rdRSet { get =>
		 new 
		(bratalio.local.T("At least one record was expected in 3-rd result-set.", 
		          "Ожидалась как минимум одна запись в 3-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 AtLeastOneRecordWasExpectedIn4thRSet { get =>
		 new 
		(bratalio.local.T("At least one record was expected in 4-th result-set.", 
		          "Ожидалась как минимум одна запись в 4-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 AtLeastOneRecordWasExpectedIn5thRSet { get =>
		 new 
		(bratalio.local.T("At least one record was expected in 5-th result-set.", 
		          "Ожидалась как минимум одна запись в 5-м резалт-сете." 
		          ) )
	 ;} 

	public static HDatabaseException
	 MoreThanOneRecordWereExpectedInRSet { get =>
		 new 
		(bratalio.local.T("More than one record were expected in result-set.", 
		          "Ожидалось более чем одна запись в резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 MoreThanOneRecordWereExpectedIn1stRSet { get =>
		 new 
		(bratalio.local.T("More than one record were expected in 1-st result-set.",  
		          "Ожидалось более чем одна запись в 1-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 MoreThanOneRecordWereExpectedIn2ndRSet { get =>
		 new 
		(bratalio.local.T("More than one record were expected in 2-nd result-set.", 
		          "Ожидалось более чем одна запись во 2-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 MoreThanOneRecordWereExpectedIn3rdRSet { get =>
		 new 
		(bratalio.local.T("More than one record were expected in 3-rd result-set.", 
		          "Ожидалось более чем одна запись в 3-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 MoreThanOneRecordWereExpectedIn4thRSet { get =>
		 new 
		(bratalio.local.T("More than one record were expected in 4-th result-set.", 
		          "Ожидалось более чем одна запись в 4-м резалт-сете." 
		          ) )
	 ;} 
	public static HDatabaseException
	 MoreThanOneRecordWereExpectedIn5thRSet { get =>
		 new 
		(bratalio.local.T("More than one record were expected in 5-th result-set.", 
		          "Ожидалось более чем одна запись в 5-м резалт-сете." 
		          ) )
	 ;} 

	public static HDatabaseException 
	 SecondResultSetWasExpected { get => 
		 new
		(bratalio.local.T("2-nd result-set was expected.", 
		         "Ожидался 2-й резалт-сет." 
		         ) )
	 ;}
	public static HDatabaseException 
	 ThirdResultSetWasExpected { get => 
		 new
		(bratalio.local.T("3-rd result-set was expected.", 
		         "Ожидался 3-й резалт-сет." 
		         ) )
	 ;}
	public static HDatabaseException 
	 FourthResultSetWasExpected { get => 
		 new
		(bratalio.local.T("4-th result-set was expected.",
		         "Ожидался 4-й резалт-сет." 
		         ) )
	 ;}
	public static HDatabaseException 
	 FifthResultSetWasExpected { get => 
		 new
		(bratalio.local.T("5-th result-set was expected.", 
		         "Ожидался 5-й резалт-сет." 
		         ) )
	 ;}
	public static HDatabaseException 
	 InconsistentQueryResult { get => 
		 new
		(bratalio.local.T("Database query has returned inconsistent result.",
		         "Запрос к базе данных вернул противоречивый результат." 
		         ) )
	 ;}
}

public static class HDB
{
	#region        "to List" methods

		/// <summary>
		/// Turns every remaining row of the current result set into a list, creating each item with
		/// new() and letting AssignProperties read the row. The result is null, not an empty list,
		/// when the reader has no columns (FieldCount 0), and an empty list when columns exist but
		/// no rows do. With closeReader true the reader is closed and disposed on both the success
		/// and the failure path.
		/// </summary>
		public static List<RSet_Item>              RSetToList<RSet_Item>    (
		                SqlDataReader             dataReader,
		                bool                      closeReader = false
		)   where  RSet_Item: HIFromDataReaderItem,    new()     ///  СИНХРОННО
		{
			  List<RSet_Item> rset = null;

			try 
			      {                    
				if ( dataReader.FieldCount  >  0 )
				{
					rset = new List<RSet_Item>();
					while (  dataReader.Read()   )
					{
						#region Create item code

						RSet_Item    item = new RSet_Item();
						item.AssignProperties( dataReader );
						
						rset.Add( item );
						#endregion
					}
				}
			} 
			catch     
			{ 
				// On failure the close goes through bratalio.ops.Try, and the bare throw then
				// rethrows the caught exception with its original stack trace.
				bratalio.ops.Try( closeReaderIfRequested ); 
				throw;  
			}
			closeReaderIfRequested();
			
			return  rset ;
			      
			   // Local function shared by both paths. It does nothing when closeReader is false,
			   // which leaves the reader open and positioned for the caller.
			   void closeReaderIfRequested()  { if ( closeReader )
                            {
                                 dataReader .Close ();
                                 dataReader .Dispose ();
		 	 	 	 	 	}	   }
		}
		/// <summary>
		/// Asynchronous twin of RSetToList with the same null-on-no-columns and closing rules. Rows
		/// are advanced with ReadAsync, while AssignProperties still runs synchronously for each
		/// row.
		/// </summary>
		public static async Task<List<RSet_Item>>  
		               RSetToList_A<RSet_Item>  (
		                SqlDataReader             dataReader,
		                bool                      closeReader = false
		)   where  RSet_Item: HIFromDataReaderItem,    new()      ///  АСИНХРОННО
		{
			  List<RSet_Item> rset = null;

			try 
			      {
				if ( dataReader.FieldCount  >  0 )
				{
					rset = new List<RSet_Item>();
					while (  await dataReader.ReadAsync().ConfigureAwait(false)   )///│ АСИНХРОННО!
					{
						#region Create item code

						RSet_Item    item = new RSet_Item();
						item.AssignProperties( dataReader );
						
						rset.Add( item );
						#endregion
					}
				}
			} 
			catch   { bratalio.ops.Try( closeReaderIfRequested );  throw;  }
			closeReaderIfRequested();
			
			return  rset;
			
			    void closeReaderIfRequested()   {  if ( closeReader )
                               { 
                                    dataReader .Close ();
                                    dataReader .Dispose ();
                           }    }
		}
	
	#endregion     "to List" methods


	#region        DoReaderCommand

		/// <summary>
		/// Takes ownership of the command: HSqlCommandDispose.ExecuteReader disposes it, and
		/// RSetToList runs with closeReader true, so the command and the reader are both released
		/// once the list is built.
		/// </summary>
		public static List<RSet_Item>  DoReaderCommand<RSet_Item>(
		               [req] ref SqlCommand   command
		)   where  RSet_Item: HIFromDataReaderItem,    new() 
		{                      bratalio.arg_check.NN( command, nameof(command) ); 
			return  RSetToList <RSet_Item>( HSqlCommandDispose.ExecuteReader( ref command ), 
                                                        true                             );  }
		/// <summary>
		/// The reader comes from a new HSqlOperator over the given connection, and passing true
		/// closes it after all rows are read.
		/// </summary>
		public static List<RSet_Item>  DoReaderCommand<RSet_Item>(
		               SqlConnection          connection,
		               string                 commandText 
		)   where  RSet_Item: HIFromDataReaderItem,    new() =>
			RSetToList <RSet_Item>( new HSqlOperator( connection ).ExecuteReader( commandText ), 
                                                 true                                        );  
		public static List<RSet_Item>  DoReaderCommand<RSet_Item>(
		               SqlConnection          connection,
		               string                 commandText,
		               params SqlParameter[]  sqlParams 
		)   where  RSet_Item: HIFromDataReaderItem,    new() =>
			RSetToList <RSet_Item>(
				new HSqlOperator( connection ).ExecuteReader( commandText, 
                                                                           sqlParams   ), 
                                true                                         );  
		/// <summary>
		/// Same flow as the overloads above, with HSqlOperator.ExecuteReaderFmt receiving
		/// commandTextFmt and args.
		/// </summary>
		public static List<RSet_Item>  DoReaderCommandFmt<RSet_Item>(
		               SqlConnection          connection,
		               string                 commandTextFmt,
		               params object[]        args 
		)   where  RSet_Item: HIFromDataReaderItem,    new() =>
			RSetToList <RSet_Item>( 
				new HSqlOperator( connection ).ExecuteReaderFmt( commandTextFmt, args ), 
                                true                                                   );  

	#endregion     DoReaderCommand
	#region        DoReaderCommand_A

		/// <summary>
		/// ExecuteReader_A disposes the command and RSetToList_A closes the reader, so the caller
		/// must not reuse either of them after this call.
		/// </summary>
		public static async Task<List<RSet_Item>>
		        DoReaderCommand_A<RSet_Item>
		(
		        SqlCommand         command
		)   where  RSet_Item: HIFromDataReaderItem,    new()
		{
			   return await
			   RSetToList_A<RSet_Item>( await
			   HSqlCommandDispose.ExecuteReader_A( command ).ConfigureAwait(false),
			                                                       true                    )
			                .ConfigureAwait(false) ;
		}
		/// <summary>
		/// Async counterparts of the connection-based overloads. Each one first awaits the reader
		/// from HSqlOperator and then awaits the list, both with ConfigureAwait(false).
		/// </summary>
		public static async Task<List<RSet_Item>>
		        DoReaderCommand_A<RSet_Item>
		(
		        SqlConnection          connection,
		        string                 commandText
		)   where  RSet_Item: HIFromDataReaderItem,    new()
		{
			   return await
			   RSetToList_A<RSet_Item>
			   (           await
			   new HSqlOperator( connection ).ExecuteReader_A( commandText ).ConfigureAwait(false),
			                                                   true          )
			                .ConfigureAwait(false) ;
		}
		public static async Task<List<RSet_Item>>
		        DoReaderCommand_A<RSet_Item> 
		(
		        SqlConnection          connection,
		        string                 commandText,
		        params SqlParameter[]  sqlParams
		)   where  RSet_Item: HIFromDataReaderItem,    new()
		{
			   return await
			   RSetToList_A<RSet_Item>( await
			   new HSqlOperator( connection ).ExecuteReader_A( commandText,
			                                                   sqlParams   ).ConfigureAwait(false),
					true                    )
			                .ConfigureAwait(false) ;
		}
		public static async Task<List<RSet_Item>>
		        DoReaderCommandFmt_A<RSet_Item> 
		(
		        SqlConnection          connection,
		        string                 commandTextFmt,
		        params object[]        args
		)   where  RSet_Item: HIFromDataReaderItem,    new()
		{
			   return await
			   RSetToList_A<RSet_Item>( await
			   new HSqlOperator(connection).ExecuteReaderFmt_A(commandTextFmt, args).ConfigureAwait(false),
					true                    )
			                .ConfigureAwait(false) ;
		}

	#endregion    DoReaderCommand_A

	#region        FieldValue, SPReturnValue

	 /// <summary>
	 /// Overload without a procedure name, so error messages get no stored-procedure suffix.
	 /// </summary>
	 [opt_result]
	public static T
	 GetFieldValue<T>
	 (
		 SqlDataReader  dataReader,
		 string         fieldName,
		 IDictionary<string, int> fieldIndexer,
		 bool treatNullAsDefaultValue = false
	)
	{	return GetFieldValue<T> ( null, dataReader, fieldName, fieldIndexer, treatNullAsDefaultValue );  }

	 /// <summary>
	 /// Returns -1 when the field is missing and throwIfNotFound is false.
	 /// </summary>
	 [opt_result, opt_through_minus_1]
	public static int
	 GetFieldIndex
	 (
		 SqlDataReader   dataReader,
		 string          fieldName,
		 IDictionary<string, int>    fieldIndexer,
		 bool            throwIfNotFound = false
	)
	{	return GetFieldIndex( null, dataReader, fieldName, fieldIndexer, throwIfNotFound );  }

	 /// <summary>
	 /// Resolves a column ordinal by using fieldIndexer as a cache and falling back to the reader's
	 /// name lookup. A cached index outside 0..FieldCount-1 throws, and a cached index whose column
	 /// name differs (ignoring case) counts as a miss. Example: the cache holds Name→3, FieldCount
	 /// is 5 and GetName(3) is "NAME", so 3 is returned. If GetName(3) were "Id", GetOrdinal would
	 /// be used instead and its result would overwrite the cache entry.
	 /// </summary>
	 [opt_result, opt_through_minus_1]
	public static int GetFieldIndex(   string  procedureName, 
		                               SqlDataReader dataReader, 
		                               string  fieldName, 
		                               IDictionary<string, int> fieldIndexer, 
		                                               bool throwIfNotFound = false )
	{
		int    fieldIdx  = -1;
		if    ( fieldIndexer is not null )
		{
			if (  fieldIndexer .TryGetValue( fieldName, out fieldIdx )   ) 
			{
				if ( !bratalio.ops.IsBetween( fieldIdx, 0, dataReader.FieldCount - 1 ) ) 
					throw HDBExceptionCreator.New
					(
      bratalio.local.T(
      "Field “{0}” was incorrectly found in provided result-set field indexer.{1}", 
      "Поле “{0}” было некорректно найдено в индексаторе полей резалт-сета.{1}" ) , 
				         fieldName,  
				         LFnStoredProcOrEmpty( procedureName ) 
				   ) ;
				   
				// A name mismatch at an in-range index only discards the cached value; the
				// GetOrdinal lookup below supplies the replacement.
				if (  !bratalio.str.Equals( dataReader .GetName(fieldIdx), fieldName, true/*ignoreCase*/ )  )
				   fieldIdx = -1;
			}
			else   fieldIdx = -1;
		}
		
		if ( fieldIdx < 0 )
		{
			try {
				// SqlDataReader.GetOrdinal throws IndexOutOfRangeException for an unknown name.
				// When throwIfNotFound is false that exception is swallowed and -1 is returned.
				fieldIdx   =   dataReader .GetOrdinal( fieldName );
			}
			catch ( IndexOutOfRangeException )
			{
				if ( throwIfNotFound ) 
					throw HDBExceptionCreator.New
					( 
      bratalio.local.T(
      "Field is not found in result-set: “{0}”.{1}", 
      "Поле в резалт-сете не найдено: “{0}”.{1}" ) , 
					  fieldName, 
					  LFnStoredProcOrEmpty( procedureName ) 
					);
			}
			// Only a successful lookup is written back, so a missing field is searched again on
			// every call.
			if ( fieldIdx >= 0  &&  fieldIndexer is not null )
			             fieldIndexer[fieldName] =  fieldIdx ;
		}
		
		return  fieldIdx;
	}

	 /// <summary>
	 /// Shortcut for GetSPReturnValue&lt;Int32&gt;; a null Value gives 0.
	 /// </summary>
	 [opt_result]
	public static int
	 GetSPReturnValue
	 (
		 string         procedureName,
		 SqlParameter   returnValueParam
	)
	{	return  GetSPReturnValue<Int32>( procedureName, returnValueParam );  }

	#region        v s DataReader
	 /// <summary>
	 /// Reads a field of the current row, resolving its index with throwIfNotFound true, so a
	 /// missing column always throws. A non-null value is unboxed with (T), which needs the exact
	 /// stored type: an int column read as long fails and is rethrown as InvalidCastException
	 /// naming the field and the procedure. DBNull yields default(T) when treatNullAsDefaultValue
	 /// is set or bratalio.type.IsNullable reports T as nullable, and otherwise throws
	 /// InvalidCastException.
	 /// </summary>
	 [opt_result]
	public static T
	 GetFieldValue<T>
	 (
		 string         procedureName,
		 SqlDataReader  dataReader,
		 string         fieldName,
		 IDictionary<string, int> fieldIndexer,
		 bool treatNullAsDefaultValue = false
	)
	{
		int          fieldIdx  = GetFieldIndex( procedureName, dataReader, fieldName, 
		                                        fieldIndexer,  throwIfNotFound:true );
		object       value     = dataReader[fieldIdx];
		System.Type  valueType = typeof(T);
		if (   value is not System.DBNull   )
		{
			try {
				return   (T)value;
			}
			catch  (Exception ce)
			{
				throw  new InvalidCastException(
		     bratalio.local.F(
		     "Can not cast value of result-set field “{0}” to type “{1}”.{2}\n{3}", 
		     "Не удаётся привести значение поля резалт-сета “{0}” к типу “{1}”.{2}\n{3}", 
		      fieldName, valueType, LFnStoredProcOrEmpty( procedureName ), ce.Message     ) );
			}
		}
		else {
			if (  treatNullAsDefaultValue  ||  bratalio.type.IsNullable( valueType )  )
			return  default(T);
			else 
			   throw  new InvalidCastException(
			 bratalio.local.F(
			 "Result-set field “{0}” of type “{1}” has null value.{2}", 
			 "Поле резалт-сета “{0}” типа “{1}” содержит нул-значение.{2}", 
	   	          fieldName, valueType, LFnStoredProcOrEmpty( procedureName )    ));
		}
	}
	#endregion     v s DataReader

	#region        v s SqlParameter
	 /// <summary>
	 /// Accepts only Output and InputOutput parameters; any other direction throws an argument
	 /// exception before the value is read. The unboxing and DBNull rules match GetFieldValue.
	 /// Value is read as it stands, so call this after the command has executed and filled the
	 /// output parameters.
	 /// </summary>
	 [opt_result]
	public static T
	 GetOutputParameterValue<T>
	 (
		string        procedureName,
		SqlParameter  parameter,
		bool treatNullAsDefaultValue = false
	)
	{
		string  paramName = parameter.ParameterName;

		if (  !bratalio.ops.IsOneOf( parameter.Direction,  SysData::ParameterDirection.Output, 
		                                      SysData::ParameterDirection.InputOutput )   )
		throw bratalio.e_argument.New
		(  bratalio.local.T(
		   "Parameter “{0}” is not output or input-output parameter.{1}", 
		   "Параметр “{0}” не является выходным либо входным-выходным параметром.{1}"   ), 
		    paramName, 
		    LFnStoredProcOrEmpty( procedureName )    );

		object       value     = parameter.Value;
		System.Type  valueType = typeof(T);
		if (   value is not System.DBNull   )
		{
			try {
				return   (T)value;
			}
			catch  (Exception ce)
			{
				throw   new InvalidCastException(
				   bratalio.local.F(
				   "Can not cast value of “{0}”-parameter to type “{1}”.{2}\n{3}", 
				   "Не удаётся привести значение параметра “{0}” к типу “{1}”.{2}\n{3}", 
				    paramName, valueType, 
				    LFnStoredProcOrEmpty( procedureName ), ce.Message    )        );
			}
		}
		else {
			if (  treatNullAsDefaultValue  ||  bratalio.type.IsNullable( valueType )  )
			return  default(T);
			else  throw   new InvalidCastException(
			  bratalio.local.F(
			  "Output parameter “{0}” of type “{1}” has null value.{2}", 
			  "Выходной параметр “{0}” типа “{1}” содержит нул-значение.{2}", 
			        paramName, valueType, LFnStoredProcOrEmpty( procedureName )   ) );
		}
	}

	 /// <summary>
	 /// A null Value gives default(T). Any other value, DBNull included, goes through the (T)
	 /// unbox, and a cast failure is rethrown as InvalidCastException naming the procedure.
	 /// </summary>
	 [opt_result]
	public static T
	 GetSPReturnValue<T>
	 (
		 string        procedureName,
		 SqlParameter  returnValueParam
	)
	{
		object value = returnValueParam.Value;

		if ( value is null )  return default(T);
		try {
			return  (T)value;
		}
		catch  (Exception ce)
		{
			throw   new InvalidCastException(
			   bratalio.local.F(
			   "Can not cast return value stored procedure [{0}] to type “{1}”.\n{2}", 
			   "Не удаётся привести возвратное значение хранимой процедуры [{0}] к типу “{1}”.\n{2}", 
			   procedureName, typeof(T), ce.Message     ) );
		}
	}
	/// <summary>
	/// Builds the suffix for error messages. It is empty when procedureName is null; otherwise it
	/// is a line break followed by the localized stored-procedure label and the name in brackets.
	/// </summary>
	private static string LFnStoredProcOrEmpty( string procedureName )
	                {
	                  return  procedureName  is null  ?
	                  	     "" :
	          bratalio.str.FMT(
			    "\n({0}: [{1}].)", 
			       bratalio.local.T("Stored procedure", "Хранимая процедура"),
			                                  procedureName   );   }

	#endregion     v s SqlParameter
	#endregion     FieldValue, SPReturnValue

	#region        CommandTimeout, CreateDBCommand
	/// <summary>
	/// Shared by every command built through CreateSPCommandEx. It is volatile so that a value set
	/// on one thread is seen by the others without locking, and the default 0 is the ADO.NET value
	/// for no time limit.
	/// </summary>
	static volatile int _CommandTimeout_ = 0;
	 [def(0), not_negative]
	public  static int CommandTimeout
	{
		get             => _CommandTimeout_;
		// Negative values are passed to bratalio.arg_check.NotNegative_PV before anything is
		// stored.
		set  =>  _CommandTimeout_ = bratalio.arg_check.NotNegative_PV(value);
	}
	/// <summary>
	/// The overloads without Ex pass a null transaction, so the command is created without one.
	/// </summary>
	public static SqlCommand
	 CreateSPCommand
	 (
		 SqlConnection   connection,
		 string          commandText
	)	=>  CreateSPCommandEx(     connection, null, commandText );
	public static SqlCommand
	 CreateSPCommand
	 (
		 SqlConnection   connection,
		 string          commandText,
		 params SqlParameter[] sqlParams
	)	=>  CreateSPCommandEx( connection, null, commandText, sqlParams );
	public static SqlCommand
	 CreateSPCommandFmt
	 (
		SqlConnection   connection,
		string          commandTextFmt,
		params object[] args
	)	=>  CreateSPCommandExFmt(     connection, null, commandTextFmt, args );


	public static SqlCommand
	 CreateSPCommandEx
	 (
		 SqlConnection   connection,
		 SqlTransaction  transaction,
		 string          commandText
	)
	{
		// The transaction is passed to the constructor only when present. Because CommandType is
		// StoredProcedure, commandText is taken as the procedure name. CommandTimeout is copied
		// when the command is created, so later changes to it leave this command unaffected.
		SqlCommand  sqlCommand;
		if     (   transaction != null   )
		      { sqlCommand = new SqlCommand( commandText, connection, transaction ); }
		else  { sqlCommand = new SqlCommand( commandText, connection );              }
		sqlCommand.CommandType = SysData::CommandType.StoredProcedure;
		sqlCommand.CommandTimeout = CommandTimeout;

		return  sqlCommand;
	}
	public static SqlCommand
	 CreateSPCommandEx
	 (
		 SqlConnection   connection,
		 SqlTransaction  transaction,
		 string          commandText,
		 params SqlParameter[] sqlParams
	)
	{
		SqlCommand  sqlCommand  =  CreateSPCommandEx( 
		                                   connection, transaction, commandText );
		// Parameters are added in array order. SqlParameterCollection.Add throws ArgumentException
		// for a parameter that already belongs to another command's collection.
		foreach (  SqlParameter sqlParam  in  sqlParams  )  
		                        sqlCommand.Parameters.Add(  sqlParam  );
		return  sqlCommand;
	}
	/// <summary>
	/// The command text passed on is the result of FMT applied to commandTextFmt and args.
	/// </summary>
	public static SqlCommand
	 CreateSPCommandExFmt
	 (
		 SqlConnection   connection,
		 SqlTransaction  transaction,
		 string          commandTextFmt,
		 params object[] args
	)	=>  CreateSPCommandEx(     connection, transaction, 
	                               Extensions.FMT( commandTextFmt, args ) );
	#endregion     CommandTimeout, CreateDBCommand
}

public static class HSqlCommand
{
	/// <summary>
	/// Appends each parameter to command.Parameters in order, under the same ownership rule as
	/// CreateSPCommandEx.
	/// </summary>
	public static void
	  AddParameters( SqlCommand          command, 
	                 params SqlParameter[] sqlParameters )
	{ 
		foreach (   SqlParameter  p  in  sqlParameters  ) 
		        command.Parameters.Add    (     p         );
	}
}
}
