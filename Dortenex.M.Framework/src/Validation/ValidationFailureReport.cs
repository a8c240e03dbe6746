using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Validation
{
    /// <summary>
    /// The failure report for the validation run.
    /// </summary>
    public class ValidationFailureReport
    {
        /// <summary>
        /// Gets the error message.
        /// </summary>        
        /// <remarks>This could be used to show an error message next to the failing input/part of the target.</remarks>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Gets the target (property) name causing the failure.        
        /// </summary>
        /// <remarks>This could be used to highlight the exact input field/area of the target that caused this failure.</remarks>
        public string TargetName { get; private set; }

        /// <summary>
        /// Gets the target that caused the failure.
        /// </summary>
        /// <remarks>This could be used to de-serialize the entire object and show it in an error window.</remarks>
        public object Target { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationFailureReport"/> class.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="target">The target causing the failure.</param>
        /// <param name="targetName">Name of the target (property) causing the failure.</param>
        /// <remarks>Since this class is for internal purposes only, constructor validations are omitted on the parameters.</remarks>
        public ValidationFailureReport(string errorMessage, object target, string targetName = null)
        {
            // No argument checks are made; any of the values may be null.
            ErrorMessage = errorMessage;
            Target = target;
            // When TargetName is null, reports cannot be matched by name in the testing extensions
            // and ToString prints an empty name between the quotes.
            TargetName = targetName;
        }

        /// <summary>
        /// Returns a string version of this report instance.
        /// </summary>
        /// <returns>A string version of this report instance.</returns>
        public override string ToString()
        {
            // Only the name and message are shown; Target is left out so large objects do not
            // bloat the text.
            return $"Invalid target '{TargetName}': {ErrorMessage}";
        }
    }
}
