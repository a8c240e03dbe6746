using System;
using Dortenex.M.Sdk.Contracts.Querying;

namespace Dortenex.M.Sdk.Models.Querying
{
	/// <summary>
	/// <see cref="QueryResultPagingManager"/> class containing utility methods to manage paging behaviour on <see cref="IQueryResult"/>.
	/// </summary>
	public static class QueryResultPagingManager
	{
		/// <summary>
		/// Determines whether its possible to move the query result representation into previous page based on passed <see cref="IQueryResult"/>.
		/// </summary>
		/// <returns><see langword="True"/> if paging can move backwards within <see cref="IQueryResult"/>; <see langword="False"/> otherwise.</returns>
		public static bool CanMovePrevious(IQueryResult queryResult)
		{
			if (queryResult == null)
			{
				return false;
			}

			// Paging back is possible only when this result does not start at the first item.
			return queryResult.Offset > 0;
		}

		/// <summary>
		/// Determines whether its possible to move the query result representation into next page based on passed <see cref="IQueryResult"/>.
		/// </summary>
		/// <returns><see langword="True"/> if paging can move forward within <see cref="IQueryResult"/>; <see langword="False"/> otherwise.</returns>
		public static bool CanMoveNext(IQueryResult queryResult)
		{
			if (queryResult == null)
			{
				// A missing result allows moving next, so that the first move loads the first
				// page.
				return true;
			}

			var offsetNext = GetOffsetNextPage(queryResult);

			// With 45 results in total, offset 40 and 5 items, the next offset is 45 and moving
			// next is not possible.
			return queryResult.TotalNumberOfResults > offsetNext;
		}

		/// <summary>
		/// Calculate the next offset for moving to previous page.
		/// </summary>
		/// <param name="pageSize">The size of the pages; without it the previous page is taken to be as large as the current one.</param>
		/// <returns>The calculated offset.</returns>

		public static long GetOffsetPreviousPage(IQueryResult queryResult, long? pageSize = null)
		{
            if (queryResult == null)
            {
                return 0;
            }

            // With offset 40, 5 items and page size 10 the result is 30; with offset 10 and page
            // size 20 it is 0.
            return Math.Max(queryResult.Offset - (pageSize ?? queryResult.Items.Count), 0);
        }

		/// <summary>
		/// Calculate the next offset for moving to next page.
		/// </summary>
		/// <returns>The calculated offset.</returns>
		public static long GetOffsetNextPage(IQueryResult queryResult)
		{
            if (queryResult == null)
            {
                return 0;
            }

            // An empty page gives the same offset again, so CanMoveNext stays true when the total
            // is larger than that offset.
            return Math.Max(queryResult.Offset + queryResult.Items.Count, 0);
        }

        public static long GetIterationPagesize(IQueryResult queryResult)
        {
            if (queryResult == null || queryResult.Items.Count == 0)
            {
                // 50 is used when the result is missing or empty, so the page size is always above
                // 0.
                return 50;
            }

            return queryResult.Items.Count;
        }
    }
}
