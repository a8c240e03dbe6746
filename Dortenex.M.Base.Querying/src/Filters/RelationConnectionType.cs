namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// The relation connection types that are possible.
    /// </summary>
    public enum RelationConnectionType
    {
        /// <summary>
        /// Indicates that all relations (between the parent-id and the target) should be followed.
        /// </summary>
        All,

        /// <summary>
        /// Indicates that only direct relations (between the parent-id and the target) should be followed.
        /// </summary>
        Direct
    }
}
