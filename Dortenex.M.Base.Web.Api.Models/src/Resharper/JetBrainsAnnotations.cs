// ReSharper disable CheckNamespace
using System;

#pragma warning disable 1591

namespace Dortenex.M.Base.Web.Api.Models.Resharper
{
	/// <summary>
	/// Code-analysis attributes read by the IDE tooling; they carry no runtime behaviour in this
	/// assembly.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class LocalizationRequiredAttribute : Attribute
	{
		/// <summary>
		/// Without an argument, localization is marked as required.
		/// </summary>
		public LocalizationRequiredAttribute() : this(true)
		{
		}

		public LocalizationRequiredAttribute(bool required)
		{
			Required = required;
		}

		[UsedImplicitly]
		public bool Required { get; private set; }

		// Prevent the "always true" compiler warnings.

		public override bool Equals(object obj)
		{
			// Two instances are equal when their Required flags match; any other type compares
			// unequal.
			var attribute = obj as LocalizationRequiredAttribute;
			return attribute != null && attribute.Required == Required;
		}

        /// <inheritdoc />
		public override int GetHashCode()
		{
			// Keeps the base hash code; it is never used to compare attributes by Required.
			return base.GetHashCode();
		}
	}

	[AttributeUsage(
		AttributeTargets.Constructor | AttributeTargets.Method,
		AllowMultiple = false, Inherited = true)]
	public sealed class StringFormatMethodAttribute : Attribute
	{
		public StringFormatMethodAttribute(string formatParameterName)
		{
			FormatParameterName = formatParameterName;
		}

		[UsedImplicitly]
		public string FormatParameterName { get; private set; }
	}


	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	public sealed class InvokerParameterNameAttribute : Attribute
	{
	}


	[AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Method |
					AttributeTargets.Parameter | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class CanBeNullAttribute : Attribute
	{
	}


	[AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Method |
					AttributeTargets.Parameter | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class NotNullAttribute : Attribute
	{
	}

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute
    {
    }

    /// <summary>
    /// Can be applied to attributes, type parameters, and parameters of a type assignable to System.Attribute.
    /// </summary>
    [BaseTypeRequired(typeof(Attribute))]
	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
	public sealed class BaseTypeRequiredAttribute : Attribute
	{
		public BaseTypeRequiredAttribute(Type baseType)
		{
			// Only one base type can be given per use; AllowMultiple lets several uses stack.
			BaseTypes = new[] { baseType };
		}

		public Type[] BaseTypes { get; private set; }
	}


	/// <summary>
	/// Indicates that the marked symbol is used implicitly
	/// (e.g. via reflection, in external library), so this symbol
	/// will not be marked as unused (as well as by other usage inspections)
	/// </summary>
	[MeansImplicitUse]
	public sealed class PublicAPIAttribute : Attribute
	{
		public PublicAPIAttribute()
		{
		}

		/// <summary>
		/// The comment is accepted only as documentation for the reader and is not stored.
		/// </summary>
		public PublicAPIAttribute(string comment)
		{
		}
	}


	[AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
	public sealed class InstantHandleAttribute : Attribute
	{
	}


	/// <summary>
	/// Indicates that a method does not make any observable state changes.
	/// The same as <c>System.Diagnostics.Contracts.PureAttribute</c>.
	/// </summary>
	/// <example><code>
	/// [Pure] int Multiply(int x, int y) => x * y;
	/// void M() {
	///   Multiply(123, 42); // Waring: Return value of pure method is not used
	/// }
	/// </code></example>
	[AttributeUsage(AttributeTargets.Method, Inherited = true)]
	public sealed class PureAttribute : Attribute
	{
	}

	// ASP.NET MVC attributes

	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcMasterAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcModelTypeAttribute : Attribute
	{
	}


	/// <summary>
	/// Derives from PathReferenceAttribute, so it is treated as a path reference like other view
	/// attributes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
	public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute
	{
	}


	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
	public sealed class AspMvcSupressViewErrorAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcDisplayTemplateAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcEditorTemplateAttribute : Attribute
	{
	}


	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
	public sealed class AspMvcViewAttribute : PathReferenceAttribute
	{
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
	public sealed class AspMvcActionSelectorAttribute : Attribute
	{
	}


	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
	public sealed class RazorSectionAttribute : Attribute
	{
	}
}
