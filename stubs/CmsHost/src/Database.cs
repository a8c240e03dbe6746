// Stands in for the CMS host: a named in-memory database of items, found by ID.
using System;
using System.Collections.Generic;
using Sitecore.Data.Items;

namespace Sitecore.Data
{
    public class Database
    {
        private static readonly Dictionary<string, Database> Databases = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);

        internal readonly Dictionary<ID, Item> Items = new Dictionary<ID, Item>();

        /// <summary>Creates the database with its root item and makes it the one GetDatabase returns by this name.</summary>
        public Database(string name)
        {
            Root = new Item(this, ID.NewID, "sitecore", null);
            lock (Databases)
            {
                Databases[name] = this;
            }
        }

        public Item Root { get; }

        public static Database GetDatabase(string name)
        {
            lock (Databases)
            {
                return Databases.TryGetValue(name, out var db) ? db : null;
            }
        }

        public Item GetItem(string id) => Guid.TryParse(id, out var guid) ? GetItem(new ID(guid)) : null;

        public Item GetItem(ID id)
        {
            lock (Items)
            {
                return id != null && Items.TryGetValue(id, out var item) ? item : null;
            }
        }
    }
}
