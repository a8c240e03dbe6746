using Dortenex.M.Sdk.Contracts.Policies;

namespace Dortenex.M.Sdk.Models.Policies
{
	/// <summary>
	/// MemberPolicy Class
	/// </summary>
	public class MemberPolicy : IMemberPolicy
	{
		/// <summary>
		/// string DefinitionName
		/// </summary>
		public string DefinitionName { get; set; }

		/// <summary>
		/// string Target
		/// </summary>
		public string Target { get; set; }

		/// <summary>
		/// bool CanRead
		/// </summary>
		public bool CanRead { get; set; }

		/// <summary>
		/// bool CanWrite
		/// </summary>
		public bool CanWrite { get; set; }
	}
}
