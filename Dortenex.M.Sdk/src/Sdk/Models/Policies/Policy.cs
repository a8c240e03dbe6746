using System;
using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Policies;

namespace Dortenex.M.Sdk.Models.Policies
{
	/// <summary>
	/// Policy Class
	/// </summary>
	public abstract class Policy : IPolicy
	{
		/// <summary>
		/// long? CreatedBy
		/// </summary>
		public long? CreatedBy { get; set; }

		/// <summary>
		/// DateTime? CreatedOn
		/// </summary>
		public DateTime? CreatedOn { get; set; }

		/// <summary>
		/// long? ModifiedBy
		/// </summary>
		public long? ModifiedBy { get; set; }

		/// <summary>
		/// DateTime? ModifiedOn
		/// </summary>
		public DateTime? ModifiedOn { get; set; }

		/// <summary>
		/// IList{IRule} Rules
		/// </summary>
		public IList<IRule> Rules { get; set; } = new List<IRule>();

		/// <summary>
		/// IList{IMemberPolicy} MemberSecurity
		/// </summary>
		public IList<IMemberPolicy> MemberSecurity { get; set; } = new List<IMemberPolicy>();

		/// <summary>
		/// IList{IMemberPolicy} MemberGroupSecurity
		/// </summary>
		public IList<IMemberPolicy> MemberGroupSecurity { get; set; } = new List<IMemberPolicy>();

		/// <summary>
		/// GetRelatedId <see cref="long?"/>
		/// </summary>
		/// <returns></returns>
		public abstract long? GetRelatedId();
	} 
} 
