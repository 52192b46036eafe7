using System;
using System.Collections;
using System.Collections.Generic;
using NORDENIX.MODEL.Main;
namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public class BlockCollection : IEnumerable<Block>
    {
        /// <summary>
        /// sorted by Block Codes
        /// </summary>
        SortedList<string, Block> blocksInBlockCode;
        /// <summary>
        /// A compulsary block is when students in this block mean no choice at all. 
        /// In other word, each student in this block COULD not have choice on subjects
        /// It means the number of choices is zero.
        /// </summary>
        List<Block> compulsoryBlocks = new List<Block>();

        public BlockCollection(IEnumerable<NORDENIX.MODEL.Main.Block> models)
        {
            blocksInBlockCode = new SortedList<string, Block>();
            foreach (NORDENIX.MODEL.Main.Block model in models)
            {
                // Each block keeps a delegate back to this collection, so IsCompulsory always
                // reflects the current compulsoryBlocks list, including a list assigned later.
                Block b = new Block(new Block.IsCompulsoryBlock(this.IsCompulsoryBlock), model);
                blocksInBlockCode.Add(b.Code, b);
            }
        }
        public Block this[string blockCode]
        {
            get { return blocksInBlockCode[blockCode]; }
        }
        /// <summary>
        /// The index follows block-code order, not input order.
        /// </summary>
        public Block this[int index]
        {
            get { return blocksInBlockCode.Values[index]; }
        }
        public List<Block> CompulsoryBlocks
        {
            get { return compulsoryBlocks; }
            set { compulsoryBlocks = value; }
        }
        /// <summary>
        /// Check if this block is a compulsory one
        /// </summary>
        public bool IsCompulsoryBlock(Block block)
        {
            // Matches by block code through CompareTo, so a different Block object with the same
            // code also counts as compulsory. This is a linear scan.
            return compulsoryBlocks.Find(delegate(Block tmpB) { return tmpB.CompareTo(block) == 0; }) != null;
        }
        public int Count
        {
            get
            {
                return blocksInBlockCode.Count;
            }
        }
        /// <summary>
        /// Sorted by block code
        /// </summary>
        public IEnumerable<Block> OrderByBlockCode
        {
            get
            {
                return blocksInBlockCode.Values;
            }
        }

        #region IEnumerable<Block> Members

        public IEnumerator<Block> GetEnumerator()
        {
            return blocksInBlockCode.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public IEnumerable<Class> Classes
        {
            get
            {
                // Yields classes block by block in block-code order, and in insertion order within
                // each block.
                foreach (Block b in this)
                {
                    foreach (Class c in b.Classes)
                    {
                        yield return c;
                    }
                }
            }
        }
    }
}
