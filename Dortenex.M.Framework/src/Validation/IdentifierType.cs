/*
 * Kinds of identifier rules, numbered in spaced ranges; values are explicit, so no member's number
 * depends on declaration order.
 */
namespace Dortenex.M.Framework.Validation
{
    public enum IdentifierType
    {
        Programming = 0,

        Ordinary = 1,

        ProgrammingExtended = 5,

        ProgrammingExtendedHierarchical = 6,

        /// <summary>
        /// Redis kinds span 10 to 16; the short forms take 12, 13 and 16.
        /// </summary>
        Redis = 10,

        RedisStrict = 11,

        ShortRedis = 12,

        ShortRedisStrict = 13,

        RedisPart = 15,

        ShortRedisPart = 16,

        CSS = 20,

        /// <summary>
        /// https://tools.ietf.org/html/bcp47#section-3
        /// </summary>
        IETFLanguageTagLike = 31,

        /// <summary>
        /// CLI verb
        /// </summary>
        CLIVerb = 33,

        Token = 50
    }
}
