/*
 * Ranks choices by a main integer value with an optional sub-value that refines ties. The
 * comparison operators all route through CompareTo, while Equals compares both fields directly,
 * and ToString renders the pair for display.
 */
namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    using System;

    public struct Priority : IComparable<Priority>, IEquatable<Priority>
    {
        #region Fields

        private int value;
        private int? subValue;

        #endregion Fields

        public static Priority MinValue = new Priority(0);

        #region Constructors

        /// <summary>
        /// Leaves the sub-value empty, so this priority sorts below any with the same value and a
        /// sub-value.
        /// </summary>
        public Priority(int priority)
        {
            this.value = priority;
            this.subValue = null;
        }

        public Priority(int priority, int subPriority)
        {
            this.value = priority;
            this.subValue = subPriority;
        }

        #endregion Constructors

        #region Properties

        public int Value { get { return value; } }
        public int? SubValue { get { return subValue; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Sub-values matter only when main values are equal. Both present: their difference
        /// decides, so 3.2 against 3.5 gives -3. Only one present: that side is greater, so 3.1 is
        /// above a plain 3. Neither present: falls through to the main difference, 0.
        /// </summary>
        public int CompareTo(Priority other)
        {
            if (this.Value == other.Value)
            {
                if (this.SubValue.HasValue && other.SubValue.HasValue)
                {
                    return this.SubValue.Value - other.SubValue.Value;
                }
                else
                {
                    if (this.SubValue.HasValue && !other.SubValue.HasValue)
                    {
                        return 1;
                    }
                    if (!this.SubValue.HasValue && other.SubValue.HasValue)
                    {
                        return -1;
                    }
                }
            }

            // The sign follows the main values; 2 against 5 gives -3.
            return this.Value - other.Value;
        }

        public static bool operator <(Priority x, Priority y)
        {
            return x.CompareTo(y) < 0;
        }

        public static bool operator >(Priority x, Priority y)
        {
            return x.CompareTo(y) > 0;
        }

        public static bool operator <=(Priority x, Priority y)
        {
            return x.CompareTo(y) <= 0;
        }

        public static bool operator >=(Priority x, Priority y)
        {
            return x.CompareTo(y) >= 0;
        }

        public static bool operator ==(Priority x, Priority y)
        {
            return x.CompareTo(y) == 0;
        }

        public static bool operator !=(Priority x, Priority y)
        {
            return x.CompareTo(y) != 0;
        }

        public bool Equals(Priority other)
        {
            // Nullable comparison treats two missing sub-values as equal, so Priority(4) equals
            // Priority(4) but not Priority(4, 0).
            return (this.Value == other.Value) && (this.SubValue == other.SubValue);
        }

        public override int GetHashCode()
        {
            if (this.SubValue.HasValue)
                return ((this.Value << 16) & this.SubValue.Value);
            else
                return (this.Value << 16);
        }

        /// <summary>
        /// A sub-value prints as "3.1"; without one the value is padded with a space each side, as
        /// " 3 ".
        /// </summary>
        public override string ToString()
        {
            if (this.SubValue.HasValue)
                return this.Value.ToString() + "." + this.SubValue.Value.ToString();
            else
                return " " + this.Value.ToString() + " ";
        }

        #endregion Methods
    }
}
