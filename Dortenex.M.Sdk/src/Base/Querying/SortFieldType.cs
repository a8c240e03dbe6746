namespace Dortenex.M.Base.Querying
{
    /// <summary>
    /// Indicates whether a field is a system property or a custom property on a Definition and/or Entity.
    /// </summary>
    public enum SortFieldType
    {
        /// <summary>
        /// The Field is a property on a Definition and/or Entity.
        /// </summary>
        Property,

        /// <summary>
        /// The field is a System field on an Entity.
        /// </summary>
        System
    }
}
