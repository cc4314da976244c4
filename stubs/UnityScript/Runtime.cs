// Stand-in for the UnityScript runtime the compiled scripts call: Boo.Lang.Runtime.RuntimeServices
// (unboxing) and UnityScript.Lang.Array (a growable list of objects).
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
        public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value); }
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
