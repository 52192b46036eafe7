/*
 * Gives students a sortable position: an integer order, with the student number breaking ties so
 * several students can share one order value and still hold distinct keys, as in a sorted list.
 * The comparison operators all go through CompareTo, and the MaxValue and MinValue bounds carry no
 * student number.
 */
namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    using System;

    public struct AllocationOrder : IComparable<AllocationOrder>, IEquatable<AllocationOrder>
    {
        #region Fields

        public static AllocationOrder MaxValue = new AllocationOrder(int.MaxValue, null);
        public static AllocationOrder MinValue = new AllocationOrder(int.MinValue, null);
        private int value;
        private string studentNumber;
        #endregion Fields

        #region Constructors

        public AllocationOrder(int value, string studentNumber)
        {
            this.value = value;
            this.studentNumber = studentNumber;
        }

        #endregion Constructors

        #region Properties

        public int Value { get { return value; } }

        public string StudentNumber { get { return studentNumber; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Keeps the student number and steps the value down by one, e.g. (4, "S1") gives (3,
        /// "S1").
        /// </summary>
        public AllocationOrder GetPrev()
        {
            return new AllocationOrder(Value - 1, StudentNumber);
        }

        /// <summary>
        /// Orders by Value first, then by student number using string's culture-aware CompareTo. If
        /// either number is null the result is 0, so (5, null) ties with (5, "S1"), while (5, "S1")
        /// sorts before (5, "S2").
        /// </summary>
        public int CompareTo(AllocationOrder other)
        {
            if (this.Value != other.Value)
            {
                return this.Value.CompareTo(other.Value);
            }

            if ((this.StudentNumber == null) || (other.StudentNumber == null))
            {
                return 0;
            }

            return this.StudentNumber.CompareTo(other.StudentNumber);
        }

        public static bool operator <(AllocationOrder x, AllocationOrder y)
        {
            return x.CompareTo(y) < 0;
        }

        public static bool operator >(AllocationOrder x, AllocationOrder y)
        {
            return x.CompareTo(y) > 0;
        }

        public static bool operator <=(AllocationOrder x, AllocationOrder y)
        {
            return x.CompareTo(y) <= 0;
        }

        public static bool operator >=(AllocationOrder x, AllocationOrder y)
        {
            return x.CompareTo(y) >= 0;
        }

        public static bool operator ==(AllocationOrder x, AllocationOrder y)
        {
            return x.CompareTo(y) == 0;
        }

        public static bool operator !=(AllocationOrder x, AllocationOrder y)
        {
            return x.CompareTo(y) != 0;
        }

        public bool Equals(AllocationOrder other)
        {
            return this.Value == other.Value;
        }

        public override int GetHashCode()
        {
            return this.Value;
        }
        #endregion Methods
    }
}
