using Dortenex.M.Sdk.Contracts.Base;
using System.Globalization;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Content
{
    /// <summary>
    /// Represents an asset.
    /// </summary>
    public interface IAsset : ITypedEntity
    {
        /// <summary>
        /// Gets or sets the title.
        /// The title stores the actual or working file name at creation time.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// The file name stores the proper internal unique file name.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        string GetDescription(CultureInfo culture);

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        /// <param name="description">The description.</param>
        void SetDescription(CultureInfo culture, string description);

        #region Final life cycle

        /// <summary>
        /// Gets the final life cycle status.
        /// </summary>
        Task<FinalLifeCycleStatus?> GetFinalLifeCycleStatusAsync();

        #endregion
    }
}
