/*
 * Stores a request name on a class and finds it for a type, walking base classes until one carries
 * the attribute.
 */
using System;
using Elravan;

using Rambo.Configuration;

namespace Rambo.Mellano
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class MellanoRequestClassAttribute : Attribute
    {
        private string _requestName;

        public MellanoRequestClassAttribute(string requestName)
        {
            _requestName = requestName;
        }

        public string Name 
        { 
            get { return _requestName; } 
            set { _requestName = value; } 
        }

        /// <summary>
        /// Each step checks only the current type (inherit false) and recurses into the base type
        /// when the attribute is absent. It returns null for null input or when no type up to the
        /// root has the attribute.
        /// </summary>
        public static string GetRequestName(Type value)
        {
            if (value == null)
            {
                return null;
            }

            object[] attributes = value.GetCustomAttributes(typeof(MellanoRequestClassAttribute), false);
            Type baseAttributes = value.BaseType;

            if (attributes.Length == 0)
            {
                if (baseAttributes != null)
                {
                    return MellanoRequestClassAttribute.GetRequestName(baseAttributes);
                }

                return null;
            }

            MellanoRequestClassAttribute attr = attributes[0] as MellanoRequestClassAttribute;

            if (attr == null)
            {
                if (baseAttributes != null)
                {
                    return MellanoRequestClassAttribute.GetRequestName(baseAttributes);
                }

                return null;
            }

            return attr.Name;
        }
    }
}
