using System;

namespace Dortenex.M.Base.Web.Api.Models.Resharper;

/// <summary>
/// Should be used on attributes and causes ReSharper
/// to not mark symbols marked with such attributes as unused
/// (as well as by other usage inspections)
/// </summary>
 [Flags]
public enum ImplicitUseKindFlags
{
    /// <summary>Only entity marked with attribute considered used.</summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

    /// <summary>Indicates implicit access.</summary>
    Access = 1,

    /// <summary>Indicates implicit assignment.</summary>
    Assign = 2,

    /// <summary>
    /// Indicates implicit instantiation only for classes or implicit calling
    /// with fixed constructors signature for delegates.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,

    /// <summary>
    /// Indicates implicit instantiation only for classes and structs.
    /// All constructors will be considered used even if their signature is incorrect.
    /// </summary>
    InstantiatedNoFixedConstructorSignature = 8
}
