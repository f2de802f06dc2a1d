/*
 * Ordered list of ChildCareExp items built on CollectionBase; Add appends to the end, and the
 * indexer reads an item by position.
 */
using System.Collections;

namespace ZenleRex
{
    public class ChildCareExpCollection : CollectionBase
    {
        public virtual void Add(ChildCareExp exp)
        {
            this.List.Add(exp);
        }

        public virtual ChildCareExp this[int Index]
        {
            get
            {
                // An index outside 0 to Count minus 1 throws.
                return (ChildCareExp)List[Index];
            }
        }
    }
}
