using System.Collections.Generic;
using System.Linq;
using Dortenex.M.Sdk.Contracts.Querying.Generic;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Querying
{
	/// <summary>
	/// A basic implementation of <see cref="IQueryResult{T}"/>.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public abstract class QueryResultBase<T> : IQueryResult<T>
	{
		/// <summary>
		/// A list of result items.
		/// </summary>
		public IList<T> Items { get; set; }

		/// <summary>
		/// Total number of items matching the query.
		/// </summary>
		public long TotalNumberOfResults { get; set; }

		/// <summary>
		/// The first item that is returned in the result set.
		/// </summary>
		public long Offset { get; set; }

		/// <summary>
		/// This builds a new list on every call, so changes to it do not reach Items. It returns
		/// null when Items is null.
		/// </summary>
		IList<object> Contracts.Querying.IQueryResult.Items
		{
			get
			{
				return Items?.Cast<object>().ToList();
			}
		}

		/// <summary>
		/// Protected constructor used to initialize the object.
		/// </summary>
		/// <param name="items">The result item list</param>
		/// <param name="totalItems">The total number of results for the query</param>
		/// <param name="offset">The requested offset into the result set</param>
		protected QueryResultBase(IEnumerable<T> items, long totalItems, long offset)
		{
			SdkGuard.NotNull(nameof(items), items);
			// A negative total or offset is rejected, so the paging arithmetic always starts from
			// values of 0 or more.
			SdkGuard.NotNegative(nameof(totalItems), totalItems);
			SdkGuard.NotNegative(nameof(offset), offset);

			// The items are copied into a new list, so a lazy sequence runs only once and later
			// changes to the source are not seen.
			Items                    = items.ToList();
			TotalNumberOfResults = totalItems;
			Offset               = offset;
		}
	}
}
