/*
 * Reads typed values from a SqlDataReader row and from stored procedure output parameters and
 * return values. GetFieldValue turns a column name into an ordinal through GetFieldIndex, which
 * first checks and then fills an optional name-to-ordinal cache. It then applies the null rule
 * chosen by treatNullAsDefaultValue. Output parameters and return values go through
 * HTypeConversionAssistant<T> instead of the reader's typed getters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace CommonHelpers
{
    public static partial class HDB
    {
        [HOptionalResult]
        public static T GetFieldValue<T>
        (
            SqlDataReader   dataReader,
            string          fieldName,
            [HOptional] IDictionary<string, int> fieldIndexer,
            bool            treatNullAsDefaultValue = false
        )
        {
            // One flag drives two rules: when treatNullAsDefaultValue is false, a missing column
            // throws; when it is true, a missing column gives -1 and the method returns
            // default(T).
            int  fieldIndex = HDB.GetFieldIndex(dataReader, fieldName, fieldIndexer,
                                throwIfNotFound : treatNullAsDefaultValue == false);

            if  (fieldIndex < 0)
                return default(T);

            // Example: an int column holding NULL gives 0 when treatNullAsDefaultValue is true,
            // and throws when it is false.
            if  (dataReader.IsDBNull(fieldIndex))
                {
                    if  (treatNullAsDefaultValue == true)
                        return default(T);

                    throw
                        HDBExceptionCreator
                            .Create("field '{0}' is null.", fieldName);

                }

            // This is the reader's own typed getter, so a T that does not match the column's type
            // makes the reader throw InvalidCastException.
            return dataReader.GetFieldValue<T>(fieldIndex);
        }

        [HOptionalResult]
        [HOptionalThroughMinusOne]
        public static int GetFieldIndex
        (
            SqlDataReader           dataReader,
            string                  fieldName,
            [HOptional] IDictionary<string, int> fieldIndexer,
            bool                    throwIfNotFound = false
        )
        {
            int index;

            // A cache hit skips GetOrdinal; with a null fieldIndexer, every call asks the reader.
            if  (ReferenceEquals(fieldIndexer, null) == false
                 && fieldIndexer.TryGetValue(fieldName, out index) == true)
                return index;

            try
            {
                // GetOrdinal throws IndexOutOfRangeException for an unknown name, and any
                // exception here is treated as not found.
                index   = dataReader.GetOrdinal(fieldName);
            }
            catch(Exception error)
            {
                if  (throwIfNotFound == true)
                    throw
                        HDBExceptionCreator.Create("field name '{0}'..." +
                            Environment.NewLine + "...{1}",
                            fieldName, error.Message);

                // -1 marks a column that was not found; GetFieldValue turns it into default(T).
                index   = -1;
            }

            // Only found ordinals are cached, so a missing name is looked up again on every call.
            // Add cannot meet a duplicate here because TryGetValue has just missed, unless another
            // writer added the name in between.
            if  (index >= 0 && ReferenceEquals(fieldIndexer, null) == false)
                fieldIndexer.Add(fieldName, index);

            return index;
        }

        [HOptionalResult]
        [HOptionalThroughMinusOne]
        public static int GetFieldIndex
        (
            [HOptional] string          procedureName,
            SqlDataReader           dataReader,
            string                  fieldName,
            [HOptional] IDictionary<string, int> fieldIndexer,
            bool                    throwIfNotFound = false
        )
        {
            int index;

            // Same lookup and caching as the overload above; only the layout of the error message
            // differs.
            if  (ReferenceEquals(fieldIndexer, null) == false
                 && fieldIndexer.TryGetValue(fieldName, out index) == true)
                return index;

            try
            {
                index   = dataReader.GetOrdinal(fieldName);
            }
            catch(Exception error)
            {
                if  (throwIfNotFound == true)
                    throw
                        HDBExceptionCreator.Create("field name '{0}'...{1}...{2}",
                            fieldName, System.Environment.NewLine, error.Message);

                index   = -1;
            }

            if  (index >= 0 && ReferenceEquals(fieldIndexer, null) == false)
                fieldIndexer.Add(fieldName, index);

            return index;
        }

        [HOptionalResult]
        public static int GetSPReturnValue
        (
            string procedureName,
            SqlParameter returnValueParam
        )
        {
            int spRetVal;

            // A 0 comes back both when TryToGetValue fails and when the procedure really returned
            // 0, so callers cannot tell the two apart from this value.
            if  (HObject.TryToGetValue(returnValueParam, out spRetVal) == false)
                return 0;

            return spRetVal;
        }


        [HOptionalResult]
        public static T GetFieldValue<T>
        (
            [HOptional] string procedureName,
            SqlDataReader dataReader,
            string fieldName,
            [HOptional] IDictionary<string, int> fieldIndexer,
            bool treatNullAsDefaultValue = false
        )
        {
            // Same missing-column and null rules as the first GetFieldValue overload.
            int  fieldIndex = HDB.GetFieldIndex(dataReader, fieldName, fieldIndexer,
                                throwIfNotFound : treatNullAsDefaultValue == false);

            if  (fieldIndex < 0)
                return default(T);

            if  (dataReader.IsDBNull(fieldIndex))
                {
                    if  (treatNullAsDefaultValue == true)
                        return default(T);

                    throw
                        HDBExceptionCreator
                            .Create("field '{0}' is null.", fieldName);

                }

            return dataReader.GetFieldValue<T>(fieldIndex);
        }

        [HOptionalResult]
        public static T GetOutputParameterValue<T>
        (
            string procedureName,
            SqlParameter parameter,
            bool treatNullAsDefaultValue = false
        )
        {
            // DBNull.Value is a singleton, so this reference comparison detects a database NULL; a
            // plain C# null in Value does not match and goes on to the converter.
            if  (parameter.Value == DBNull.Value)
                {
                    if  (treatNullAsDefaultValue == true)
                        return default(T);

                    throw
                        HDBExceptionCreator
                            .Create("parameter '{0}' for procedure '{1}' is null.",
                                parameter.ParameterName, procedureName);
                }

            return new HTypeConversionAssistant<T>(parameter.Value).ConvertToT();
        }

        [HOptionalResult]
        public static T GetSPReturnValue<T>
        (
            string procedureName,
            SqlParameter returnValueParam
        )
        {
            // There is no DBNull check here, unlike GetOutputParameterValue; whatever Value holds
            // goes straight to the converter.
            return new HTypeConversionAssistant<T>(returnValueParam.Value).
                ConvertToT();
        }
    }
}
