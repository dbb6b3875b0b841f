using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC2
{
    public class Pool<T> : System.Collections.Generic.IEnumerable<T>
    {
        public Pool(T prefab, bool b) { }
        public int Count { get; set; }
        public IEnumerator<T> GetEnumerator() { throw new System.NotImplementedException(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public Pool() { }
    }
}

