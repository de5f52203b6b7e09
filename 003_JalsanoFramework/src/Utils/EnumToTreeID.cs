/*
 * Maps an enum value to a tree identifier string declared on its member with TreeIDAttribute. It
 * repeats the lookup order of EnumToHumanReadable: a ResourceManager key "Type.Member", then the
 * attribute text, then that fallback. It reads TreeIDAttribute instead, though, and offers only
 * the single-value StringFor. The HumanReadablePair it builds serves only to carry the chosen
 * text.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace Jalsano.Framework.Utils
{
    #region class TreeIDAttribute

    /// <summary>
    /// Has the same shape as HumanReadableAttribute but is a distinct type, so one field can carry
    /// both a display label and a tree identifier, and each converter reads only the attribute it
    /// looks for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class TreeIDAttribute : Attribute
    {
        #region Construction
        private string resourceName = string.Empty;

        public TreeIDAttribute(string ResourceName)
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
    public abstract class EnumToTreeID
    {
        #region Private Fragments
        private const string skipValue = "value__";

        private static string FormatEnumValue(Type enumType, object enumValue)
        {
            return string.Format("{0}.{1}", enumType.Name, enumValue.ToString());
        }
        private static void ThrowNotEnumException(string parameterName, string message)
        {
            throw new ArgumentOutOfRangeException(parameterName, message);
        }

        private static HumanReadablePair CreatePairFor(Type enumType, object enumInstance, FieldInfo field,
            ResourceManager resourceManager, CultureInfo cultureInfo)
        {
            // Fields without TreeIDAttribute fall back to "Type.Member", even when they carry a
            // HumanReadableAttribute.
            TreeIDAttribute hra = Attribute.GetCustomAttribute(field, typeof(TreeIDAttribute)) as TreeIDAttribute;
            HumanReadablePair hrp = new HumanReadablePair();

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

        /// <summary>
        /// Throws ArgumentNullException for null and ArgumentOutOfRangeException for a non-enum
        /// object. A value whose ToString() names no field, such as an undefined number, returns
        /// the fallback "Type.Value".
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

        public static string StringFor(object enumInstance)
        {
            return StringFor(enumInstance, null, null);
        }

    }
}
