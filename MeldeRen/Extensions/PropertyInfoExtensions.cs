/*
 * Reads mapping metadata from entity properties by reflection: the column name, whether the
 * property carries DataMemberAttribute, key and DatabaseGenerated status, and its
 * ModelPropertyAttribute. IsAutoIncrement builds on the key and DatabaseGenerated helpers, so its
 * answer depends on how those attributes are set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using MeldeRen.Attributes;

namespace MeldeRen.Extensions
{
    public static class PropertyInfoExtensions
    {
        public static string ColumnName(this PropertyInfo columnobject)
        {
            var columnAttribute = columnobject.GetCustomAttributes<ColumnAttribute>().FirstOrDefault();
            // Without a ColumnAttribute, the property name is the column name; [Column("Codigo")]
            // on Id gives Codigo. A bare [Column] has a null Name, so null is returned.
            if (columnAttribute == null) return columnobject.Name;
            return columnAttribute.Name;
        }

        public static bool IsDbColumn(this PropertyInfo columnobject)
        {
            return columnobject.GetCustomAttributes<DataMemberAttribute>().Any();
        }
        public static bool IsKey(this PropertyInfo columnobject)
        {
            return IsDbColumnPK(columnobject);
        }
        public static bool IsDbColumnPK(this PropertyInfo columnobject)
        {
            return Attribute.GetCustomAttribute(columnobject, typeof(KeyAttribute)) is KeyAttribute;
        }
        public static bool IsAutoIncrement(this PropertyInfo columnobject)
        {
            var databaseGeneratedAttribute = columnobject.GetDatabaseGeneratedAttribute();

            // Non-key properties are never auto-increment. For a key, an explicit
            // DatabaseGeneratedAttribute decides alone: Identity or Computed give true and None
            // gives false. Without that attribute, the key counts only when its type is numeric
            // and GetNumericTypeKind returns 2.
            if (!IsKey(columnobject)) return false;

            // Se existir atributo de banco de dados
            if (databaseGeneratedAttribute != null)
            {
                // Se possuir identidade ou computado
                return
                    databaseGeneratedAttribute.DatabaseGeneratedOption == DatabaseGeneratedOption.Identity ||
                    databaseGeneratedAttribute.DatabaseGeneratedOption == DatabaseGeneratedOption.Computed;
            }

            // Se for campo numerico natural(numeros positivos iniciados em 0)
            return columnobject.PropertyType.IsNumericType() &&
                   columnobject.PropertyType.GetNumericTypeKind() == 2;

        }

        public static DatabaseGeneratedAttribute GetDatabaseGeneratedAttribute(this PropertyInfo columnobject)
        {
            return Attribute.GetCustomAttribute(columnobject, typeof(DatabaseGeneratedAttribute)) as DatabaseGeneratedAttribute;
        }
        public static bool IsDbColmunIdentity(this PropertyInfo columnobject)
        {
            // True whenever a DatabaseGeneratedAttribute is present, even one whose option is
            // None.
            return Attribute.GetCustomAttribute(columnobject, typeof(DatabaseGeneratedAttribute)) is DatabaseGeneratedAttribute;
        }


        public static ModelPropertyAttribute GetModelProperty(this PropertyInfo columnobject)
        {
            // Returns null when the property has no ModelPropertyAttribute.
            return columnobject.GetCustomAttribute<ModelPropertyAttribute>();
        }
    }
}
