using System.Text;

namespace Dortenex.M.Framework.Essentials.IO.AOF
{
    /// <summary>
    /// Constants used for the Redis AOF format.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// The newline constant is used to delimit data in the Redis AOF format.
        /// </summary>
        internal static readonly byte[] newLine = new byte[] { 13, 10 };

        /// <summary>
        /// Constant of the newline length.
        /// </summary>
        internal const int newLineLength = 2;

        /// <summary>
        /// The encoding used for the Redis AOF format.
        /// </summary>
        internal static readonly Encoding encoding = Encoding.UTF8;

        /// <summary>
        /// Byte prefix for the command length of an CommandExecution.
        /// </summary>
        internal const byte argumentCommandLengthPrefix = (byte)'*';

        /// <summary>
        /// Byte prefix for the length of an argument.
        /// </summary>
        internal const byte argumentLengthPrefix = (byte)'$';
    }
}
