using System;
using System.ComponentModel;
using System.Globalization;
using IxvoNo.Catalyst.UID;

namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// UID128 TypeConverter that can be applied to declarations that use UID128 to have them be serialized as strings.
    /// </summary>
    /// <example>[TypeConverter(typeof(UID128TypeConverter))]</example>
    public class UID128TypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type? sourceType) {
            return (sourceType == typeof(string));
        }

        // Overrides the ConvertFrom method of TypeConverter.
        public override object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value) 
        {
            // A null or non-string value returns a default UID128 rather than throwing, even
            // though CanConvertFrom advertises only string sources.
            return value is string s ? UID128.Parse(s) : default(UID128);
        }

        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) {
            return (destinationType == typeof(string));
        }

        /// <summary>
        /// The value must be a UID128, since the cast fails for anything else; any destination
        /// other than string is rejected with ArgumentException.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type? destinationType) {
            if (destinationType == typeof(string))
                return ((UID128)value!).ToString();
            else
                throw new ArgumentException("Invalid destinationType: " + destinationType!.Name);
        }
    }

}
