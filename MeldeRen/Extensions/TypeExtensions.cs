/*
 * Classifies numeric types for PropertyInfoExtensions.IsAutoIncrement. A nullable type counts as
 * its underlying type.
 */
using System;

namespace MeldeRen.Extensions
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Compares the kind with 0, so it is true for both whole and fractional types and false
        /// for enums and anything else.
        /// </summary>
        public static bool IsNumericType(this Type type)
        {
            return type.GetNumericTypeKind() != 0;
        }

        /// <summary>
        /// 0 = not numeric, 1 = fractional (float, double, decimal), 2 = whole number.
        /// </summary>
        public static int GetNumericTypeKind(this Type type)
        {
            // Unwraps Nullable<T>, so int? is classified as int; a non-nullable type is left as it
            // is.
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Type.GetTypeCode reports an enum's underlying integral code, so without this check
            // an int-based enum would come out as 2.
            if (type.IsEnum)
                return 0;

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return 2;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return 1;
                // Char, Boolean, String and every other type code fall here and give 0.
                default:
                    return 0;
            }
        }
    }
}
