// Stands in for the CMS host: an item's fields (by name or ID) and the reference field reading one.
using System.Collections.Generic;
using Sitecore.Data.Items;

namespace Sitecore.Data.Fields
{
    public class FieldCollection
    {
        private readonly Item _item;
        private readonly Dictionary<string, Field> _fields = new Dictionary<string, Field>();

        internal FieldCollection(Item item) => _item = item;

        public Field this[string name]
        {
            get
            {
                lock (_fields)
                {
                    if (!_fields.TryGetValue(name, out var field))
                    {
                        _fields[name] = field = new Field(_item);
                    }

                    return field;
                }
            }
        }
    }

    public class Field
    {
        private string _value = string.Empty;

        internal Field(Item item) => Item = item;

        public Item Item { get; }

        /// <summary>Set only between the item's BeginEdit and EndEdit.</summary>
        public string Value
        {
            get => _value;
            set
            {
                if (!Item.Editing.IsEditing)
                {
                    throw new System.InvalidOperationException("The item is not in edit mode.");
                }

                _value = value;
            }
        }
    }

    /// <summary>A field whose value is the ID of another item.</summary>
    public class ReferenceField
    {
        private readonly Field _field;

        public ReferenceField(Field field) => _field = field;

        public Item TargetItem => _field.Item.Database.GetItem(_field.Value);

        public static explicit operator ReferenceField(Field field) => field == null ? null : new ReferenceField(field);
    }
}
