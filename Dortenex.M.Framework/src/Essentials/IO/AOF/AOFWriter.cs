using Dortenex.M.Framework.Utilities;
using System;
using System.Linq;
using System.IO;
using System.Globalization;

namespace Dortenex.M.Framework.Essentials.IO.AOF
{
    /// <summary>
    /// Exposes an API around a stream to write according to the Redis AOF format.
    /// </summary>
    public class AOFWriter : IDisposable
    {
        /// <summary>
        /// Disposed or left open in Dispose depending on leaveOpen; the writer never reopens or
        /// replaces it.
        /// </summary>
        private readonly Stream outStream;
        private readonly bool leaveOpen;
        public bool Disposed { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:AOFWriter"/> class.
        /// </summary>
        /// <param name="stream">The output stream to be wrapped.</param>
        /// <param name="leaveOpen">Indicates whether the inner stream should be left open or not. Defaults to false.</param>
        public AOFWriter(Stream stream, bool leaveOpen = false)
        {
            // Checked before CanWrite so a null stream throws a null guard rather than a null
            // reference exception.
            Guard.NotNull(nameof(stream), stream);
            if (!stream.CanWrite)
                throw new ArgumentException($"Parameter '{nameof(stream)}' is not writable", nameof(stream));

            this.outStream = stream;
            this.leaveOpen = leaveOpen;
        }

        /// <summary>
        /// The finalizer passes false, so it never touches the stream; only an explicit Dispose
        /// flushes or closes it.
        /// </summary>
        ~AOFWriter()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call returns at once, so the stream is never flushed or disposed twice.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed)
                return;

            if (disposing)
            {
                // When the caller keeps the stream, buffered bytes are flushed so the caller sees
                // every written command.
                if (leaveOpen)
                {
                    outStream.Flush();
                }
                else
                {
                    outStream.Dispose();
                }
            }

            // Set even on the finalizer path, so a later Dispose call does nothing.
            Disposed = true;
        }

        /// <summary>
        /// Writes a sequence of strings to the output stream following the Redis AOF format.
        /// </summary>
        /// <param name="args">A sequence of strings to write</param>
        public void Write(params string[] args)
        {
            Guard.NotNullEach(nameof(args), args);

            // Each string becomes UTF-8 bytes; lengths written later count bytes, not characters,
            // so "é" is written as $2.
            Write(args.Select(s => Constants.encoding.GetBytes(s)).ToArray());
        }

        /// <summary>
        /// Writes a sequence of byte arrays to the output stream following the Redis AOF format.
        /// </summary>
        /// <param name="args">A sequence of byte arrays to write</param>
        public void Write(params byte[][] args)
        {
            Guard.NotNullEach(nameof(args), args);
            // An empty call would write "*0", which the command-length guard rejects, so it is
            // refused up front.
            Guard.NotNullOrEmptyCollection(nameof(args), args);

            // The header is written before any argument; a guard failure on a later element leaves
            // a partial command on the stream.
            WriteArgumentCommandLength(args.Length);

            foreach (var b in args)
            {
                WriteArgumentValue(b);
            }
        }

        /// <summary>
        /// Empty args is allowed here because the first argument alone makes a count of 1.
        /// </summary>
        public void Write(string firstArgument, params byte[][] args)
        {
            Guard.NotNull(nameof(firstArgument), firstArgument);
            Guard.NotNullEach(nameof(args), args);

            // The count includes the leading string argument, e.g. two byte arrays give "*3".
            WriteArgumentCommandLength(args.Length + 1);
            WriteArgumentValue(firstArgument);

            foreach (var b in args)
            {
                WriteArgumentValue(b);
            }
        }

        public void Write(string firstArgument, string secondArgument, params byte[][] args)
        {
            Guard.NotNull(nameof(firstArgument), firstArgument);
            Guard.NotNull(nameof(secondArgument), secondArgument);
            Guard.NotNullEach(nameof(args), args);

            // The count includes both leading strings, e.g. no byte arrays give "*2".
            WriteArgumentCommandLength(args.Length + 2);
            WriteArgumentValue(firstArgument);
            WriteArgumentValue(secondArgument);

            foreach (var b in args)
            {
                WriteArgumentValue(b);
            }
        }

        /// <summary>
        /// This method writes the following structure to the underlying stream for a length that is StrictlyPositive.
        ///     {star_character}{length_str}{newline_str}
        /// </summary>
        private void WriteArgumentCommandLength(int length)
        {
            // Only strictly positive counts are accepted; a command always has at least one
            // argument.
            Guard.StrictlyPositive(nameof(length), length);

            // Invariant culture keeps the digits ASCII whatever the thread culture, e.g. 12
            // becomes "12".
            var bytes = Constants.encoding.GetBytes(length.ToString(CultureInfo.InvariantCulture));

            outStream.WriteByte(Constants.argumentCommandLengthPrefix);
            outStream.Write(bytes, 0, bytes.Length);
            outStream.Write(Constants.newLine, 0, Constants.newLineLength);
        }

        /// <summary>
        /// This method writes the following structure to the underlying stream for a length that is Positive or Zero.
        ///     {dollar_character}{length_str}{newline_str}
        /// </summary>
        private void WriteArgumentLength(int length)
        {
            // Zero is valid, so an empty value is written as "$0" followed by two CRLF pairs.
            Guard.NotNegative(nameof(length), length);

            var bytes = Constants.encoding.GetBytes(length.ToString(CultureInfo.InvariantCulture));

            outStream.WriteByte(Constants.argumentLengthPrefix);
            outStream.Write(bytes, 0, bytes.Length);
            outStream.Write(Constants.newLine, 0, Constants.newLineLength);
        }

        /// <summary>
        /// This method writes the following structure to the underlying stream.
        ///     {dollar_character}{length_str}{newline_str}{bytes}{newline_str}
        /// </summary>
        private void WriteArgumentValue(byte[] bytes)
        {
            Guard.NotNull(nameof(bytes), bytes);

            // The length is the byte count; e.g. "SET" is written as "$3\r\nSET\r\n".
            WriteArgumentLength(bytes.Length);
            outStream.Write(bytes, 0, bytes.Length);
            outStream.Write(Constants.newLine, 0, Constants.newLineLength);
        }

        /// <summary>
        /// This method writes the following structure to the underlying stream.
        ///     {dollar_character}{length_str}{newline_str}{bytes}{newline_str}
        /// </summary>
        private void WriteArgumentValue(string str)
        {
            Guard.NotNull(nameof(str), str);

            WriteArgumentValue(Constants.encoding.GetBytes(str));
        }
    }
}
