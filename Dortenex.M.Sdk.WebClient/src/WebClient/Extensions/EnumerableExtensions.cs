using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.WebClient.Extensions
{
    /// <summary>
    /// Splits a sequence lazily into arrays; only the last one may be shorter.
    /// </summary>
    internal static class EnumerableExtensions
    {
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int batchSize)
        {
            SdkGuard.StrictlyPositive(nameof(batchSize), batchSize);

            // Delegate to the batch size func overload
            return Batch(source, () => batchSize);
        }

        [SuppressMessage("Performance", "CA1062:Validate arguments of public methods", Justification = "Paramater validated with SdkGuard.")]
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, Func<int> batchSizeGetter)
        {
            // These checks run when Batch is called. The local iterator only starts work when
            // enumerated.
            SdkGuard.NotNull(nameof(source), source);
            SdkGuard.NotNull(nameof(batchSizeGetter), batchSizeGetter);

            return BatchIterator();

            IEnumerable<IEnumerable<T>> BatchIterator()
            {
                T[] bucket = null;
                var currentBatchSize = 0;

                var size = 1;
                var getSize = true;

                foreach (var item in source)
                {
                    if (getSize)
                    {
                        // The size is asked for again at the start of each batch, so it can change
                        // from one batch to the next. Results below 1 become 1.
                        size = Math.Max(batchSizeGetter(), 1);
                        getSize = false;
                    }

                    if (bucket == null)
                    {
                        // A new array for each batch, so batches already returned are never
                        // overwritten.
                        bucket = new T[size];
                    }

                    bucket[currentBatchSize++] = item;

                    // If the batch is not completely filled, we need to move on to the next item
                    if (currentBatchSize != size)
                    {
                        continue;
                    }

                    // The batch is full, return it and reset
                    yield return bucket;

                    bucket = null;
                    currentBatchSize = 0;
                    getSize = true;
                }

                // Exited the loop, meaning we reached the end of the source. If there are any items left in the bucket, return them
                if (currentBatchSize > 0)
                {
                    // The last partial batch is trimmed, e.g. 7 items with size 3 gives 3, 3, 1.
                    // An empty source gives no batches.
                    Array.Resize(ref bucket, currentBatchSize);
                    yield return bucket;
                }
            }
        }
    }
}
