/*
 * Turns enum values into readable text. A member's DescriptionAttribute wins, then
 * DisplayAttribute.Name, then the member name, and ValuesToDictionary applies this to every value
 * of an enum type.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;

namespace MeldeRen.Extensions
{
    public static class EnumExtensions
    {
        public static IDictionary<int, string> ValuesToDictionary(Type t)
        {
            if (!t.IsEnum)
                throw new ArgumentException("O argumento de tipo T não é um enum: " + t.Name);

            // Each value is unboxed to int to form the key, so the enum must have int as its
            // underlying type. Two members that share one value throw on the duplicate key.
            return Enum.GetValues(t).Cast<object>()
                .ToDictionary(v => (int)v, v => GetEnumDescription((Enum)v));
        }

        public static string GetEnumDescription(this Enum enumerationValue)
        {
            Type type = enumerationValue.GetType();

            //Tipos não são Enumeraveis 
            if (!type.IsEnum)
                throw new ArgumentException("EnumerationValue deve ser do tipo Enum", "enumerationValue");

            //Procura por membros que possuam o valor do enum passado
            var memberInfo = type.GetMember(enumerationValue.ToString());
            // A value that matches no member name, such as an undefined number or a flags
            // combination, falls back to its ToString text.
            if (memberInfo.Length <= 0)
                return enumerationValue.ToString();

            var attrs = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

            var displayName = memberInfo[0].GetCustomAttributes(typeof(DisplayAttribute), false);
            if (attrs.Length > 0)
                return ((DescriptionAttribute)attrs[0]).Description;

            if (displayName.Length <= 0)
                return enumerationValue.ToString();

            return ((DisplayAttribute)displayName[0]).Name;
        }
    }
}
