/*
 * Converts string content types one to one between the resource enum and the contracts enum. Both
 * enums are named StringContentType and differ only by namespace, so every member is written fully
 * qualified. Code, Html, MultiLine and SingleLine each map to the member of the same name in
 * either direction.
 */
using Dortenex.M.Sdk.Exceptions;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class StringContentTypeMapper
    {
        /// <summary>
        /// Resource direction: server resource value to the contracts value.
        /// </summary>
        internal static Sdk.Contracts.Base.StringContentType Map(Sdk.Resources.Base.StringContentType contentType)
        {
            switch (contentType)
            {
                case Sdk.Resources.Base.StringContentType.Code:
                    return Sdk.Contracts.Base.StringContentType.Code;
                case Sdk.Resources.Base.StringContentType.Html:
                    return Sdk.Contracts.Base.StringContentType.Html;
                case Sdk.Resources.Base.StringContentType.MultiLine:
                    return Sdk.Contracts.Base.StringContentType.MultiLine;
                case Sdk.Resources.Base.StringContentType.SingleLine:
                    return Sdk.Contracts.Base.StringContentType.SingleLine;
                // Any other value, such as an out-of-range integer cast to the enum, throws
                // InternalException, so a member added to one enum must be added to both switches.
                default:
                    throw new InternalException($"String content type '{contentType.ToString()}' is not supported.");
            }
        }

        /// <summary>
        /// Reverse direction: contracts value back to the resource value.
        /// </summary>
        internal static Sdk.Resources.Base.StringContentType Map(Sdk.Contracts.Base.StringContentType contentType)
        {
            switch (contentType)
            {
                case Sdk.Contracts.Base.StringContentType.Code:
                    return Sdk.Resources.Base.StringContentType.Code;
                case Sdk.Contracts.Base.StringContentType.Html:
                    return Sdk.Resources.Base.StringContentType.Html;
                case Sdk.Contracts.Base.StringContentType.MultiLine:
                    return Sdk.Resources.Base.StringContentType.MultiLine;
                case Sdk.Contracts.Base.StringContentType.SingleLine:
                    return Sdk.Resources.Base.StringContentType.SingleLine;
                default:
                    throw new InternalException($"String content type '{contentType.ToString()}' is not supported.");
            }
        }
    }
}
