/*
 * Parses length-prefixed argument records from a readable stream into byte arrays, and optionally
 * decodes them as text. Each record starts with a '*' line giving the argument count. Each
 * argument then has a '$' line giving its byte length, followed by exactly that many bytes and a
 * two-byte terminator taken from Constants.newLine. ReadStrings, ReadBytes and ReadStringsAndBytes
 * all call ReadArgs, which works through these header, payload and terminator reads in a fixed
 * order on the shared stream. Each call consumes one whole record, and a malformed or truncated
 * record raises FormatException or IOException partway through.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Essentials.IO.AOF
{
    /// <summary>
    /// Provides an AOF reader for in memory usage when reading from stream
    /// </summary>
    public class AOFReader : IDisposable
    {
        /// <summary>
        /// Every read is taken straight from this stream with no buffering of its own, so the
        /// stream position after a call sits just past the last record that was read.
        /// </summary>
        private readonly Stream inStream;
        private readonly bool leaveOpen;

        /// <summary>
        /// Checks if this instance is disposed or not.
        /// This is true when the Dispose method is called and false
        /// when an instance is created.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// Create a <see cref="AOFReader"/> for in-memory usage from a <see cref="Stream"/>
        /// </summary>
        /// <param name="stream"><see cref="Stream"/> from which to read the <see cref="AOFReader"/> objects</param>
        /// <param name="leaveOpen">
        ///     If 'true', the <see cref="Stream"/> is left open when the <see cref="AOFReader"/> is disposed
        /// </param>
        public AOFReader(Stream stream, bool leaveOpen = false)
        {
            Guard.NotNull(nameof(stream), stream);

            // Only readability is checked, so a stream that cannot seek still works, because
            // parsing only ever moves forward.
            if (!stream.CanRead)
                throw new ArgumentException("Parameter 'stream' is not readable", nameof(stream));

            this.inStream = stream;
            this.leaveOpen = leaveOpen;
        }

        /// <summary>
        /// Destructor, calls 'Dispose(false)'
        /// </summary>
        ~AOFReader()
        {
            Dispose(false);
        }

        /// <summary>
        /// Properly dispose this <see cref="AOFReader"/>
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Manage lifetime of <see cref="AOFReader"/>
        /// </summary>
        /// <param name="disposing">'True' when called from Dispose, 'false' when called from the finalizer</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls, or the finalizer running after Dispose, do nothing once the
            // flag is set.
            if (Disposed)
                return;

            // The finalizer passes disposing = false, so only an explicit Dispose closes the
            // stream, and only when leaveOpen was false.
            if (disposing && !leaveOpen)
                this.inStream.Dispose();

            Disposed = true;
        }

        /// <summary>
        /// Read strings from this reader (always UTF-8)
        /// </summary>
        /// <returns>The strings</returns>
        public string[] ReadStrings()
        {
            var result = ReadArgs();

            var strings = new string[result.Length];
            for (int i = 0; i < strings.Length; ++i)
            {
                try
                {
                    // Decoding goes through Constants.encoding. Any ArgumentException from it is
                    // turned into a FormatException that lists the offending bytes in hex.
                    strings[i] = Constants.encoding.GetString(result[i]);
                }
                catch (ArgumentException e)
                {
                    string bytes = string.Join(", ", result[i].Select(b => $"0x{b:x2}"));
                    throw new FormatException("Expected UTF-8, got: [" + bytes + "]", e);
                }
            }

            return strings;
        }

        /// <summary>
        /// Read bytes from this reader
        /// </summary>
        /// <returns>A byte array</returns>
        public byte[][] ReadBytes()
        {
            return ReadArgs();
        }

        /// <summary>
        /// Reads one record, decodes its leading arguments as text and returns the rest untouched;
        /// stringsToRead must be at least 1.
        /// </summary>
        public (string[] strings, byte[][] bytes) ReadStringsAndBytes(int stringsToRead = 1)
        {
            Guard.StrictlyPositive(nameof(stringsToRead), stringsToRead);

            var result = ReadArgs();
            // Example: with 3 arguments and stringsToRead = 1, strings has 1 item and bytes has 2.
            // With 1 argument and stringsToRead = 2, strings has 1 item and bytes is empty.
            var stringCount = Math.Min(result.Length, stringsToRead);
            var bytesCount = result.Length - stringCount;
            var strings = new string[stringCount];
            var bytes =
                bytesCount == 0
                    ? Array.Empty<byte[]>()
                    : new byte[bytesCount][];

            for (int i = 0; i < result.Length; ++i)
            {
                if (i < stringCount)
                {
                    try
                    {
                        strings[i] = Constants.encoding.GetString(result[i]);
                    }
                    catch (ArgumentException e)
                    {
                        string resultByts = string.Join(", ", result[i].Select(ch => $"0x{ch:x2}"));
                        throw new FormatException("Expected UTF-8, got: [" + resultByts + "]", e);
                    }
                }
                else
                {
                    // Raw arguments are shifted down by stringCount, so bytes[0] holds the first
                    // argument that was not decoded.
                    bytes[i - stringCount] = result[i];
                }
            }

            return (strings, bytes);
        }

        private byte[][] ReadArgs()
        {
            // The count is at least 1, so every record yields at least one argument.
            int commandLength = ReadArgumentCommandLength();

            var result = new List<byte[]>();
            for (int i = 0; i < commandLength; ++i)
            {
                int length = ReadArgumentLength();

                // A zero length still gets an entry, so empty arguments keep their position in the
                // result.
                if (length > 0)
                {
                    result.Add(ReadArgument(length));
                }
                else
                {
                    result.Add(Array.Empty<byte>());
                }


                // Each payload must be followed by the terminator, otherwise ReadNewLine throws.
                // For a zero-length argument, the terminator comes right after the '$' line.
                ReadNewLine();
            }

            return result.ToArray();
        }

        private byte[] ReadArgument(int length)
        {
            // The buffer starts at no more than 81920 bytes, so a large declared length only
            // allocates as data actually arrives. Example: for length 200000 the buffer grows
            // 81920, then 163840, then is capped at 200000.
            byte[] arg = new byte[Math.Min(length, 81920)];
            int totalRead = 0;

            while (totalRead < length)
            {
                // The buffer grows only when it is full, doubling each time but never past length;
                // the long cast keeps the doubling from overflowing int.
                if (totalRead == arg.Length)
                    Array.Resize(ref arg, (int)Math.Min(length, (long)arg.Length * 2));

                int read = this.inStream.Read(arg, totalRead, arg.Length - totalRead);
                // A read of zero or less means the stream has ended, and the length check below
                // reports the shortfall.
                if (read <= 0)
                    break;

                totalRead += read;
            }

            if (totalRead != length)
                throw new IOException($"Unexpected end of file while reading argument, expected {length}, got {totalRead} bytes");

            return arg;
        }

        private int ReadArgumentCommandLength()
        {
            int num = this.inStream.ReadByte();

            if (num == -1)
                throw new IOException("End of file reached while reading argument command length.");

            // The marker byte is checked before the number is parsed; a missing marker is a
            // FormatException and end of stream is an IOException.
            if (num != '*')
                throw new FormatException($"Expected '*', got: 0x{num:x2}");

            try
            {
                int length = ReadIntNumberLine();

                // Zero or negative counts are rejected, while overflow from int.Parse is turned
                // into a FormatException below.
                if (length < 1)
                    throw new FormatException($"Read argument command length was: {length}, positive number was expected");

                return length;
            }
            catch (OverflowException o)
            {
                throw new FormatException("Too large argument command length", o);
            }
        }

        private int ReadArgumentLength()
        {
            int num = this.inStream.ReadByte();

            if (num == -1)
                throw new IOException("End of file reached while reading argument length.");

            if (num != '$')
                throw new FormatException($"Expected '$', got: 0x{num:x2}");

            try
            {
                int length = ReadIntNumberLine();

                // Unlike the count, a length of zero is allowed here.
                if (length < 0)
                    throw new FormatException($"Read argument length was: {length}, non-negative number was expected");

                return length;
            }
            catch (OverflowException o)
            {
                throw new FormatException("Too large argument length", o);
            }
        }

        private int ReadIntNumberLine()
        {
            IList<byte> line = ReadLine(true);
            string str;
            try
            {
                str = Constants.encoding.GetString(line.ToArray());
            }
            catch (ArgumentException e)
            {
                string lineStr = string.Join(", ", line.Select(b => $"0x{b:x2}"));
                throw new FormatException("Expected UTF-8, got: [" + lineStr + "]", e);
            }
            // The number is parsed with the invariant culture, so results do not depend on the
            // current locale. Non-numeric text raises int.Parse's own FormatException.
            return int.Parse(str, CultureInfo.InvariantCulture);
        }

        private IList<byte> ReadLine(bool omitNewLine = false)
        {
            // Tracks how many terminator bytes have been matched in a row; the line ends once both
            // bytes of Constants.newLine are found.
            int match = 0;

            int val;
            var result = new List<byte>();
            do
            {
                val = this.inStream.ReadByte();
                // End of stream (-1) can only match nowhere here, so it falls into the else branch
                // and raises IOException.
                if (val == Constants.newLine[match])
                {
                    match++;
                    if (!omitNewLine)
                        result.Add((byte)val);
                }
                else
                {
                    if (val == -1)
                        throw new IOException("End of file reached while reading line.");

                    result.Add((byte)val);
                }
            }
            while (match < 2);

            return result;
        }

        private void ReadNewLine()
        {
            int match = 0;

            do
            {
                int val = this.inStream.ReadByte();

                // Any byte other than the expected terminator byte is a FormatException, because
                // argument payloads are length-delimited and nothing may follow them.
                if (val == Constants.newLine[match])
                {
                    match++;
                }
                else
                {
                    if (val == -1)
                        throw new IOException("End of file reached while reading end of line.");

                    byte expected = Constants.newLine[match];
                    byte got = (byte)val;
                    throw new FormatException("Unexpected character found while reading new line, " +
                                              $"expected: {expected:x2}, " +
                                              $"got: 0x{got:x2}");
                }
            }
            while (match < 2);
        }
    }
}
