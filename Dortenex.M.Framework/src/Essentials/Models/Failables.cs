/*
 * Collects error messages in the order AddError is called, keeping duplicates, and reports Success
 * as false once the first message is added.
 */
using System.Collections.Generic;
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Essentials.Models
{
    public class Failables
    {
        private readonly List<string> _errorMessages;

        /// <summary>
        /// This is a read-only view over the live list, so callers see messages added later but
        /// cannot add through it.
        /// </summary>
        public IReadOnlyList<string> ErrorMessages => _errorMessages;
        public bool Success { get; private set; } = true;

        public Failables()
        {
            _errorMessages = new List<string>();
        }

        public void AddError(string errorMessage)
        {
            Guard.NotNullOrWhiteSpace(nameof(errorMessage), errorMessage);

            _errorMessages.Add(errorMessage);
            Success = false;
        }
    }
}
