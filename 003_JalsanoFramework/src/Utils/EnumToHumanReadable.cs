/*
 * Turns enum members into display strings and back. HumanReadableAttribute attaches a text to an
 * enum field, and EnumToHumanReadable reads the fields by reflection. Through CreatePairFor it
 * picks a name for each field from a ResourceManager lookup, the attribute text, or a
 * "TypeName.Member" fallback. Convert lists the members as HumanReadablePair objects or plain
 * strings, StringFor names one value, and ValueFor maps an attribute text back to its member. The
 * classes hold no state, and every call reflects over the enum type again.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace Jalsano.Framework.Utils
{
    #region class HumanReadableAttribute

    /// <summary>
    /// Only one is allowed per field. Its text is returned as is when no ResourceManager is given,
    /// and is used as a resource key when one is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class HumanReadableAttribute : Attribute
    {
        #region Construction
        private string resourceName = string.Empty;

        public HumanReadableAttribute(string ResourceName)
        {
            resourceName = ResourceName;
        }

        public string ResourceName
        {
            get { return resourceName; }
        }
        #endregion
        #region Overridden Functions
        public override string ToString()
        {
            return resourceName.ToString();
        }
        #endregion

    }
    #endregion

    /// <summary>
    /// Pairs a boxed enum value with the display text chosen for it; one Convert overload returns a
    /// list of these.
    /// </summary>
    public class HumanReadablePair
    {
        private object value;
        private string humanReadableName;

        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }
        public string HumanReadableName
        {
            get { return humanReadableName; }
            set { humanReadableName = value; }
        }
    }

    public abstract class EnumToHumanReadable
    {
        #region Private Fragments
        /// <summary>
        /// Enum types expose their underlying value as an instance field with this name, and
        /// GetFields returns it alongside the constants. Every loop skips it so that only named
        /// members are processed.
        /// </summary>
        private const string skipValue = "value__";

        /// <summary>
        /// Builds the fallback text and resource key. For Form24ColumnListPensioner.Column.PAN it
        /// gives "Column.PAN", because Type.Name of a nested type omits the outer class.
        /// </summary>
        private static string FormatEnumValue(Type enumType, object enumValue)
        {
            return string.Format("{0}.{1}", enumType.Name, enumValue.ToString());
        }
        private static void ThrowNotEnumException(string parameterName, string message)
        {
            throw new ArgumentOutOfRangeException(parameterName, message);
        }

        /// <summary>
        /// Without a ResourceManager, the text is the attribute text, or else the fallback. With
        /// one, the order is the resource keyed by "Type.Member", then the resource keyed by the
        /// attribute text, then the fallback. In that case the attribute text itself is never
        /// shown, so a missing resource goes straight to "Type.Member".
        /// </summary>
        private static HumanReadablePair CreatePairFor(Type enumType, object enumInstance, FieldInfo field,
            ResourceManager resourceManager, CultureInfo cultureInfo)
        {
            HumanReadableAttribute hra = Attribute.GetCustomAttribute(field, typeof(HumanReadableAttribute)) as HumanReadableAttribute;
            HumanReadablePair hrp = new HumanReadablePair();

            // Enum members are static fields, so GetValue ignores the instance passed in and reads
            // the field's own constant.
            hrp.Value = field.GetValue(enumInstance);
            if (null == resourceManager)
            {
                if (null == hra)
                    hrp.HumanReadableName = FormatEnumValue(enumType, hrp.Value);
                else
                    hrp.HumanReadableName = hra.ResourceName;
            }
            else
            {
                hrp.HumanReadableName = resourceManager.GetString(FormatEnumValue(enumType, hrp.Value), cultureInfo);
                if (null == hrp.HumanReadableName && null != hra)
                {
                    hrp.HumanReadableName = resourceManager.GetString(hra.ResourceName, cultureInfo);
                }
                if (null == hrp.HumanReadableName)
                {
                    hrp.HumanReadableName = FormatEnumValue(enumType, hrp.Value);
                }
            }
            return hrp;
        }

        #endregion
        public static ArrayList Convert(Type enumType, ResourceManager resourceManager, CultureInfo cultureInfo)
        {
            if (!enumType.IsEnum) ThrowNotEnumException("enumType", "The type can be enumeration only");
            // The zero value of the enum is created only to have an object to pass to GetValue.
            // Members without the attribute are still listed, under their resource text or the
            // fallback name.
            object obj = Activator.CreateInstance(enumType);
            ArrayList al = new ArrayList();
            foreach (FieldInfo field in enumType.GetFields())
            {
                if (skipValue == field.Name) continue;
                al.Add(CreatePairFor(enumType, obj, field, resourceManager, cultureInfo));
            }
            return al;
        }

        public static ArrayList Convert(Type enumType, ResourceManager resourceManager)
        {
            return Convert(enumType, resourceManager, null);
        }
        /// <summary>
        /// Ignores resources entirely: each entry is the attribute text or, for undecorated
        /// members, "Type.Member".
        /// </summary>
        public static StringCollection Convert(Type enumType)
        {
            if (!enumType.IsEnum) ThrowNotEnumException("enumType", "The type can be enumeration only");
            object obj = Activator.CreateInstance(enumType);
            StringCollection al =new StringCollection();
            foreach (FieldInfo field in enumType.GetFields())
            {
                HumanReadableAttribute hra = Attribute.GetCustomAttribute(field, typeof(HumanReadableAttribute)) as HumanReadableAttribute;
                if (skipValue == field.Name) continue;
                al.Add(null == hra ? FormatEnumValue(enumType, field.GetValue(obj)) : hra.ResourceName.ToString());
            }
            return al;
        }

        /// <summary>
        /// Finds the field whose name equals enumInstance.ToString(). A value with no single named
        /// member, such as (Column)99 whose ToString() is "99", matches no field and returns the
        /// fallback "Column.99".
        /// </summary>
        public static string StringFor(object enumInstance, ResourceManager resourceManager, CultureInfo cultureInfo)
        {
            if (null == enumInstance) throw new ArgumentNullException("enumInstance");
            Type enumType = enumInstance.GetType();
            if (!enumType.IsEnum) ThrowNotEnumException("enumInstance", "The parameter can be of enumeration type only");
            string enumValue = enumInstance.ToString();
            ArrayList al = new ArrayList();
            foreach (FieldInfo field in enumType.GetFields())
            {
                if (skipValue == field.Name || enumValue != field.Name) continue;
                return CreatePairFor(enumType, enumInstance, field, resourceManager, cultureInfo).HumanReadableName;
            }
            return FormatEnumValue(enumType, enumInstance);
        }

        public static string StringFor(object enumInstance, ResourceManager resourceManager)
        {
            return StringFor(enumInstance, resourceManager, null);
        }

        public static string StringFor(object enumInstance)
        {
            return StringFor(enumInstance, null, null);
        }

        /// <summary>
        /// Compares exactly and case-sensitively against attribute text only; resources and
        /// undecorated members are not searched, and the first matching field wins. Example: "PAN"
        /// with typeof(Form24ColumnListPensioner.Column) returns the boxed Column.PAN; no match
        /// returns null.
        /// </summary>
        public static object ValueFor(string humanReadableString, Type enumType)
        {
            object retValue = null;
            if (!enumType.IsEnum) ThrowNotEnumException("enumType", "The type can be enumeration only");
            object obj = Activator.CreateInstance(enumType);
            StringCollection al = new StringCollection();
            foreach (FieldInfo field in enumType.GetFields())
            {
                HumanReadableAttribute hra = Attribute.GetCustomAttribute(field, typeof(HumanReadableAttribute)) as HumanReadableAttribute;
                if (skipValue == field.Name) continue;
                if (null != hra && hra.ResourceName == humanReadableString)
                {
                    // retValue is still null here, which works because the field is static. The
                    // member name from ToString() is parsed back into a boxed enum value.
                    retValue = Enum.Parse(enumType, field.GetValue(retValue).ToString());
                    break;
                }
            }
            return retValue;
        }
    }
}
