using System;

namespace Dortenex.M.Base.Web.Api.Models.Resharper
{
	/// <summary>
	/// Indicates that the marked symbol is used implicitly (e.g. via reflection).
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class UsedImplicitlyAttribute : Attribute
	{
		public UsedImplicitlyAttribute()
		{
		}
	}

	/// <summary>
	/// Applied to an attribute: the symbols marked with that attribute count as used implicitly.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class MeansImplicitUseAttribute : Attribute
	{
		public MeansImplicitUseAttribute()
		{
		}
	}

	/// <summary>
	/// Indicates that the marked parameter or method is a path to a file or folder.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method)]
	public class PathReferenceAttribute : Attribute
	{
		public PathReferenceAttribute()
		{
		}
	}
}
