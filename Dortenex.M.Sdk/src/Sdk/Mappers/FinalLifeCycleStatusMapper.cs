using System;
using Dortenex.M.Sdk.Contracts.Content;

namespace Dortenex.M.Sdk.Mappers
{
    /// <summary>
    /// Utility class to map <see cref="FinalLifeCycleStatus"/> and the corresponding string name.
    /// </summary>
    public static class FinalLifeCycleStatusMapper
    {
        /// <summary>
        /// Maps the specified string name to a <see cref="FinalLifeCycleStatus"/> instance.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <returns>The matching status, or <c>null</c> when <paramref name="status"/> is <c>null</c>.</returns>
        /// <exception cref="ArgumentException">LifeCycleStatus '{status}' is not supported.</exception>
        public static FinalLifeCycleStatus? Map(string status)
        {
            // A null name maps to no status, whereas an empty or unknown name throws below.
            if (status == null)
            {
                return null;
            }

            // Matching ignores case, so "approved" and "APPROVED" both give Approved.
            if (status.Equals(nameof(FinalLifeCycleStatus.Approved), StringComparison.OrdinalIgnoreCase))
            {
                return FinalLifeCycleStatus.Approved;
            }

            if (status.Equals(nameof(FinalLifeCycleStatus.Archived), StringComparison.OrdinalIgnoreCase))
            {
                return FinalLifeCycleStatus.Archived;
            }

            if (status.Equals(nameof(FinalLifeCycleStatus.Created), StringComparison.OrdinalIgnoreCase))
            {
                return FinalLifeCycleStatus.Created;
            }

            if (status.Equals(nameof(FinalLifeCycleStatus.Rejected), StringComparison.OrdinalIgnoreCase))
            {
                return FinalLifeCycleStatus.Rejected;
            }

            if (status.Equals(nameof(FinalLifeCycleStatus.UnderReview), StringComparison.OrdinalIgnoreCase))
            {
                return FinalLifeCycleStatus.UnderReview;
            }

            // Any name other than the five statuses is rejected.
            throw new ArgumentException($"LifeCycleStatus '{status}' is not supported.");
        }

        /// <summary>
        /// Maps the specified <see cref="FinalLifeCycleStatus"/> to a corresponding string name.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <returns>The string name, or <c>null</c> when <paramref name="status"/> has no value.</returns>
        /// <exception cref="ArgumentException">LifeCycleStatus '{status}' is not supported.</exception>
        public static string Map(FinalLifeCycleStatus? status)
        {
            // Symmetric with the string overload: no value maps back to null.
            if (!status.HasValue)
            {
                return null;
            }

            switch (status)
            {
                case FinalLifeCycleStatus.Approved:
                    // Returns the exact enum member name, so the string overload maps this result
                    // back to the same status.
                    return nameof(FinalLifeCycleStatus.Approved);

                case FinalLifeCycleStatus.Archived:
                    return nameof(FinalLifeCycleStatus.Archived);

                case FinalLifeCycleStatus.Created:
                    return nameof(FinalLifeCycleStatus.Created);

                case FinalLifeCycleStatus.Rejected:
                    return nameof(FinalLifeCycleStatus.Rejected);

                case FinalLifeCycleStatus.UnderReview:
                    return nameof(FinalLifeCycleStatus.UnderReview);
            }

            // Reached only for an enum value outside the five named members, for example one cast
            // from an integer.
            throw new ArgumentException($"LifeCycleStatus '{status.Value}' is not supported.");
        }
    }
}
