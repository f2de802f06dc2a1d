/*
 * Ordered list of ChildInfo items on CollectionBase; Add appends, and the get-only indexer reads
 * by position.
 */
using System.Collections;

namespace ZenleRex
{
    public class ChildInfoCollection: CollectionBase
    {
        public virtual void Add(ChildInfo info)
        {
            this.List.Add(info);
        }

        public virtual ChildInfo this[int Index]
        {
            get
            {
                // The index must be below Count, or it throws.
                return (ChildInfo)List[Index];
            }
        }
    }
}
