/*
 * Turns a database item into XML elements in the database namespace and back, using reflection
 * over public read/write properties. SerializeAsync writes one element per non-null property, with
 * separate branches for URI collections, header configuration models and nested entities, and
 * ToText for scalars. DeserializeAsync mirrors this, creating the item and choosing a branch by
 * each property's declared type, with FromText as the inverse of ToText. Nested entities recurse
 * through the same pair, and each call writes or consumes its own end tag.
 */
namespace Solridex.InScribe.Subsystems.Database
{
    using Solridex.InScribe.ServiceProxy;
    using Solridex.Model.HeaderConfiguration;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Writes and reads one database item (an entity or a header configuration container): each
    /// public property that holds a value becomes an element of the same name. As with the other
    /// serializers, the caller writes the start tag and this writes the content and the end tag;
    /// reading starts on the start tag and leaves the reader after the end tag.
    /// </summary>
    public class DatabaseXmlObjectSerializer
    {
        private const string ELEMENT_Uri = "Uri";

        public async Task SerializeAsync(object item, XmlWriter writer)
        {
            foreach (var property in GetProperties(item.GetType()))
            {
                var value = property.GetValue(item);
                // A null property writes no element, so on reading it keeps whatever value the
                // constructor gave it.
                if (value == null)
                {
                    continue;
                }

                writer.WriteStartElement(property.Name, DatabaseSubsystem.NS_DATABASE);
                if (value is IEnumerable<Uri> uris)
                {
                    foreach (var uri in uris)
                    {
                        writer.WriteElementString(ELEMENT_Uri, DatabaseSubsystem.NS_DATABASE, uri.OriginalString);
                    }
                }
                else if (value is HeaderConfigurationModel model)
                {
                    ModelXml.Write(model).WriteTo(writer);
                }
                else if (value is Entities.IEntity entity)
                {
                    // The recursive call writes this property's end tag itself, so continue skips
                    // the WriteEndElement below; without it the element would be closed twice.
                    await SerializeAsync(entity, writer);
                    continue;
                }
                else
                {
                    writer.WriteString(ToText(value));
                }
                writer.WriteEndElement();
            }
            // Closes the start tag the caller wrote.
            writer.WriteEndElement();
        }

        public async Task<object> DeserializeAsync(Type type, XmlReader reader)
        {
            // Activator.CreateInstance throws for interfaces, abstract types and types without a
            // public parameterless constructor.
            var item = Activator.CreateInstance(type);
            // ToDictionary throws if two returned properties share a name.
            var properties = GetProperties(type).ToDictionary(i => i.Name);

            // Captured before Read, because Read moves off the start tag. For an empty element the
            // item comes back with constructor defaults and the reader already past it.
            var isEmptyElement = reader.IsEmptyElement;
            if (!reader.Read() || isEmptyElement)
            {
                return item;
            }

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // Whitespace, comments, elements in other namespaces and unknown names are skipped
                // whole, so extra content doesn't stop reading.
                if (reader.NodeType != XmlNodeType.Element || reader.NamespaceURI != DatabaseSubsystem.NS_DATABASE
                    || !properties.TryGetValue(reader.LocalName, out var property))
                {
                    await reader.SkipAsync();
                    continue;
                }

                var propertyType = property.PropertyType;
                if (propertyType == typeof(List<Uri>))
                {
                    // ReadFrom consumes the whole element and leaves the reader on the following
                    // node, as the other branches do.
                    var element = (XElement)XNode.ReadFrom(reader);
                    property.SetValue(item, element.Elements().Select(i => new Uri(i.Value, UriKind.RelativeOrAbsolute)).ToList());
                }
                else if (propertyType == typeof(HeaderConfigurationModel))
                {
                    var element = (XElement)XNode.ReadFrom(reader);
                    property.SetValue(item, ModelXml.Read<HeaderConfigurationModel>(element.Elements().FirstOrDefault()));
                }
                else if (typeof(Entities.IEntity).IsAssignableFrom(propertyType))
                {
                    // The recursion starts on this property's start tag and consumes its end tag.
                    property.SetValue(item, await DeserializeAsync(propertyType, reader));
                }
                else
                {
                    // Reads the text and moves past the end tag. An element holding child elements
                    // throws here.
                    property.SetValue(item, FromText(reader.ReadElementContentAsString(), propertyType));
                }
            }
            // Consumes the item's end tag, leaving the reader after it.
            reader.ReadEndElement();
            return item;
        }

        private static IEnumerable<PropertyInfo> GetProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(i => i.CanRead && i.CanWrite);
        }

        private static string ToText(object value)
        {
            switch (value)
            {
                case Uri uri: return uri.OriginalString;
                // XmlConvert writes lowercase true or false, which XmlConvert.ToBoolean accepts on
                // reading.
                case bool boolean: return XmlConvert.ToString(boolean);
                case DateTimeOffset moment: return XmlConvert.ToString(moment);
                case TimeSpan span: return XmlConvert.ToString(span);
                // Order matters: DateTimeOffset and TimeSpan are IFormattable too, so they must
                // match first to get XML Schema forms, for example 90 minutes as PT1H30M. Numbers
                // use the invariant culture, so 1.5 is written with a dot in any culture.
                case IFormattable formattable: return formattable.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        private static object FromText(string text, Type type)
        {
            // A nullable int is parsed as int, so an empty element for a number throws rather than
            // giving null.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string)) return text;
            if (type == typeof(Uri)) return new Uri(text, UriKind.RelativeOrAbsolute);
            if (type == typeof(bool)) return XmlConvert.ToBoolean(text);
            if (type == typeof(DateTimeOffset)) return XmlConvert.ToDateTimeOffset(text);
            if (type == typeof(TimeSpan)) return XmlConvert.ToTimeSpan(text);
            // Enums are written by name through IFormattable and parsed back by name.
            if (type.IsEnum) return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
