using System;

namespace Dortenex.M.Base.Web.Api.Models.Resharper;

/// <summary>
/// Should be used on attributes and causes ReSharper
/// to not mark symbols marked with such attributes as unused
/// (as well as by other usage inspections)
/// </summary>
[Flags]
public enum ImplicitUseTargetFlags
{
    /// <summary>Default value is same as Itself.</summary>
    Default = Itself,

    /// <summary>Members of entity marked with attribute are considered used.</summary>
    Itself = 1,

    /// <summary>Fields of entity marked with attribute are considered used.</summary>
    Members = 2,

    /// <summary>Entity marked with attribute and all its members considered used.</summary>
    WithMembers = Itself | Members
}
