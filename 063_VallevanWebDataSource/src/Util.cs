/*
 * Contains reflection and data set helpers for the data source. They find the typed data set an
 * adapter fills, check whether a data set is marked as a data provider, pick its root table, and
 * map a .NET type to a TypeCode.
 */
using System;
using System.Data;
using System.Reflection;

namespace Vallevan.Web.DataSource
{
    internal static class Util
    {
        internal static Type GetDataSetType(object dataAdapterInstance)
        {
            // Scans public instance methods and returns the first parameter type of the first Fill
            // overload that does not take a plain DataSet; that type is the typed data set.
            // Returns null if no such overload exists.
            foreach (MethodInfo ifo in dataAdapterInstance.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (ifo.Name == "Fill"  && ifo.GetParameters() [0].ParameterType != typeof(DataSet))
                    return ifo.GetParameters() [0].ParameterType;
            }
            return null;
        }

        internal static bool IsDataProvider(DataSet dataSet)
        {
            // True only when the data set is not null and its "ObjectType" extended property holds
            // the string "DataProvider".
            return dataSet != null && (string)dataSet.ExtendedProperties["ObjectType"] == "DataProvider";
        }

        /// <summary>
        /// Returns the first table, in collection order, that has no parent relation. Returns null
        /// for a null data set or when every table has a parent.
        /// </summary>
        internal static DataTable GetRootTable(DataSet dataSet)
        {
            if (dataSet != null)
            {
                foreach (DataTable dataTable in dataSet.Tables)
                {
                    if (dataTable.ParentRelations.Count == 0) return dataTable;
                }
            }
            return null;
        }

        /// <summary>
        /// Unwraps Nullable&lt;T&gt; or a by-ref type to its underlying type before the checks. For
        /// example, int? becomes int and gives Int32.
        /// </summary>
        internal static TypeCode GetTypeCodeForType(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                type = type.GetGenericArguments()[0];
            else if (type.IsByRef)
                type = type.GetElementType();
            // For these primitive and sealed types, IsAssignableFrom matches essentially only the
            // exact type. The order of the checks therefore does not change the result.
            if (typeof(bool).IsAssignableFrom(type))
                return TypeCode.Boolean;
            if (typeof(byte).IsAssignableFrom(type))
                return TypeCode.Byte;
            if (typeof(char).IsAssignableFrom(type))
                return TypeCode.Char;
            if (typeof(DateTime).IsAssignableFrom(type))
                return TypeCode.DateTime;
            if (typeof(DBNull).IsAssignableFrom(type))
                return TypeCode.DBNull;
            if (typeof(decimal).IsAssignableFrom(type))
                return TypeCode.Decimal;
            if (typeof(double).IsAssignableFrom(type))
                return TypeCode.Double;
            if (typeof(Int16).IsAssignableFrom(type))
                return TypeCode.Int16;
            if (typeof(Int32).IsAssignableFrom(type))
                return TypeCode.Int32;
            if (typeof(Int64).IsAssignableFrom(type))
                return TypeCode.Int64;
            if (typeof(sbyte).IsAssignableFrom(type))
                return TypeCode.SByte;
            if (typeof(float).IsAssignableFrom(type))
                return TypeCode.Single;
            if (typeof(string).IsAssignableFrom(type))
                return TypeCode.String;
            if (typeof(UInt16).IsAssignableFrom(type))
                return TypeCode.UInt16;
            if (typeof(UInt32).IsAssignableFrom(type))
                return TypeCode.UInt32;
            if (typeof(UInt64).IsAssignableFrom(type))
                return TypeCode.UInt64;
            // Any type not matched above, including enums and classes other than string and
            // DBNull, gives Object.
            return TypeCode.Object;
        }
    }
}
