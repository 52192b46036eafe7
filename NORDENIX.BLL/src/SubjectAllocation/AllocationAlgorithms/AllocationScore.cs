/*
 * Ranks a student's subject allocation. Each priority value gets one bit that records whether the
 * choice at that priority was allocated. Ties on the bits are broken first by whether any class
 * from a compulsory block is held, then by how many. The student constructor builds the actual
 * score, GetMax builds one with every priority bit set, and MinValue never compares above any
 * score. CompareTo drives all six comparison operators.
 */
using System;
using System.Collections;
using System.Diagnostics;
namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public struct AllocationScore : IComparable<AllocationScore>
    {
        /// <summary>
        /// Empty bits and a false compulsory flag, so CompareTo returns at most 0 against any
        /// score.
        /// </summary>
        public static AllocationScore MinValue = new AllocationScore(false, new BitArray(0), 0);
        bool isCompulsoryBlockFullfilled;
        int numCompulsoryBlockFilled;
        /// <summary>
        /// Indexed by priority value, so gaps between priority values stay false.
        /// </summary>
        BitArray bits;
        public static AllocationScore GetMax(bool compulsoryBlockExist, Student student)
        {
            BitArray bits = new BitArray(0);
            foreach (int priority in student.PriorityValuesOrderByPriority)
            {
                Trace.Assert(priority >= 0);
                // Setting Length grows the array with false bits, but a smaller value would
                // truncate it, so this relies on priorities arriving in ascending order.
                bits.Length = priority + 1;
                bits[priority] = true;
            }
            // Every listed priority is marked allocated; only the compulsory flag depends on the
            // argument.
            if (compulsoryBlockExist)
                return new AllocationScore(true, bits, 99);
            else
                return new AllocationScore(false, bits, 99);
        }
        private AllocationScore(bool isCompulsoryBlockFullfilled, BitArray bits, int numCompulsoryBlockFilled)
        {
            this.isCompulsoryBlockFullfilled = isCompulsoryBlockFullfilled;
            this.numCompulsoryBlockFilled = numCompulsoryBlockFilled;
            this.bits = bits;
        }
        public AllocationScore(Student student)
        {
            this.isCompulsoryBlockFullfilled = false;
            this.numCompulsoryBlockFilled = 0;
            // The flag becomes true exactly when at least one allocated class sits in a compulsory
            // block, and the count tallies those classes.
            foreach (Class cls in student.AllocatedClasses)
            {
                if (cls.Block.IsCompulsory)
                {
                    this.isCompulsoryBlockFullfilled = true;
                    this.numCompulsoryBlockFilled++;
                }
            }
            this.bits = new BitArray(0);
            foreach (int priority in student.PriorityValuesOrderByPriority)
            {
                Trace.Assert(priority >= 0);
                bits.Length = priority + 1;
                // A priority with no allocated choice leaves its bit false.
                bits[priority] = student.IsChoiceAllocated(priority);
            }
        }
        /// <summary>
        ///     IComparable&lt;AllocationScore&gt; interface implementation
        /// </summary>
        public int CompareTo(AllocationScore other)
        {
            int result = 0;
            // Lexicographic from index 0, so the lowest differing priority value decides and a set
            // bit wins; for example 10 against 011 returns 1 at index 0.
            for (int i = 0; i < Math.Max(this.bits.Length, other.bits.Length); i++)
            {
                // Indices past either array's end count as false bits.
                if (i >= this.bits.Length)
                {
                    if (other.bits[i])
                    {
                        result = false.CompareTo(true);
                        break;
                    }
                    continue;
                }
                else if (i >= other.bits.Length)
                {
                    if (this.bits[i])
                    {
                        result = true.CompareTo(false);
                        break;
                    }
                    continue;
                }
                else
                {
                    if (this.bits[i] != other.bits[i])
                    {
                        result = this.bits[i].CompareTo(other.bits[i]);
                        break;
                    }
                }
            }
            // Compulsory data is consulted only when every bit ties.
            if (result == 0)
            {
                if (this.isCompulsoryBlockFullfilled != other.isCompulsoryBlockFullfilled)
                {
                    result = this.isCompulsoryBlockFullfilled.CompareTo(other.isCompulsoryBlockFullfilled);
                }
                else if (this.isCompulsoryBlockFullfilled
                    && other.isCompulsoryBlockFullfilled)
                {
                    // Counts are compared only when both flags are true; if both are false the
                    // scores compare equal.
                    result = this.numCompulsoryBlockFilled.CompareTo(other.numCompulsoryBlockFilled);
                }
            }
            return result;
        }
        public static bool operator <(AllocationScore x, AllocationScore y)
        {
            return x.CompareTo(y) < 0;
        }
        public static bool operator >(AllocationScore x, AllocationScore y)
        {
            return x.CompareTo(y) > 0;
        }
        public static bool operator <=(AllocationScore x, AllocationScore y)
        {
            return x.CompareTo(y) <= 0;
        }
        public static bool operator >=(AllocationScore x, AllocationScore y)
        {
            return x.CompareTo(y) >= 0;
        }
        public static bool operator ==(AllocationScore x, AllocationScore y)
        {
            return x.CompareTo(y) == 0;
        }
        public static bool operator !=(AllocationScore x, AllocationScore y)
        {
            return x.CompareTo(y) != 0;
        }
        public override int GetHashCode()
        {
            return this.bits.GetHashCode();
        }
        public long ToInt64()
        {
            long result = 0;
            for (int i = 0; i < this.bits.Length; i++)
            {
                if (this.bits[i])
                {
                    // Index 0 becomes the most significant bit, so 101 gives 4 | 1 = 5; the
                    // compulsory fields are not encoded.
                    result = result | (long)1 << this.bits.Length - 1 - i; 
                }
            }
            return result;
        }
        public override string ToString()
        {
            string result = "";
            for (int i = 0; i < this.bits.Length; i++)
            {
                // Bits are written from index 0, then both compulsory fields, e.g. "101,True,2".
                result += this.bits[i] ? "1" : "0";
            }
            result += "," + isCompulsoryBlockFullfilled.ToString()
                + "," + numCompulsoryBlockFilled.ToString();
            return result;
        }
    }
}
