namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Represents the different types of connecting relations within a query.
    /// </summary>
    public enum RelationConnectionType
    {
        /// <summary>
        /// Connects <see cref="IEntity"/> instances on all levels.
        /// </summary>
        All,

        /// <summary>
        /// Connects <see cref="IEntity"/> instances on the 1st level.
        /// </summary>
        Direct
    }
}
