// Stand-in for the UnityScript runtime library (UnityScript.Lang) that the converted scripts use: the growable JavaScript-style Array.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    /// <summary>A growable list of objects, in the style of a JavaScript array.</summary>
    public class Array
    {
        readonly List<object> items = new List<object>();

        /// <summary>A new Array holding a copy of the built-in array's elements; null stays null.</summary>
        public static implicit operator Array(System.Array source)
        {
            if (source is null) return null;
            var result = new Array();
            foreach (object item in source) result.items.Add(item);
            return result;
        }

        public int length => items.Count;

        public object this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public void push(object value) => items.Add(value);

        public void Push(object value) => items.Add(value);

        public void Add(object value) => items.Add(value);

        public void RemoveAt(int index) => items.RemoveAt(index);

        /// <summary>Removes and returns the first element; null when empty.</summary>
        public object Shift()
        {
            if (items.Count == 0) return null;
            object first = items[0];
            items.RemoveAt(0);
            return first;
        }

        /// <summary>A new built-in array of the given element type holding the elements in order.</summary>
        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
            return result;
        }
    }
}
