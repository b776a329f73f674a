/*
 * Builds and reads the XML pieces an OVF conversion exchanges with platform code: extension
 * elements and attributes in the platform namespace, CIM value wrappers and RASD items, plus typed
 * parsing and validation of extension values. The namespace and prefix are static state shared by
 * every caller. A platform sets them first; the element builders return null while the namespace
 * is empty, and lookups match only elements in the current namespace. Collections are joined on
 * commas when written and split on commas by ConvertElementArray.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;

    internal class Helper
    {
        /// <summary>
        /// Both start empty, so until a platform sets Namespace the element builders return null.
        /// </summary>
        private static string VPNamespacePrefix = "";

        private static string VPNamespace = "";

        public static string NamespacePrefix
        {
            get
            {
                return VPNamespacePrefix;
            }
            set
            {
                VPNamespacePrefix = value;
            }
        }

        public static string Namespace
        {
            get
            {
                return VPNamespace;
            }
            set
            {
                VPNamespace = value;
            }
        }

        /// <summary>
        /// Joins collection items on write and splits them on read.
        /// </summary>
        private const string ArrayElementSeparator = ",";

        #region Create xml elements
        /// <summary>
        /// Each element belongs to its own new XmlDocument and gets the text as content; null is
        /// returned instead of an element when Namespace is empty.
        /// </summary>
        internal static XmlElement CreateAnyElement(string name, string value)
        {
            XmlDocument doc = new XmlDocument();
            if (!Namespace.Equals(""))
            {
                XmlElement element = doc.CreateElement(Helper.NamespacePrefix, name, Helper.Namespace);
                element.InnerText = value;
                return element;
            }
            return null;
        }

        /// <summary>
        /// Same as CreateAnyElement, but the element is an XmlElementWithComment, so the comment is
        /// written just before it on output.
        /// </summary>
        internal static XmlElement CreateAnyElementWithComment(string name, string value, string comment)
        {
            XmlDocument doc = new XmlDocument();
            if (!Namespace.Equals(""))
            {
                XmlElement element = new XmlElementWithComment(Helper.NamespacePrefix, name, Helper.Namespace, doc, comment);
                element.InnerText = value;
                return element;
            }
            return null;
        }

        internal static XmlElement CreateAnyElement(string name, Guid value)
        {
            return CreateAnyElement(name, value.ToString());
        }

        internal static XmlElement CreateAnyElement(string name, byte value)
        {
            return CreateAnyElement(name, value.ToString());
        }

        /// <summary>
        /// Booleans are lower-cased to "true" or "false", unlike CreateCimString(bool), which keeps
        /// "True".
        /// </summary>
        internal static XmlElement CreateAnyElement(string name, bool value)
        {
            return CreateAnyElement(name, value.ToString().ToLower());
        }

        /// <summary>
        /// Writes each item's ToString with a comma between items, e.g. {1,2,3} gives "1,2,3"; an
        /// empty collection gives an empty element, and a null item throws NullReferenceException.
        /// </summary>
        internal static XmlElement CreateAnyElement<T>(string name, IEnumerable<T> values)
        {
            // Start with a StringBuilder.
            StringBuilder sb = new StringBuilder();

            // Populate the StringBuilder using the values from the IEnumerable<T> strings. If
            // there are more than one, be sure to add a separator.
            foreach (T suffix in values)
            {
                if (sb.Length != 0)
                {
                    sb.Append(ArrayElementSeparator);
                }

                sb.Append(suffix.ToString());
            }

            // Now create the element with the name and StringBuilder.
            return CreateAnyElement(name, sb.ToString());
        }

        internal static XmlAttribute CreateAnyAttribute(string name, bool value)
        {
            return CreateAnyAttribute(name, value.ToString().ToLower());
        }

        /// <summary>
        /// Unlike the element builders it does not check Namespace, so with an empty namespace it
        /// returns an attribute with no namespace rather than null.
        /// </summary>
        internal static XmlAttribute CreateAnyAttribute(string name, string value)
        {
            XmlDocument doc = new XmlDocument();
            XmlAttribute attribute = doc.CreateAttribute(NamespacePrefix, name, Namespace);
            attribute.InnerText = value;
            return attribute;
        }

        internal static Msg_Type CreateMsg(string value)
        {
            return new Msg_Type { Value = value };
        }

        internal static cimUnsignedLong CreateCimUnsignedLong(ulong value)
        {
            return new cimUnsignedLong { Value = value };
        }

        internal static cimUnsignedInt CreateCimUnsignedInt(uint value)
        {
            return new cimUnsignedInt() { Value = value };
        }

        internal static cimString CreateCimString(string value)
        {
            return new cimString() { Value = value };
        }

        internal static cimString CreateCimString(bool boolValue)
        {
            return CreateCimString(boolValue.ToString());
        }

        internal static cimString CreateCimString(byte byteValue)
        {
            return CreateCimString(byteValue.ToString());
        }

        /// <summary>
        /// Guids use format N, 32 hex digits without hyphens.
        /// </summary>
        internal static cimString CreateCimString(Guid guidValue)
        {
            return CreateCimString(guidValue.ToString("N"));
        }

        /// <summary>
        /// The resource type is stored as its decimal number, e.g. DiskDrive gives "17", and the
        /// instance id as its decimal text.
        /// </summary>
        internal static RASD_Type CreateRasd(CimVirtualizationResourceType resourceType, string elementName, int instanceId)
        {
            RASD_Type rasd = new RASD_Type();
            rasd.ResourceType = new ResourceType();
            rasd.ResourceType.Value = ((uint)resourceType).ToString();
            rasd.ElementName = CreateCimString(elementName);
            rasd.InstanceID = CreateCimString(instanceId.ToString());
            return rasd;
        }

        #endregion

        #region Xml parsing helpers

        /// <summary>
        /// A missing element leaves value at default(T) and returns false.
        /// </summary>
        internal static bool TryGetAnyElement<T>(XmlElement[] anyElements, string name, out T value)
        {
            return TryGetAnyElement<T>(anyElements, name, out value, default(T));
        }

        /// <summary>
        /// The string overload skips conversion and returns the raw inner text, or null when the
        /// element is missing.
        /// </summary>
        internal static bool TryGetAnyElement(XmlElement[] anyElements, string name, out string value)
        {
            bool result = false;
            value = null;
            XmlElement element = GetAnyElement(anyElements, name);
            if (element != null)
            {
                value = element.InnerText;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// A present element is converted with ConvertElement, so bad text throws rather than
        /// returning false.
        /// </summary>
        internal static bool TryGetAnyElement<T>(XmlElement[] anyElements, string name, out T value, T defaultValue)
        {
            XmlElement element = GetAnyElement(anyElements, name);
            bool result = false;
            value = defaultValue;
            if (element != null)
            {
                value = ConvertElement<T>(element.InnerText, name);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Empty tokens are dropped, so "1,,2" yields two items and an empty string an empty array;
        /// each token is converted on its own.
        /// </summary>
        internal static T[] ConvertElementArray<T>(string text, string elementName)
        {
            string[] tokens = text.Split(new string[1] { ArrayElementSeparator }, StringSplitOptions.RemoveEmptyEntries);
            T[] result = new T[tokens.Length];
            for (int i = 0; i < tokens.Length; ++i)
            {
                result[i] = ConvertElement<T>(tokens[i], elementName);
            }

            return result;
        }

        /// <summary>
        /// Converts, then checks the inclusive range, throwing with the element name on failure.
        /// </summary>
        internal static T ConvertElement<T>(string text, string elementName, T minValue, T maxValue)
            where T : IComparable
        {
            T result = ConvertElement<T>(text, elementName);
            ValidateElement(result, elementName, minValue, maxValue);
            return result;
        }

        /// <summary>
        /// Enums parse by name ignoring case, Guids through the Guid constructor, and everything
        /// else through Convert.ChangeType, which uses the current culture.
        /// </summary>
        internal static T ConvertElement<T>(string text, string elementName)
        {
            T value;
            var valueType = typeof(T);
            try
            {
                if (valueType.IsEnum)
                {
                    value = (T)Enum.Parse(valueType, text, true);
                }
                else if (valueType == typeof(Guid))
                {
                    value = (T)(object)new Guid(text);
                }
                else
                {
                    value = (T)Convert.ChangeType(text, valueType);
                }
            }
            catch (Exception e)
            {
                // Parse and cast failures are rewrapped as a plain Exception carrying the
                // original's full text; any other exception propagates unchanged.
                if (!(e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentNullException || e is ArgumentException))
                {
                    throw;
                }
                throw new Exception(e.ToString());
            }

            return value;
        }

        internal static void ValidateElementNotNull(object field, string elementName)
        {
            if (field == null)
            {
                throw new Exception("Mising element " + elementName);
            }
        }

        internal static bool ValidateAddress(object field, string elementName)
        {
            if (field == null)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// A repeated key throws before anything is added, so the dictionary is left as it was.
        /// </summary>
        internal static void AddElementToDictionary<T>(T value, string key, Dictionary<string, T> dictionary, string keyPropertyName)
        {
            if (dictionary.ContainsKey(key))
            {
                throw new Exception("DuplicateElement keyProperty:" + keyPropertyName + "key=" + key);
            }

            dictionary.Add(key, value);
        }

        /// <summary>
        /// Bounds are inclusive: with 1 and 4, the values 0 and 5 fail while 1 and 4 pass; a null
        /// value also fails.
        /// </summary>
        internal static void ValidateElement<T>(
            T value,
            string elementName,
            T minValue,
            T maxValue)
            where T : IComparable
        {
            if (value == null || value.CompareTo(minValue) < 0 || value.CompareTo(maxValue) > 0)
            {
                throw new Exception(elementName);
            }
        }

        /// <summary>
        /// Null passes only when minLength is 0 or less; otherwise the length must lie within both
        /// bounds, inclusive.
        /// </summary>
        internal static void ValidateLength(string value, string elementName, int minLength, int maxLength)
        {
            if (value == null)
            {
                if (minLength > 0)
                {
                    throw new Exception("Exceptiom");
                }
            }
            else
            {
                if (value.Length < minLength || value.Length > maxLength)
                {
                    throw new Exception("Exceptiom");
                }
            }
        }

        /// <summary>
        /// Returns the first element whose local name matches ignoring case and whose namespace
        /// equals the current Namespace exactly; a null array yields null.
        /// </summary>
        private static XmlElement GetAnyElement(XmlElement[] anyElements, string name)
        {
            XmlElement result = null;
            if (anyElements != null)
            {
                result = Array.Find<XmlElement>(anyElements,
                                                element =>
                                                element.LocalName.Equals(name,
                                                                         StringComparison.InvariantCultureIgnoreCase) &&
                                                element.NamespaceURI.Equals(Namespace));
            }

            return result;
        }

        /// <summary>
        /// Same matching rule as GetAnyElement, applied to attributes.
        /// </summary>
        private static XmlAttribute GetAnyAttribute(XmlAttribute[] anyAttributes, string name)
        {
            XmlAttribute result = null;
            if (anyAttributes != null)
            {
                result = Array.Find<XmlAttribute>(anyAttributes,
                                                  attribute =>
                                                  attribute.LocalName.Equals(name,
                                                                           StringComparison.InvariantCultureIgnoreCase) &&
                                                  attribute.NamespaceURI.Equals(Namespace));
            }

            return result;
        }

        /// <summary>
        /// The length check runs only when the attribute exists, and it fails by exception, not
        /// through the return value.
        /// </summary>
        internal static bool TryGetAnyAttributeValue(XmlAttribute[] anyAttributes, string name, out string value, int minLength, int maxLength)
        {
            bool result = TryGetAnyAttributeValue(anyAttributes, name, out value);
            if (result == true)
            {
                ValidateLength(value, name, minLength, maxLength);
            }
            return result;
        }

        /// <summary>
        /// Unlike the Try forms, this throws when the attribute is missing.
        /// </summary>
        internal static T GetAnyAttributeValue<T>(XmlAttribute[] anyAttributes, string name)
        {
            XmlAttribute element = GetAnyAttribute(anyAttributes, name);
            if(element != null)
            {
                return ConvertElement<T>(element.Value, name);
            }
            throw new Exception("Exceptiom");
            
        }
        
        internal static bool TryGetAnyAttributeValue<T>(XmlAttribute[] anyAttributes, string name, out T value)
        {
            return TryGetAnyAttributeValue<T>(anyAttributes, name, out value, default(T));
        }

        internal static bool TryGetAnyAttributeValue<T>(XmlAttribute[] anyAttributes, string name, out T value, T defaultValue)
        {
            XmlAttribute element = GetAnyAttribute(anyAttributes, name);
            bool result = false;
            value = defaultValue;
            if (element != null)
            {
                value = ConvertElement<T>(element.Value, name);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// A missing attribute leaves value as an empty string, whereas the string element lookup
        /// leaves null.
        /// </summary>
        internal static bool TryGetAnyAttributeValue(XmlAttribute[] anyAttributes, string name, out string value)
        {
            value = string.Empty;
            bool result = false;
            XmlAttribute element = GetAnyAttribute(anyAttributes, name);
            if (element != null)
            {
                value = element.Value;
                result = true;
            }
            return result;
        }

        #endregion

        //Helper class: defining a custom type of XmlElement, so
        //that we can add comments also..custom type of element needed as WriteTO is not accessible for an 
        //XmlElement as XMLElement is sealed..

        public class XmlElementWithComment : XmlElement
        {
            /// <summary>
            /// Created in the same document as the element but not added as a child, so it exists
            /// only in output written through WriteTo.
            /// </summary>
            private XmlComment comment;
            public XmlElementWithComment(string prefix, string localName, string namespaceURI, XmlDocument doc,
                string comment)
                : base(prefix, localName, namespaceURI, doc)
            {
                this.comment = doc.CreateComment(comment);
            }
            
            /// <summary>
            /// Writes the comment first so it appears directly before the element in the serialized
            /// XML.
            /// </summary>
            public override void WriteTo(XmlWriter w)
            {
                comment.WriteTo(w);
                base.WriteTo(w);
            }
        }
    }
}
