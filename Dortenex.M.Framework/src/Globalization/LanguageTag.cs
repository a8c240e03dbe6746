using System.Collections.Concurrent;
using System;
using System.Globalization;
using Dortenex.M.Framework.Utilities;
using Dortenex.M.Framework.Validation;

namespace Dortenex.M.Framework.Globalization
{
    // Implementation based on ISO 639-2 codes.
    // See http://www.loc.gov/standards/iso639-2/php/code_list.php
    // See https://api.sdl.com/core/LanguageCultureIdentifiers/LanguageCultureIdentifiers.html
    // Here: http://wscontent.embarcadero.com/RADStudio/AttachedFiles/MultilingualLanguageSupport.pdf
    // And here http://www.loc.gov/standards/iso639-2/phpdates.php

    public sealed class LanguageTag
    {
        // Fields.
        private const string invariantTag = "c";
        private string _value;

        // Instance properties.
        public string Value
        {
            get { return _value; }
            private set
            {
                // Every instance sets its tag through here, so Value is always lowercase and
                // Equals and GetHashCode can compare it directly.
                Guard.NotNullOrEmpty(nameof(Value), value);
                // Normalize to lowercase to make the object safer across runtimes.
                _value = value.ToLowerInvariant();
            }
        }

        // Ctors.
        private LanguageTag(string tag)
        {
            // The identifier check runs before any value is stored.
            Guard.AgainstInvalidIdentifier(nameof(tag), tag, validation: IdentifierType.IETFLanguageTagLike);

            this.Value = tag;
        }

        /// <summary>
        /// Builds the invariant tag directly, without the identifier check.
        /// </summary>
        private LanguageTag()
        {
            this.Value = invariantTag;
        }
        
        // Instance methods.
        public bool IsInvariant()
        {
            return this.Value == invariantTag;
        }

        // Static methods and fields.
        private static readonly ConcurrentDictionary<string, LanguageTag> runtimeInstances = new ConcurrentDictionary<string, LanguageTag>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The only invariant instance; From returns it for "" and for "c".
        /// </summary>
        public readonly static LanguageTag Invariant = new LanguageTag();

        public static LanguageTag From(string languageTag)
        {
            Guard.NotNull(nameof(languageTag), languageTag);

            // The cache key is case-insensitive, so "en-US" and "EN-us" yield one shared instance.
            // The factory may run more than once under concurrency, but only one result is kept. A
            // tag that throws is not cached and throws on every call.
            return runtimeInstances.GetOrAdd(languageTag, (tag) =>
            {
                // Note: the error coming from the ctor lacks the method name in the error message, even though it's invoked from the .From method exclusively.
                return (tag == string.Empty || invariantTag.Equals(languageTag, StringComparison.OrdinalIgnoreCase)) 
                    ? Invariant 
                    : new LanguageTag(tag);
            });
        }

        public static LanguageTag From(CultureInfo cultureInfo)
        {
            Guard.NotNull(nameof(cultureInfo), cultureInfo);

            // There's no constructor for me to pass around, so let's parse the data instead.
            return From(cultureInfo.Name);
        }

        /// <summary>
        /// On failure this returns false and cultureInfo stays null.
        /// </summary>
        public bool TryCreateCultureInfo(out CultureInfo cultureInfo)
        {
            bool success = false;

            cultureInfo = null;

            // The invariant tag maps to InvariantCulture without a lookup.
            if (this.IsInvariant())
            {
                cultureInfo = CultureInfo.InvariantCulture;
                success = true;
            }
            else
            {
                try
                {
                    cultureInfo = CultureInfo.GetCultureInfo(this.Value);
                    success = true;
                }
                catch (Exception)
                {
                    // We don't care about the exact reason - it could be that the language code does not exist at all,
                    // specifies a culture unknown to the version of the current runtime.
                    // It could be a non-specific IANA code. Or ICU modules missing.
                    // Or maybe even the dog ate it, who knows.
                }
            }

            return success;
        }
        public override string ToString()
        {
            return this.Value;
        }

        public override int GetHashCode()
        {
            // This matches Equals because both use the lowercased Value.
            return this.Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var languageTag = obj as LanguageTag;
           
            // The cast to object avoids recursing into the overloaded operators.
            if ((object)languageTag != null)
            {
                return this.Equals(languageTag);
            }

            return false;
        }
       
        public bool Equals(LanguageTag other)
        {
            if ((object)other == null)
            {
                return false;
            }

            return this.Value == other.Value;

        }
        /// <summary>
        /// A null tag equals only null, and a tag never equals an object of another type.
        /// </summary>
        public static bool operator ==(LanguageTag one, object other)
        {
            return (object)one != null ? one.Equals(other) : other == null;
        }

        public static bool operator !=(LanguageTag one, object other)
        {
            return (object)one != null ? !one.Equals(other) : other != null;
        }
        /// <summary>
        /// The tag-to-tag overloads keep tag == tag from being ambiguous between the two object
        /// overloads.
        /// </summary>
        public static bool operator !=(LanguageTag one, LanguageTag other)
        {
            return (object)one != null ? !one.Equals(other) : (object)other != null;
        }
        public static bool operator ==(LanguageTag one, LanguageTag other)
        {
            return (object)one != null ? one.Equals(other) : (object)other == null;
        }
        public static bool operator ==(object other, LanguageTag one)
        {
            return (object)one != null ? one.Equals(other) : other == null;
        }

        public static bool operator !=(object other, LanguageTag one)
        {
            return (object)one != null ? !one.Equals(other) : other != null;
        }
    }
}
