// Stand-in for the Boo runtime (Boo.Lang, Boo.Lang.Runtime) that the converted UnityScript/Boo scripts call: the ICallable interface and the RuntimeServices helpers.
using System;
using System.Globalization;

namespace Boo.Lang
{
    /// <summary>Anything that can be called with an argument list.</summary>
    public interface ICallable
    {
        object Call(object[] args);
    }
}

namespace Boo.Lang.Runtime
{
    /// <summary>The operators and conversions that compiled Boo/UnityScript code calls at run time.</summary>
    public static class RuntimeServices
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>String concatenation; null counts as empty, other values use their invariant text.</summary>
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;

        public static string op_Addition(string lhs, object rhs) => lhs + Convert.ToString(rhs, Inv);

        public static string op_Addition(object lhs, string rhs) => Convert.ToString(lhs, Inv) + rhs;

        /// <summary>Value equality: numbers by value across numeric types, otherwise Equals.</summary>
        public static bool op_Equality(object lhs, object rhs)
        {
            if (ReferenceEquals(lhs, rhs)) return true;
            if (lhs is null) return rhs.Equals(null);
            if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs, Inv) == Convert.ToDouble(rhs, Inv);
            return lhs.Equals(rhs);
        }

        public static bool EqualityOperator(object lhs, object rhs) => op_Equality(lhs, rhs);

        /// <summary>null is false, a bool is itself, a number is true when non-zero, anything else is true.</summary>
        public static bool ToBool(object value)
        {
            if (value is null) return false;
            if (value is bool b) return b;
            if (IsNumber(value)) return Convert.ToDouble(value, Inv) != 0;
            return true;
        }

        public static bool UnboxBoolean(object value) => Convert.ToBoolean(value, Inv);

        public static int UnboxInt32(object value) => Convert.ToInt32(value, Inv);

        public static float UnboxSingle(object value) => Convert.ToSingle(value, Inv);

        /// <summary>Converts value to toType; null and values already of that type pass through.</summary>
        public static object Coerce(object value, Type toType)
        {
            if (value is null || toType.IsInstanceOfType(value)) return value;
            if (toType == typeof(string)) return Convert.ToString(value, Inv);
            return Convert.ChangeType(value, toType, Inv);
        }

        static bool IsNumber(object o) => o is sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal;
    }
}
