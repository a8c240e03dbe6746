namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// A link to an entity, as relations carry them.
    /// </summary>
    public class EntityLink : Link
    {
        public EntityLink()
        {
        }

        public EntityLink(string uri)
            : base(uri)
        {
        }
    }
}
