using System.Collections.Generic;
using System.Linq;

namespace Dortenex.M.Framework.Utilities
{
    /// <summary>
    /// A class containing extension methods for the <see cref="IEnumerable{T}"/> interface.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Filters <paramref name="source"/> by removing null elements.
        /// </summary>
        /// <typeparam name="T">The type stored by the enumerable.</typeparam>
        /// <param name="source">The enumerable to filter.</param>
        /// <returns>
        /// A new enumerable that contains all elements that were not null.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Argument <b>source</b> is null.</exception>
        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> source) where T : class
        {
            Guard.NotNull(nameof(source), source);

            return source.Where(el => el != null);
        }

        /// <summary>
        /// Merges two sequences by using the specified selector function.
        /// </summary>
        /// <typeparam name="TFirst">The type of the elments of the first input sequence.</typeparam>
        /// <typeparam name="TSecond">The type of the elements of the second input sequence.</typeparam>
        /// <param name="first">The first sequence to merge.</param>
        /// <param name="second">The second sequence to merge.</param>
        /// <returns>
        /// An <see cref="IEnumerable{T}"/> that contains the merged elements of two input sequences.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Argument <paramref name="first"/> or <paramref name="second"/> is null.</exception>
        public static IEnumerable<(TFirst, TSecond)> Zip<TFirst, TSecond>(this IEnumerable<TFirst> first, IEnumerable<TSecond> second)
        {
            Guard.NotNull(nameof(first), first);
            Guard.NotNull(nameof(second), second);

            // The checks above run when Zip is called; returning a local iterator keeps the
            // enumeration lazy while the argument errors surface at once.
            return ZipIterator();

            IEnumerable<(TFirst, TSecond)> ZipIterator()
            {
                // The enumerators are disposed when the pairing ends, so a source that holds
                // resources until disposal releases them.
                using (var enumerator1 = first.GetEnumerator())
                using (var enumerator2 = second.GetEnumerator())
                while (enumerator1.MoveNext() && enumerator2.MoveNext()) yield return (enumerator1.Current, enumerator2.Current);
            }
        }

        /// <summary>
        /// Extends the <paramref name="destination"/> by using the <paramref name="source"/>.
        /// </summary>
        /// <param name="destination">The extended collection.</param>
        /// <param name="source">The extending collection.</param>
        /// <returns>Returns <paramref name="destination"/>.</returns>
        public static ICollection<TValue> Extend<TValue>(this ICollection<TValue> destination, IEnumerable<TValue> source)
        {
            Guard.NotNull(nameof(destination), destination);
            Guard.NotNull(nameof(source), source);

            foreach (var value in source) destination.Add(value);

            return destination;
        }

        /// <summary>
        /// Extends the <paramref name="destination"/> by using the <paramref name="source"/> if it's not null.
        /// </summary>
        /// <typeparam name="TValue">The value type of the collections.</typeparam>
        /// <param name="destination">The extended collection.</param>
        /// <param name="source">The extending collection. It can be null.</param>
        /// <returns>If <paramref name="source"/> is not null then returns <paramref name="destination"/> otherwise returns itself.</returns>
        /// <exception cref="System.ArgumentNullException">Argument <paramref name="destination"/> is null.</exception>
        public static ICollection<TValue> ExtendIfAny<TValue>(this ICollection<TValue> destination, IEnumerable<TValue> source = null)
        {
            // A null source returns the destination unchanged, but the destination still has to be
            // checked here because the Extend path that does so is skipped.
            if (source == null)
            {
                Guard.NotNull(nameof(destination), destination);
                return destination;
            }

            // Extend checks both arguments, so a null destination throws here as well.
            return destination.Extend(source);
        }

        /// <summary>
        /// Divides the <paramref name="source"/> in batches of given <paramref name="batchSize"/>.
        /// </summary>
        /// <typeparam name="T">The enumerable element type.</typeparam>
        /// <param name="source">The enumerable to batch.</param>
        /// <param name="batchSize">The size of each batch.</param>
        /// <returns>
        /// An enumerable of items of given batch size.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Argument <paramref name="source"/> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Argument <paramref name="batchSize"/> is less or equal to zero.</exception>
        public static IEnumerable<T[]> ArrayBatch<T>(this IEnumerable<T> source, int batchSize)
        {
            // Batch always yields T[] instances, so the cast never produces null; each array is
            // shared with no other batch.
            return source.Batch(batchSize).Select(b => b as T[]);
        }

        /// <summary>
        /// Divides the <paramref name="source"/> in batches of given <paramref name="batchSize"/>.
        /// </summary>
        /// <typeparam name="T">The enumerable element type.</typeparam>
        /// <param name="source">The enumerable to batch.</param>
        /// <param name="batchSize">The size of each batch.</param>
        /// <returns>
        /// An enumerable of enumerables of given batch size.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Argument <paramref name="source"/> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Argument <paramref name="batchSize"/> is less or equal to zero.</exception>
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int batchSize)
        {
            // Zero or negative sizes are rejected here, while the getter overload instead clamps
            // them to 1, so the two overloads differ on invalid sizes.
            Guard.StrictlyPositive(nameof(batchSize), batchSize);

            return source.Batch(() => batchSize);
        }

        /// <summary>
        /// Divides the <paramref name="source"/> in batches of size fetched from <paramref name="batchSizeGetter"/>.
        /// </summary>
        /// <typeparam name="T">The enumerable element type.</typeparam>
        /// <param name="source">The enumerable to batch.</param>
        /// <param name="batchSizeGetter">The getter for the batch size.</param>
        /// <returns>
        /// An enumerable of enumerables of batch size fetched from <paramref name="batchSizeGetter"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="source"/> is null.
        /// -or-
        /// Argument <paramref name="batchSizeGetter"/> is null.
        /// </exception>
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, System.Func<int> batchSizeGetter)
        {
            Guard.NotNull(nameof(source), source);
            Guard.NotNull(nameof(batchSizeGetter), batchSizeGetter);

            // Additional lines are here to ensure that exceptions are thrown when directly invoking Batch(...)
            // If we'd not add these lines, exceptions will be thrown only when we start iterating over the result..
            return BatchIterator();

            IEnumerable<IEnumerable<T>> BatchIterator()
            {
                T[] bucket = null;
                var currentBatchSize = 0;
                // The size is read from the getter lazily, once per batch, at the first element of
                // that batch; an empty source never calls the getter.
                var size = 1;
                var getSize = true;

                foreach (var v in source)
                {
                    if (getSize)
                    {
                        // A getter result below 1 becomes 1, so each batch holds at least one
                        // element and the loop always makes progress.
                        size = System.Math.Max(batchSizeGetter(), 1);
                        getSize = false;
                    }

                    // A fresh array is allocated per batch, so yielded batches stay valid after
                    // the caller moves on to the next one.
                    if (bucket == null) bucket = new T[size];

                    bucket[currentBatchSize++] = v;

                    if (currentBatchSize == size)
                    {
                        yield return bucket;

                        // Clearing the bucket here, rather than reusing it, prevents a later batch
                        // from overwriting one the caller still holds.
                        bucket = null;
                        currentBatchSize = 0;
                        getSize = true;
                    }
                }

                // A partial last batch is trimmed to its real length, for example 7 elements in
                // batches of 3 give 3, 3 and 1; a length that is a whole multiple of the batch
                // size leaves no partial batch.
                if (currentBatchSize > 0)
                {
                    System.Array.Resize(ref bucket, currentBatchSize);

                    yield return bucket;
                }
            }
        }

        /// <summary>
        /// Substracts <paramref name="collectionToSubstract"/> from <paramref name="source"/>.
        /// </summary>
        /// <typeparam name="T">The enumerable element type.</typeparam>
        /// <param name="source">The enumerable containing the elements to substract the <paramref name="collectionToSubstract"/>.</param>
        /// <param name="collectionToSubstract">The collection used for substracting process.</param>
        /// <returns>
        /// Returns an enumerable of element of <paramref name="source"/> substracted by <paramref name="collectionToSubstract"/>.
        /// </returns>
        public static IEnumerable<T> Sub<T>(this IEnumerable<T> source, IEnumerable<T> collectionToSubstract)
        {
            Guard.NotNull(nameof(source), source);
            Guard.NotNull(nameof(collectionToSubstract), collectionToSubstract);

            return Subtract();

            IEnumerable<T> Subtract()
            {
                // ReSharper disable once PossibleMultipleEnumeration
                var values = collectionToSubstract.ToList();
                // ReSharper disable once PossibleMultipleEnumeration
                foreach (var value in source)
                {
                    // Each matching value cancels only one occurrence, so duplicates subtract as
                    // counts: {1,1,2} minus {1} yields {1,2}.
                    if (values.Remove(value)) continue;

                    yield return value;
                }
            }
        }

        /// <summary>
        /// Multiplies each <paramref name="source"/> element by multiplicator value.
        /// </summary>
        /// <typeparam name="T">The enumerable element type.</typeparam>
        /// <param name="source">The enumerable containing the elements to substract the <paramref name="multiplier"/>.</param>
        /// <param name="multiplier">The value to multiply each element with.</param>
        /// <param name="delimiter">The collection used for joining each element when multiplied.</param>
        /// <returns>
        /// Returns an enumerable of element of <paramref name="source"/> multpiplied by <paramref name="multiplier"/>.
        /// </returns>
        public static IEnumerable<T> Mul<T>(this IEnumerable<T> source, int multiplier, IEnumerable<T> delimiter = null)
        {
            Guard.NotNull(nameof(source), source);

            // A zero or negative multiplier gives an empty result without any enumeration of the
            // source.
            if (multiplier <= 0) return System.Array.Empty<T>();

            // Local function to include param checks before enumeration
            return Multiply();

            IEnumerable<T> Multiply()
            {
                var delimit = delimiter != null;
                for (var i = 0; i < multiplier; i++)
                {
                    // The delimiter only goes between copies, never before the first or after the
                    // last: {a} times 3 with delimiter {-} yields a,-,a,-,a.
                    if (delimit && i > 0) foreach (var value in delimiter) yield return value;

                    // The source is enumerated again for every copy, so it has to produce the same
                    // elements each time it is read.
                    foreach (var value in source) yield return value;
                }
            }
        }

        /// <summary>
        /// Returns whether the <paramref name="source"/> is empty or not.
        /// </summary>
        /// <typeparam name="T">The enumerable element type.</typeparam>
        /// <param name="source">The enumerable to check.</param>
        /// <returns>
        /// Returns <c>true</c> if enumerable does not contain any elements; <c>false</c> otherwise.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static bool Empty<T>(this IEnumerable<T> source)
        {
            // Same result as None; it is just a second name for it.
            return source.None();
        }

        /// <summary>
        /// Returns whether the <paramref name="source"/> is empty or not.
        /// </summary>
        /// <typeparam name="T">The enumerable element type.</typeparam>
        /// <param name="source">The enumerable to check.</param>
        /// <returns>
        /// Returns <c>true</c> if enumerable does not contain any elements; <c>false</c> otherwise.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static bool None<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        /// <summary>
        /// Returns whether the <paramref name="source"/> is empty or not.
        /// </summary>
        /// <typeparam name="T">The enumerable element type.</typeparam>
        /// <param name="source">The enumerable to check.</param>
        /// <param name="predicate">The test function for the element of the <paramref name="source"/>.</param>
        /// <returns>
        /// Returns <c>true</c> if enumerable does not contain any elements; <c>false</c> otherwise.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static bool None<T>(this IEnumerable<T> source, System.Func<T, bool> predicate)
        {
            return !source.Any(predicate);
        }

        /// <summary>
        /// Returns distinct elements from <paramref name="source"/> by using the default equality comparer to compare values of the returned <see cref="System.Linq.IGrouping{TKey, TElement}"/>.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements obtained from the source sequence.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">The source enumerable to get elements from.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <returns>
        /// Returns a lazily evaluated enumerable containing distinct elements from <paramref name="source"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="source"/> is null.
        /// -or-
        /// Argument <paramref name="keySelector"/> is null.
        /// </exception>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, System.Func<TSource, TKey> keySelector)
        {
            return source.DistinctBy(keySelector, null);
        }

        /// <summary>
        /// Returns distinct elements from <paramref name="source"/> by using the <paramref name="comparer"/> to compare values of the returned <see cref="System.Linq.IGrouping{TKey, TElement}"/>.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements obtained from the source sequence.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">The source enumerable to get elements from.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <param name="comparer">The comparer used for comparing groupings</param>
        /// <returns>
        /// Returns a lazily evaluated enumerable containing distinct elements from <paramref name="source"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="source"/> is null.
        /// -or-
        /// Argument <paramref name="keySelector"/> is null.
        /// </exception>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,
            System.Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer)
        {
            Guard.NotNull(nameof(source), source);
            Guard.NotNull(nameof(keySelector), keySelector);

            return DistinctIterator();

            IEnumerable<TSource> DistinctIterator()
            {
                // A null comparer makes the set use the default equality comparer for the key
                // type.
                var keys = new HashSet<TKey>(comparer);

                foreach (var element in source)
                {
                    // Only the first element with a given key is kept, and the source order is
                    // preserved.
                    if (!keys.Add(keySelector(element))) continue;
                    yield return element;
                }
            }
        }
    }
}
