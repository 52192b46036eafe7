/*
 * Wraps an integer as an ordering value that starts at MinValue (0) and can only move up by one
 * through GetNext, with comparison, equality and hashing all based on that integer. Static helpers
 * split a total request count across a number of classes using geometric weights, so class 0 gets
 * the largest share and each later class gets less. The last class takes the remainder, so the
 * shares always add up to the total.
 */
using System;
using System.Collections.Generic;

namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    public struct StreamingOrder : IComparable<StreamingOrder>, IEquatable<StreamingOrder>
    {
        private int value;
        /// <summary>
        /// The constructor is private, so new values come only from MinValue and GetNext.
        /// </summary>
        private StreamingOrder(int value)
        {
            this.value = value;
        }
        public StreamingOrder GetNext()
        {
            return new StreamingOrder(Value + 1);
        }
        public int Value => value;
        public static StreamingOrder MinValue = new StreamingOrder(0);

        /// <summary>
        /// 计算一个班级应该具有的比例。
        /// </summary>
        static private decimal R(int numClass)
        {
            // This ratio is below 1 and grows toward 1 as the class count rises, so weights fall
            // off more gently with more classes. For example, with 3 classes it is 3.5/4 = 0.875.
            return (numClass + 0.5M) / (numClass + 1.0M);
        }
        static private decimal S(int numClass, int index)
        {
            if (index == 0)
                return R(numClass);
            // This recursion yields R raised to the power index+1.
            return S(numClass, index - 1) * R(numClass);
        }
        static private decimal C(int numClass)
        {
            decimal result = default;
            // C is the sum of the weights S(numClass, 0) through S(numClass, numClass-1), so the T
            // values over all classes add up to 1.
            for (var i = 0; i < numClass; i++)
            {
                result = result + S(numClass, i);
            }
            return result;
        }
        static private decimal T(int numClass, int index)
        {
            return S(numClass, index) / C(numClass);
        }


        /// <summary>
        /// 批量计算一个班会应该具有的请假人数。0号班级最多，逐渐减少。
        /// </summary>
        /// <param name="numClass">班级数量。</param>
        /// <param name="numRequest">总请假人数</param>
        static public IEnumerable<int> GetDividedNumRequest(int numClass, int numRequest)
        {
            System.Diagnostics.Trace.Assert(numClass > 0);
            System.Diagnostics.Trace.Assert(numRequest > 0);
            var numRequestLeft = numRequest;
            // Every class except the last gets a rounded proportional share. For example, 3
            // classes and 10 requests give T0 ≈ 0.379 and T1 ≈ 0.331, so the shares are 4 and 3.
            for (var i = 0; i < numClass - 1; i++)
            {
                decimal v = T(numClass, i);
                // Math.Round on a decimal rounds midpoints to the even number.
                var n = (int)Math.Round(numRequest * v);
                yield return n;
                numRequestLeft -= n;
                System.Diagnostics.Trace.Assert(numRequestLeft >= 0);
            }
            // The last class gets whatever is left after rounding, which is 3 in the example
            // above, so the total stays exact.
            yield return numRequestLeft;
        }

        /// <summary>
        /// 计算指定顺序数的班级应该具有的请假人数。0号班级最多，逐渐减少。
        /// </summary>
        /// <param name="numClass">班级数量。</param>
        /// <param name="numRequest">总请假人数</param>
        /// <param name="index">编号</param>
        static public int GetDividedNumRequest(int numClass, int numRequest, int index)
        {
            // A count of zero or less skips the iterator, whose asserts require a positive count.
            if (numRequest <= 0)
                return 0;
            int? result = null;
            var i = 0;
            foreach (var v in GetDividedNumRequest(numClass, numRequest))
            {
                // Stops at the wanted index, so the shares after it are never computed.
                if (i++ == index)
                {
                    result = v;
                    break;
                }
            }
            // An index outside 0..numClass-1 leaves result empty, so this assert fails and reading
            // Value throws.
            System.Diagnostics.Trace.Assert(result.HasValue);
            return result.Value;
        }

        #region Implements Comparable, IEquatable.
        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="other">对方</param>
        /// <returns>
        /// Less than zero   : This instance precedes value.   此实例在值之前。 
        /// Zero   : This instance is in the same position in the sort order as value.此实例在排序顺序中与值的位置相同。 
        /// Greater than zero  :This instance follows value.   此实例位于值之后。
        /// </returns>
        public int CompareTo(StreamingOrder other)
        {
            return this.Value.CompareTo(other.Value);
        }
        public static bool operator <(StreamingOrder x, StreamingOrder y)
        {
            return x.CompareTo(y) < 0;
        }
        public static bool operator >(StreamingOrder x, StreamingOrder y)
        {
            return x.CompareTo(y) > 0;
        }
        public static bool operator <=(StreamingOrder x, StreamingOrder y)
        {
            return x.CompareTo(y) <= 0;
        }
        public static bool operator >=(StreamingOrder x, StreamingOrder y)
        {
            return x.CompareTo(y) >= 0;
        }
        public static bool operator ==(StreamingOrder x, StreamingOrder y)
        {
            return x.CompareTo(y) == 0;
        }
        public static bool operator !=(StreamingOrder x, StreamingOrder y)
        {
            return x.CompareTo(y) != 0;
        }

        
        public bool Equals(StreamingOrder other)
        {
            return this.Value == other.Value;
        }
        public override int GetHashCode()
        {
            // Equal orders have equal Values, so returning Value keeps the hash consistent with
            // Equals.
            return this.Value;
        }
        #endregion
    }
}
