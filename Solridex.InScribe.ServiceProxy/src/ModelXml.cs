using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using Solridex.Core;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.ShadowSync.Model.Serializers;

namespace Solridex.InScribe.ServiceProxy
{
    /// <summary>
    /// Turns the content of an entry into a model object and back. ShadowSync types go through
    /// their own serializer (the element named after the type); the header configuration types
    /// have none, so they go through a data contract with their interface-typed members' classes
    /// known.
    /// </summary>
    public static class ModelXml
    {
        private static readonly XmlModelObjectSerializer serializer = new XmlModelObjectSerializer();

        private static readonly Type[] headerConfigurationTypes =
        {
            typeof(TextData), typeof(IntegerData), typeof(DateData), typeof(TimeData),
            typeof(MomentData), typeof(UriData), typeof(NameData), typeof(UserField)
        };

        public static T Read<T>(XElement element) where T : class
        {
            if (element == null) return null;
            // The serializers skip unknown elements asynchronously, which a reader over the tree itself
            // does not support, so the element is read back from its text.
            using (var reader = XmlReader.Create(new StringReader(element.ToString()), new XmlReaderSettings() { Async = true }))
            {
                reader.MoveToContent();
                var modelSerializer = serializer as IXmlSerializer<T>;
                if (modelSerializer != null)
                {
                    return modelSerializer.DeserializeAsync(reader).GetAwaiter().GetResult();
                }
                return (T)new DataContractSerializer(typeof(T), headerConfigurationTypes).ReadObject(reader);
            }
        }

        public static XElement Write<T>(T model) where T : class
        {
            var document = new XDocument();
            using (var writer = document.CreateWriter())
            {
                var modelSerializer = serializer as IXmlSerializer<T>;
                if (modelSerializer != null)
                {
                    writer.WriteStartElement(typeof(T).Name, XmlModelObjectSerializer.NAMESPACE_ShadowSync);
                    modelSerializer.SerializeAsync(model, writer).GetAwaiter().GetResult();
                }
                else
                {
                    new DataContractSerializer(typeof(T), headerConfigurationTypes).WriteObject(writer, model);
                }
            }
            return document.Root;
        }
    }
}
