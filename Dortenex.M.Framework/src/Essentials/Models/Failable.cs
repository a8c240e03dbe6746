/*
 * Holds a success flag that starts true and turns false for good the first time a non-blank error
 * message is assigned; nothing sets it back to true.
 */
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Essentials.Models
{
    public class Failable
    {
        private string _errorMessage;

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                Guard.NotNullOrWhiteSpace(nameof(value), value);

                _errorMessage = value;
                Success = false;
            }
        }

        public bool Success { get; private set; } = true;
    }
}
