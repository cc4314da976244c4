// Stand-in for the UnityScript runtime the compiled scripts call: Boo.Lang.Runtime.RuntimeServices
// (unboxing, coercion, dynamic +) and UnityScript.Lang.Array (a growable list of objects).
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
        public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value); }

        /// <summary>The value as the given type: itself when it already is one, else converted.</summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, toType);
        }

        /// <summary>UnityScript's +: concatenation when either side is a string, else numeric addition.</summary>
        public static object op_Addition(object lhs, object rhs)
        {
            if (lhs is string || rhs is string) return Convert.ToString(lhs) + Convert.ToString(rhs);
            if (lhs is int && rhs is int) return (int)lhs + (int)rhs;
            return Convert.ToDouble(lhs) + Convert.ToDouble(rhs);
        }
    }
}

namespace UnityScript.Lang
{
    [Serializable]
    public class Array : IEnumerable
    {
        readonly ArrayList items = new ArrayList();
        public Array() { }
        public int length { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } set { items[index] = value; } }
        public void Push(object value) { items.Add(value); }
        public void Clear() { items.Clear(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
