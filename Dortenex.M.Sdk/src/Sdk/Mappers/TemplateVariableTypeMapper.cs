/*
 * Maps template variable types between the enum and their string form. TemplateVariable uses the
 * two directions on reads and writes of its "Type" key, so both must stay in step; enum names
 * lowercase to the accepted strings, so a round trip gives back the same value.
 */
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Exceptions;

namespace Dortenex.M.Sdk.Mappers
{
    public static class TemplateVariableTypeMapper
    {
        public static TemplateVariableType? Map(string type)
        {
            // Null, empty or whitespace text means "no type" and returns null rather than
            // throwing.
            if (string.IsNullOrWhiteSpace(type))
                return null;
            // Matching ignores case, so "DateTime", "DATETIME" and "datetime" all map to
            // TemplateVariableType.DateTime.
            switch (type.ToLowerInvariant())
            {
                case "string":
                    return TemplateVariableType.String;
                case "long":
                    return TemplateVariableType.Long;
                case "html":
                    return TemplateVariableType.Html;
                case "datetime":
                    return TemplateVariableType.DateTime;
                case "object":
                    return TemplateVariableType.Object;
                case "array":
                    return TemplateVariableType.Array;
                default:
                    // Any other text throws, which surfaces on reading
                    // TemplateVariable.VariableType for an unrecognised stored type.
                    throw new InternalException("Unknown type of template variable '" + type + "'.");
            }
        }

        public static string Map(TemplateVariableType? type)
        {
            if (!type.HasValue)
                return null;

            if (type.HasValue)
                switch (type.Value)
                {
                    case TemplateVariableType.String:
                        // nameof gives the member name, for example "String", which the string
                        // overload accepts again after lowercasing.
                        return nameof(TemplateVariableType.String);
                    case TemplateVariableType.Long:
                        return nameof(TemplateVariableType.Long);
                    case TemplateVariableType.Html:
                        return nameof(TemplateVariableType.Html);
                    case TemplateVariableType.DateTime:
                        return nameof(TemplateVariableType.DateTime);
                    case TemplateVariableType.Object:
                        return nameof(TemplateVariableType.Object);
                    case TemplateVariableType.Array:
                        return nameof(TemplateVariableType.Array);
                }

            // Reached for any enum value that none of the cases above handle, such as an integer
            // cast to the enum.
            throw new InternalException($"Unknown type of template variable '{type}'.");
        }
    }
}
