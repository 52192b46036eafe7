namespace NORDENIX.BLL.SubjectAllocation.AllocationAlgorithms
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Builds Cartesian products lazily by folding Combine over the input lists, so nothing is
    /// enumerated until the result is iterated.
    /// </summary>
    public static class Combiner
    {
        #region Public Methods

        /// <summary>
        /// Return an iterator of items formed by appending the given items of a to the given items of b.
        /// </summary>
        /// <typeparam name="T">
        /// The type of tuple item
        /// </typeparam>
        /// <param name="a">
        /// An iterator of items
        /// </param>
        /// <param name="b">
        /// An iterator of items
        /// </param>
        /// <returns>
        /// An iterator of appended items
        /// </returns>
        public static IEnumerable<T> Append<T>(
            IEnumerable<T> a,
            IEnumerable<T> b)
        {
            foreach (T x in a)
            {
                yield return x;
            }

            foreach (T y in b)
            {
                yield return y;
            }
        }

        /// <summary>
        /// Return an iterator of (v1, v2) where v1 in a and v2 in b.
        /// </summary>
        /// <typeparam name="T">
        /// Pair type
        /// </typeparam>
        /// <param name="a">
        /// An iterator of items
        /// </param>
        /// <param name="b">
        /// An iterator of items
        /// </param>
        /// <returns>
        /// An iterator of combined items
        /// </returns>
        public static IEnumerable<IEnumerable<T>> Combine<T>(
            IEnumerable<IEnumerable<T>> a,
            IEnumerable<IEnumerable<T>> b)
        {
            // An empty a gives no pairs, so an empty list anywhere in the fold empties the product.
            foreach (IEnumerable<T> x in a)
            {
                foreach (IEnumerable<T> y in b)
                {
                    // Each result is a lazy concatenation, not a copied list. Enumerating a
                    // combination re-walks x and y.
                    yield return Append<T>(x, y);
                }
            }
        }

        /// <summary>
        /// Wraps each input item in a single-item sequence
        /// </summary>
        /// <typeparam name="T">
        /// The type of input item
        /// </typeparam>
        /// <param name="input">
        /// An iterator of inputs
        /// </param>
        /// <returns>
        /// An iterator of single-item sequences
        /// </returns>
        private static IEnumerable<IEnumerable<T>> CartesianProducts<T>(IEnumerable<T> input)
        {
            foreach (T t in input)
            {
                // A one-element array per item lets Combine treat single choices and partial
                // combinations alike.
                yield return new T[] { t };
            }
        }

        /// <summary>
        /// Generate Cartesian products for a collection of Lists
        /// </summary>
        /// <typeparam name="T">
        /// List Type
        /// </typeparam>
        /// <param name="input">
        /// Input to be aggregated
        /// </param>
        /// <returns>
        /// A collection of Lists
        /// </returns>
        public static IEnumerable<IEnumerable<T>> CartesianProducts<T>(IEnumerable<List<T>> input)
        {
            // The first list starts the fold and each later one is combined with it. For example,
            // lists {1,2} and {3} give {1},{2} after the first step and {1,3},{2,3} after the second.
            IEnumerable<IEnumerable<T>> ret = new T[0][];
            bool first = true;
            foreach (var item in input)
            {
                // The cast selects the private single-item overload instead of recursing into this
                // method.
                ret = first
                    ? CartesianProducts((IEnumerable<T>)item)
                    : Combine(ret, CartesianProducts((IEnumerable<T>)item));
                first = false;
            }

            // An empty input yields no combinations. If any list is empty, every combination is
            // dropped.
            return ret;
        }

        /// <summary>
        /// Generate Cartesian products for a collection of IEnumerables
        /// </summary>
        /// <typeparam name="T">
        /// IEnumerable item type
        /// </typeparam>
        /// <param name="input">
        /// Input to be aggregated
        /// </param>
        /// <returns>
        /// A collection of IEnumerables
        /// </returns>
        public static IEnumerable<IEnumerable<T>> CartesianProducts<T>(IEnumerable<IEnumerable<T>> input)
        {
            IEnumerable<IEnumerable<T>> ret = new T[0][];
            bool first = true;
            foreach (var item in input)
            {
                // This overload is picked for any IEnumerable<T> item, so each inner sequence
                // becomes one axis of the product.
                ret = first
                    ? CartesianProducts(item)
                    : Combine(ret, CartesianProducts(item));
                first = false;
            }

            return ret;
        }
        #endregion Public Methods
    }
}
