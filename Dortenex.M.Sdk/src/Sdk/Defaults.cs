using System;

namespace Dortenex.M.Sdk
{
    /// <summary>
    /// The defaults for a certain type of operations, such as scrolling, querying, and entity operations.
    /// </summary>
    public static class Defaults
    {
        /// <summary>
        /// The defaults for querying operations.
        /// </summary>
        public static class Querying
        {
            /// <summary>
            /// The default amount of entities to skip when querying.
            /// </summary>
            public const int Skip = 0;

            /// <summary>
            /// The default amount of entities to take when querying.
            /// </summary>
            public const int Take = 50;
        }

        /// <summary>
        /// The defaults for scrolling through query results.
        /// </summary>
        public static class Scrolling
        {
            /// <summary>
            /// The default amount of entities to take when scrolling through results.
            /// </summary>
            public const int Take = 50;

            /// <summary>
            /// The default time span for keeping scroll sessions open.
            /// </summary>
            public static readonly TimeSpan ScrollTime = TimeSpan.FromSeconds(30);
        }

        /// <summary>
        /// The defaults for loading definitions through the API.
        /// </summary>
        public static class Definitions
        {
            /// <summary>
            /// The default amount of definitions to skip when requesting them over the API.
            /// </summary>
            public const int Skip = 0;

            /// <summary>
            /// The default amount of definitions to take when requesting them over the API.
            /// </summary>
            public const int Take = 25;
        }
        /// <summary>
        /// The defaults for loading entities through the API.
        /// </summary>
        public static class Entities
        {
            /// <summary>
            /// The default amount of entities to skip when requesting them over the API.
            /// </summary>
            public const int Skip = 0;

            /// <summary>
            /// The default amount of entities to take when requesting them over the API.
            /// </summary>
            public const int Take = 25;
        }

        /// <summary>
        /// The defaults for iterating through scrolled results.
        /// </summary>
        public static class Iterating
        {
            /// <summary>
            /// Iterating pages use the same size as the scrolling Take.
            /// </summary>
            public const int PageSize = 50;
        }
    }
}
