/*
 * Sets a public instance property, chosen by name at run time, from a string, converting the text
 * to the property's type with Convert.ChangeType.
 */
using System;

namespace Common_Journal.Helper
{
    public static class ReflectionHelper
    {
        public static void SetPropertyByName(string pValue, string pPropertyName, object pObject)
        {
            try
            {
                System.Reflection.PropertyInfo objPropertyInfo = pObject.GetType().GetProperty(pPropertyName,
                                                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                
                // We reach nullable long and int values..
                if (string.IsNullOrEmpty(pValue) && null != objPropertyInfo)
                {
                    // If the property name does not exist, objPropertyInfo is null and this
                    // block is skipped.
                    if (objPropertyInfo.PropertyType == typeof(long) || objPropertyInfo.PropertyType == typeof(int))
                    {
                        // An empty value for a plain long or int property becomes "0" instead of
                        // failing the conversion.
                        pValue = "0";
                    }
                }

                // Unknown or read-only properties are ignored without error. Text that cannot be
                // converted makes ChangeType throw, and the catch rethrows that exception
                // unchanged.
                if (null != objPropertyInfo && objPropertyInfo.CanWrite)
                {
                    object propertyValue = Convert.ChangeType(pValue, objPropertyInfo.PropertyType);
                    objPropertyInfo.SetValue(pObject, propertyValue, null);
                }
            }
            catch (Exception )
            {
                throw;
            }
        }
    }
}
