namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// The cardinality.
    /// </summary>
    public enum Cardinality
    {
        /// <summary>
        /// The one to one.
        /// </summary>
        OneToOne,

        /// <summary>
        /// The one to many.
        /// </summary>
        OneToMany,

        /// <summary>
        /// The many to many.
        /// </summary>
        ManyToMany
    }
}
