namespace Dortenex.M.Base.Querying
{
    /// <summary>
    /// An enum containing the sort field type.
    /// </summary>
    public enum SortFieldType
    {
        /// <summary>
        /// The field to sort on is a semantic field and not a system field.
        /// </summary>
        Property = 0,

        /// <summary>
        /// The field to sort on is a system field and not a semantic field.
        /// </summary>
        System = 1
    }
}
