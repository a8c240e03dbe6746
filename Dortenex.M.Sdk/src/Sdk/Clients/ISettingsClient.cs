using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Base;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// The client exposing methods for reading and writing settings in the M.
    /// </summary>
    public interface ISettingsClient
    {
        #region Public 

        /// <summary>
        /// Gets the unique identifier of a setting's category.
        /// </summary>
        /// <param name="name">The name of the category to retrieve the unique identifier of.</param>
        /// <returns>The unique numerical identifier of the specified category.</returns>
        Task<long?> GetCategoryIdAsync(string name);

        /// <summary>
        /// Gets a specific setting.
        /// </summary>
        /// <param name="category">The category of the setting to retrieve.</param>
        /// <param name="name">The name of the setting to retrieve.</param>
        /// <param name="loadConfiguration">An object specifying which parts of the setting will be loaded.</param>
        /// <returns>The specified setting.</returns>
        Task<IEntity> GetSettingAsync(string category, string name, IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Gets all the settings in the specified category.
        /// </summary>
        /// <param name="category">The category of the settings to retrieve.</param>
        /// <param name="loadConfiguration">An object specifying which parts of the settings will be loaded.</param>
        /// <returns>The specified settings.</returns>
        Task<IList<IEntity>> GetSettingsForCategoryAsync(string category, IEntityLoadConfiguration loadConfiguration = null);

        #endregion Public
    }
}
