// A small working stand-in for UnityScript's runtime: the members of Array that Grid and Tile call.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : ArrayList
    {
        public Array()
        {
        }

        public Array(ICollection items) : base(items)
        {
        }

        public int length { get { return Count; } }

        public void Push(object item)
        {
            Add(item);
        }

        // As in UnityScript, a built-in array converts by copying its items.
        public static implicit operator Array(object[] items)
        {
            return new Array(items);
        }
    }
}
