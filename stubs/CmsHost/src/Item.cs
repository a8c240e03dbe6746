// Stands in for the CMS host: an item in the tree, with its fields, edit mode and child creation.
using System;
using System.Collections.Generic;
using Sitecore.Data.Fields;
using Sitecore.SecurityModel;

namespace Sitecore.Data.Items
{
    public class Item
    {
        private readonly List<Item> _children = new List<Item>();

        internal Item(Database database, ID id, string name, Item parent)
        {
            Database = database;
            ID = id;
            Name = name;
            Parent = parent;
            Fields = new FieldCollection(this);
            Editing = new ItemEditing();
            lock (database.Items)
            {
                database.Items.Add(id, this);
            }
        }

        public Database Database { get; }

        public ID ID { get; }

        public string Name { get; }

        public Item Parent { get; }

        public FieldCollection Fields { get; }

        public ItemEditing Editing { get; }

        public string DisplayName => string.IsNullOrEmpty(Fields["__Display Name"].Value) ? Name : Fields["__Display Name"].Value;

        public IReadOnlyList<Item> Children
        {
            get
            {
                lock (_children)
                {
                    return _children.ToArray();
                }
            }
        }

        public Item Add(string name, TemplateItem template) => Add(name, template, ID.NewID);

        /// <summary>Adds a child item; the name must be a valid item name and writes need rights (none here without a disabler).</summary>
        public Item Add(string name, TemplateItem template, ID newId)
        {
            ItemEditing.CheckRights();
            if (string.IsNullOrEmpty(name) || ItemUtil.ProposeValidItemName(name) != name)
            {
                throw new ArgumentException($"'{name}' is not a valid item name.", nameof(name));
            }

            var child = new Item(Database, newId, name, this);
            lock (_children)
            {
                _children.Add(child);
            }

            return child;
        }
    }

    public class ItemEditing
    {
        public bool IsEditing { get; private set; }

        public void BeginEdit()
        {
            CheckRights();
            IsEditing = true;
        }

        public void EndEdit() => IsEditing = false;

        internal static void CheckRights()
        {
            if (!SecurityDisabler.IsActive)
            {
                throw new UnauthorizedAccessException("The current user has no write access.");
            }
        }
    }

    /// <summary>The item a new item is created from.</summary>
    public class TemplateItem
    {
        public TemplateItem(Item item)
        {
        }
    }

    public static class ItemUtil
    {
        private const string InvalidChars = "\\/:?\"<>|[]*";

        /// <summary>Drops characters an item name can't hold and trims; gives the default name when nothing is left.</summary>
        public static string ProposeValidItemName(string name, string defaultName)
        {
            var chars = new List<char>();
            foreach (var c in name ?? string.Empty)
            {
                if (!char.IsControl(c) && InvalidChars.IndexOf(c) < 0)
                {
                    chars.Add(c);
                }
            }

            var valid = new string(chars.ToArray()).Trim();
            return valid.Length > 0 ? valid : defaultName;
        }

        public static string ProposeValidItemName(string name) => ProposeValidItemName(name, string.Empty);
    }
}
