namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    using System.Collections.Generic;

    /// <summary>
    /// One to three allocated classes of a student that fine tuning swaps together. The default
    /// value is the empty set; two sets are equal when they hold the same classes in the same slots.
    /// </summary>
    public struct ClassSet
    {
        private readonly Class x;
        private readonly Class y;
        private readonly Class z;

        public ClassSet(Class x) : this(x, null, null) { }

        public ClassSet(Class x, Class y) : this(x, y, null) { }

        public ClassSet(Class x, Class y, Class z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Class X { get { return this.x; } }

        public Class Y { get { return this.y; } }

        public Class Z { get { return this.z; } }

        /// <summary>
        /// The classes held, empty slots left out.
        /// </summary>
        public IEnumerable<Class> Values
        {
            get
            {
                if (this.x != null) yield return this.x;
                if (this.y != null) yield return this.y;
                if (this.z != null) yield return this.z;
            }
        }

        public bool ContainsCompulsoryBlock
        {
            get
            {
                foreach (Class cls in Values)
                {
                    if (cls.Block != null && cls.Block.IsCompulsory) return true;
                }
                return false;
            }
        }

        public bool Contains(Block block)
        {
            foreach (Class cls in Values)
            {
                if (cls.Block == block) return true;
            }
            return false;
        }

        public bool ContainsAny(IEnumerable<Block> blocks)
        {
            foreach (Block block in blocks)
            {
                if (Contains(block)) return true;
            }
            return false;
        }

        public static bool operator ==(ClassSet a, ClassSet b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(ClassSet a, ClassSet b)
        {
            return !(a == b);
        }
    }
}
