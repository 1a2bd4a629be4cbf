/*
 * Holds mapping metadata for a model property: a plain name, an ignore flag, or a foreign-key
 * link. In the foreign-key case, the two getters split PropertyName at its first dot into an owner
 * part and a key part. IsForeignProperty decides which reading they use.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace MeldeRen.Attributes
{
    public class ModelPropertyAttribute : Attribute
    {
        public bool IsIgnore { get; set; }
        public string PropertyName { get; set; }

        public string PropertyForeignKeyName { get; set; }

        public ForeignKeyDirectionType ForeignKeyDirection { get; set; }

        public string PropertyFieldPkName { get; set; }

        public ModelPropertyAttribute(string propertyName)
        {
            this.PropertyName = propertyName;
            this.IsIgnore = false;
        }

        public ModelPropertyAttribute(
          string propertyName,
          string foreignKeyName,
          string fieldlPkName = null,
          ForeignKeyDirectionType direction = ForeignKeyDirectionType.import)
        {
            // Whitespace-only names are rejected, along with null and empty ones.
            if (string.IsNullOrEmpty(foreignKeyName) || string.IsNullOrWhiteSpace(foreignKeyName))
                throw new ArgumentNullException("O atributo 'foreignKeyName' não pode ser nulo");
            this.PropertyName = propertyName;
            this.PropertyForeignKeyName = foreignKeyName;
            // When no primary-key field name is given, the foreign key name is reused, so this
            // constructor always produces a foreign property.
            this.PropertyFieldPkName = fieldlPkName ?? foreignKeyName;
            this.IsIgnore = false;
            this.ForeignKeyDirection = direction;
        }

        /// <summary>
        /// PropertyName stays null here, so only the ignore flag carries meaning.
        /// </summary>
        public ModelPropertyAttribute(bool ignore)
        {
            this.IsIgnore = ignore;
        }

        private int DotPosition()
        {
            return PropertyName.IndexOf(".");
        }

        public bool IsForeignProperty()
        {
            return !string.IsNullOrEmpty(PropertyForeignKeyName) && !string.IsNullOrEmpty(PropertyFieldPkName);
        }

        public string GetPropertyName()
        {
            if (!IsForeignProperty())
                return PropertyName;
            // For "Cliente.Id" the dot is at index 7, giving "Cliente", and GetForeignKeyName
            // returns "Id".
            return PropertyName.Substring(0, DotPosition());
        }

        public string GetForeignKeyName()
        {
            if (!IsForeignProperty())
                return null;
            return PropertyName.Substring(DotPosition() + 1);
        }
    }

    public enum ForeignKeyDirectionType
    {
        import = 0,
        export = 1
    }
}
