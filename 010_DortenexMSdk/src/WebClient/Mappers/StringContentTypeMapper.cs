using Dortenex.M.Sdk.Exceptions;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class StringContentTypeMapper
    {
        /// <summary>
        /// The two enums are mapped member by member, so a value added to either enum throws until
        /// it is listed here.
        /// </summary>
        internal static Contracts.Base.StringContentType Map(Resources.Base.StringContentType contentType)
        {
            switch (contentType)
            {
                case Resources.Base.StringContentType.Code:
                    return Contracts.Base.StringContentType.Code;
                case Resources.Base.StringContentType.Html:
                    return Contracts.Base.StringContentType.Html;
                case Resources.Base.StringContentType.MultiLine:
                    return Contracts.Base.StringContentType.MultiLine;
                case Resources.Base.StringContentType.SingleLine:
                    return Contracts.Base.StringContentType.SingleLine;
                default:
                    throw new InternalException($"String content type '{contentType.ToString()}' is not supported.");
            }
        }

        /// <summary>
        /// The reverse mapping must cover the same four members as the one above.
        /// </summary>
        internal static Resources.Base.StringContentType Map(Contracts.Base.StringContentType contentType)
        {
            switch (contentType)
            {
                case Contracts.Base.StringContentType.Code:
                    return Resources.Base.StringContentType.Code;
                case Contracts.Base.StringContentType.Html:
                    return Resources.Base.StringContentType.Html;
                case Contracts.Base.StringContentType.MultiLine:
                    return Resources.Base.StringContentType.MultiLine;
                case Contracts.Base.StringContentType.SingleLine:
                    return Resources.Base.StringContentType.SingleLine;
                default:
                    throw new InternalException($"String content type '{contentType.ToString()}' is not supported.");
            }
        }
    }
}
