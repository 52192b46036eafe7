/*
 * Represents a timetable block, named by its code, and holds the classes placed in it. Whether the
 * block is compulsory is not stored here. It is asked of a callback given at construction.
 * BlockCollection passes its own IsCompulsoryBlock, so the answer follows that collection's
 * current compulsory list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public class Block : IComparable<Block>
    {
        public delegate bool IsCompulsoryBlock(Block block);
        /// <summary>
        /// Called on every IsCompulsory read, so the result changes whenever the owner's compulsory
        /// list changes.
        /// </summary>
        IsCompulsoryBlock isCompulsoryBlock;
        string code;
        List<Class> classes = new List<Class>();
        public Block(IsCompulsoryBlock isCompulsoryBlock, string code)
        {
            this.isCompulsoryBlock = isCompulsoryBlock;
            this.code = code;
        }
        public Block(IsCompulsoryBlock isCompulsoryBlock, NORDENIX.MODEL.Main.Block model)
        {
            this.isCompulsoryBlock = isCompulsoryBlock;
            this.code = model.BlockCode;
        }

        public int CompareTo(Block other)
        {
            return this.Code.CompareTo(other.Code);
        }
        public string Code
        {
            get
            {
                return code;
            }
        }
        /// <summary>
        /// Is there only one choice for the student in this block?
        /// </summary>
        public bool IsCompulsory
        {
            get
            {
                return isCompulsoryBlock(this);
            }
        }
        public IEnumerable<Class> Classes
        {
            get
            {
                return classes.AsReadOnly();
            }
        }
        public void AddClass(Class cLass)
        {
            Trace.Assert(object.Equals(cLass.Block, this));
            // The assertion above requires the class to name this block first; adding a class that
            // is already listed is ignored.
            if (!classes.Contains(cLass))
            {
                classes.Add(cLass);
            }
        }
        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }
        public override string ToString()
        {
            return this.Code;
        }
    }
}
