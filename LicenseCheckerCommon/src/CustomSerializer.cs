/*
 * Two JavaScriptConverter subclasses turn objects of the types given to their constructors into
 * name/value dictionaries for JavaScriptSerializer, and both leave out properties whose value is
 * null. CustomPropertiesSerializer also drops properties whose names are in a caller-supplied
 * list, compared without regard to case. NullPropertiesConverter also drops properties marked with
 * ScriptIgnoreAttribute. Each reports its constructor's type list through SupportedTypes, and
 * neither one can read JSON back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

namespace LicenseCheckerCommon
{
    public class CustomPropertiesSerializer : JavaScriptConverter
    {
        /// <summary>
        /// Names are compared with property names after both are lower-cased, so an entry "Pwd"
        /// excludes a property named pwd.
        /// </summary>
        private readonly List<string> m_ExcludedProperties;
        private readonly List<Type> m_Types;

        public CustomPropertiesSerializer(List<string> p_ExcludedProperties, List<Type> p_Types)
        {
            m_ExcludedProperties = p_ExcludedProperties;
            m_Types = p_Types;
        }

        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            // Calling this throws, so these converters can only write JSON.
            throw new NotSupportedException();
        }


        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            // Only public properties are read, not fields, so an object with only public fields
            // gives an empty dictionary.
            var props = obj.GetType().GetProperties();

            foreach (var prop in props)
            {
                if (m_ExcludedProperties.Any(p => p.ToLower() == prop.Name.ToLower()))
                {
                    continue;
                }

                var value = prop.GetValue(obj, System.Reflection.BindingFlags.Public, null, null, null);
                // Null values are left out instead of being written as JSON null.
                if (value != null)
                {
                    result.Add(prop.Name, value);
                }
            }

            return result;
        }

        public override IEnumerable<Type> SupportedTypes
        {
            get { return m_Types; }
        }
    }



    public class NullPropertiesConverter : JavaScriptConverter
    {

        private readonly List<Type> m_Types;

        public NullPropertiesConverter( List<Type> p_Types)
        {
            m_Types = p_Types;
        }

        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            throw new NotSupportedException();
        }


        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            var props = obj.GetType().GetProperties();

            foreach (var prop in props)
            {
                // With inherit set to true, a ScriptIgnore attribute on an overridden base
                // property also counts.
                bool scriptIgnore = prop.IsDefined(typeof(ScriptIgnoreAttribute), true);
                var value = prop.GetValue(obj, System.Reflection.BindingFlags.Public, null, null, null);
                if (value != null && !scriptIgnore)
                {
                    result.Add(prop.Name, value);
                }
            }

            return result;
        }

        public override IEnumerable<Type> SupportedTypes
        {
            get { return m_Types; }
        }

    }
}
