// Stands in for the CMS host: an item ID, printed as "{GUID}" in upper case.
using System;

namespace Sitecore.Data
{
    public sealed class ID : IEquatable<ID>
    {
        public ID(string id) : this(Guid.Parse(id))
        {
        }

        public ID(Guid guid) => Guid = guid;

        public Guid Guid { get; }

        public static ID NewID => new ID(Guid.NewGuid());

        public bool Equals(ID other) => other != null && other.Guid == Guid;

        public override bool Equals(object obj) => Equals(obj as ID);

        public override int GetHashCode() => Guid.GetHashCode();

        public override string ToString() => Guid.ToString("B").ToUpperInvariant();
    }
}
