using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC2
{
    /// <summary>
    /// Copies of a prefab; setting Count makes or destroys copies until there are exactly that many.
    /// </summary>
    public class Pool<T> : IEnumerable<T> where T : Component
    {
        T prefab;

        bool besidePrefab;

        List<T> items = new List<T>();

        /// <summary>
        /// With besidePrefab the copies are put under the prefab's parent.
        /// </summary>
        public Pool(T prefab, bool besidePrefab)
        {
            this.prefab = prefab;
            this.besidePrefab = besidePrefab;
        }

        public int Count
        {
            get { return items.Count; }
            set
            {
                while (items.Count < value)
                {
                    T item = Object.Instantiate(prefab);
                    if (besidePrefab)
                    {
                        item.transform.parent = prefab.transform.parent;
                    }
                    items.Add(item);
                }
                while (items.Count > value)
                {
                    Object.Destroy(items[items.Count - 1].gameObject);
                    items.RemoveAt(items.Count - 1);
                }
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
