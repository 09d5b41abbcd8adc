/*
 * Reads and writes the training program's records by reflection. Each explicit IXmlSerializer<T>
 * method forwards to ReadRecordAsync or WriteRecordAsync, which walk T's public properties and
 * choose an encoding per member in ReadValueAsync or WriteValueAsync from the member's type.
 * Members that are lists, records or service model objects go through GetSerializer, which returns
 * a list serializer, this instance or the shared model serializer. The typed call on that
 * serializer is made through DeserializeWithAsync or SerializeWithAsync, closed with
 * MakeGenericMethod. Writers expect the caller to have opened the element and close it themselves;
 * readers start on the start tag and finish past the end tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.ShadowSync.Model.Serializers;

namespace Solridex.InScribe.TrainingProxy
{
    /// <summary>
    /// The rest of the training program reader and writer. Each record is an element in the
    /// Training namespace with one child per set member, named after the member: text for plain
    /// values, a list element with one child per item for lists, the service's own XML for a
    /// member of a service model type, and a data contract for a header configuration model.
    /// </summary>
    public partial class TrainingProgramXmlObjectSerializer
    {
        /// <summary>
        /// Children outside this namespace are ignored on read. On write, the Training prefix is
        /// declared on the first element that lacks it in scope.
        /// </summary>
        public const string NAMESPACE_Training = "http://solridex.com/InScribe/6/Training";

        // The header configuration model has no serializer of its own; its interface-typed members
        // need their classes known to the data contract.
        private static readonly Type[] headerConfigurationTypes =
        {
            typeof(TextData), typeof(IntegerData), typeof(DateData), typeof(TimeData),
            typeof(MomentData), typeof(UriData), typeof(NameData), typeof(UserField)
        };

        /// <summary>
        /// A single instance is reused for every service model member, read or written.
        /// </summary>
        private readonly XmlModelObjectSerializer modelSerializer = new XmlModelObjectSerializer();
        /// <summary>
        /// Keyed by item name, which is the member name minus its last letter.
        /// </summary>
        private readonly Dictionary<string, IXmlSerializer<List<Uri>>> uriListSerializers;

        /// <summary>
        /// One serializer per list type, all built once in the constructor and held for the
        /// instance's lifetime.
        /// </summary>
        private readonly IXmlSerializer<List<AddressConfiguration>> internalSerializer5;
        private readonly IXmlSerializer<List<Author>> internalSerializer6;
        private readonly IXmlSerializer<List<AuthorSettings>> internalSerializer7;
        private readonly IXmlSerializer<List<CDAOptions>> internalSerializer8;
        private readonly IXmlSerializer<List<CDASection>> internalSerializer9;
        private readonly IXmlSerializer<List<Client>> internalSerializer10;
        private readonly IXmlSerializer<List<ClientAssociate>> internalSerializer11;
        private readonly IXmlSerializer<List<ClientAssociateType>> internalSerializer12;
        private readonly IXmlSerializer<List<ClientDocumentTypeGroup>> internalSerializer13;
        private readonly IXmlSerializer<List<ClientLabels>> internalSerializer14;
        private readonly IXmlSerializer<List<ClientPatient>> internalSerializer15;
        private readonly IXmlSerializer<List<ClientPatientOrder>> internalSerializer16;
        private readonly IXmlSerializer<List<ClientPatientVisit>> internalSerializer17;
        private readonly IXmlSerializer<List<ClientSettings>> internalSerializer18;
        private readonly IXmlSerializer<List<ClientTemplateContent>> internalSerializer19;
        private readonly IXmlSerializer<List<ClientUserDictationTemplate>> internalSerializer20;
        private readonly IXmlSerializer<List<ClientUserDocumentTemplate>> internalSerializer21;
        private readonly IXmlSerializer<List<CompanyClientRelationship>> internalSerializer22;
        private readonly IXmlSerializer<List<DocumentType>> internalSerializer23;
        private readonly IXmlSerializer<List<DocumentTypeSettings>> internalSerializer24;
        private readonly IXmlSerializer<List<HeaderConfigurationContainer>> internalSerializer25;
        private readonly IXmlSerializer<List<Lesson>> internalSerializer26;
        private readonly IXmlSerializer<List<Location>> internalSerializer27;
        private readonly IXmlSerializer<List<TranscriptionTag>> internalSerializer28;
        private readonly IXmlSerializer<List<WorkItem>> internalSerializer29;
        private readonly IXmlSerializer<List<Uri>> internalSerializer30;
        private readonly IXmlSerializer<List<Uri>> internalSerializer31;
        private readonly IXmlSerializer<List<Uri>> internalSerializer32;
        private readonly IXmlSerializer<List<Uri>> internalSerializer33;
        private readonly IXmlSerializer<List<Uri>> internalSerializer34;

        /// <summary>
        /// The link-list serializers must be assigned before the dictionary below is built, because
        /// the dictionary stores their current values; building it first would store nulls.
        /// </summary>
        public TrainingProgramXmlObjectSerializer()
        {
            // The item name given to each ListSerializer is the child element name it writes and
            // the only one it accepts on read.
            this.internalSerializer5 = new ListSerializer<AddressConfiguration>(this, "AddressConfiguration");
            this.internalSerializer6 = new ListSerializer<Author>(this, "Author");
            this.internalSerializer7 = new ListSerializer<AuthorSettings>(this, "AuthorSettings");
            this.internalSerializer8 = new ListSerializer<CDAOptions>(this, "CDAOptions");
            this.internalSerializer9 = new ListSerializer<CDASection>(this, "CDASection");
            this.internalSerializer10 = new ListSerializer<Client>(this, "Client");
            this.internalSerializer11 = new ListSerializer<ClientAssociate>(this, "ClientAssociate");
            this.internalSerializer12 = new ListSerializer<ClientAssociateType>(this, "ClientAssociateType");
            this.internalSerializer13 = new ListSerializer<ClientDocumentTypeGroup>(this, "ClientDocumentTypeGroup");
            this.internalSerializer14 = new ListSerializer<ClientLabels>(this, "ClientLabels");
            this.internalSerializer15 = new ListSerializer<ClientPatient>(this, "ClientPatient");
            this.internalSerializer16 = new ListSerializer<ClientPatientOrder>(this, "ClientPatientOrder");
            this.internalSerializer17 = new ListSerializer<ClientPatientVisit>(this, "ClientPatientVisit");
            this.internalSerializer18 = new ListSerializer<ClientSettings>(this, "ClientSettings");
            this.internalSerializer19 = new ListSerializer<ClientTemplateContent>(this, "ClientTemplateContent");
            this.internalSerializer20 = new ListSerializer<ClientUserDictationTemplate>(this, "ClientUserDictationTemplate");
            this.internalSerializer21 = new ListSerializer<ClientUserDocumentTemplate>(this, "ClientUserDocumentTemplate");
            this.internalSerializer22 = new ListSerializer<CompanyClientRelationship>(this, "CompanyClientRelationship");
            this.internalSerializer23 = new ListSerializer<DocumentType>(this, "DocumentType");
            this.internalSerializer24 = new ListSerializer<DocumentTypeSettings>(this, "DocumentTypeSettings");
            this.internalSerializer25 = new ListSerializer<HeaderConfigurationContainer>(this, "HeaderConfigurationContainer");
            // __InternalSerializer26 writes a Lesson list by handing it to a new ListSerializer
            // with Lesson as the item name.
            this.internalSerializer26 = new __InternalSerializer26(this);
            this.internalSerializer27 = new __InternalSerializer27(this);
            this.internalSerializer28 = new __InternalSerializer28(this);
            this.internalSerializer29 = new __InternalSerializer29(this);
            this.internalSerializer30 = new __InternalSerializer30(this);
            this.internalSerializer31 = new __InternalSerializer31(this);
            this.internalSerializer32 = new __InternalSerializer32(this);
            this.internalSerializer33 = new __InternalSerializer33(this);
            this.internalSerializer34 = new __InternalSerializer34(this);
            // A list of links is named after its items: DocumentTypes holds DocumentType children.
            this.uriListSerializers = new Dictionary<string, IXmlSerializer<List<Uri>>>
            {
                { "DocumentType", this.internalSerializer30 },
                { "Author", this.internalSerializer31 },
                { "User", this.internalSerializer32 },
                { "AssociateType", this.internalSerializer33 },
                { "Client", this.internalSerializer34 }
            };
        }

        async Task IXmlSerializer<Program>.SerializeAsync(Program element, XmlWriter xmlWriter)
        {
            // The reader takes the Program's Id from an attribute, not from a child.
            if (element.Id != null)
            {
                // Attributes are accepted only while the start tag is still open, so this must
                // come before any child is written.
                xmlWriter.WriteAttributeString("Id", element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            // Passing Id as skipped keeps it from also being written as a child element.
            await this.WriteRecordAsync(element, xmlWriter, nameof(Program.Id));
        }

        Task<Client> IXmlSerializer<Client>.DeserializeAsync(XmlReader xmlReader)
        {
            // The reader must be on the record's start element; it is left past the matching end
            // tag.
            return this.ReadRecordAsync<Client>(xmlReader);
        }

        /// <summary>
        /// From here down, each method fixes T and forwards to the shared record code. Serializers
        /// rely on the caller having opened the element; deserializers rely on the reader being on
        /// it.
        /// </summary>
        Task IXmlSerializer<DocumentType>.SerializeAsync(DocumentType element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<DocumentType> IXmlSerializer<DocumentType>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<DocumentType>(xmlReader);
        }

        Task IXmlSerializer<Location>.SerializeAsync(Location element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<Location> IXmlSerializer<Location>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<Location>(xmlReader);
        }

        Task IXmlSerializer<Author>.SerializeAsync(Author element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<Author> IXmlSerializer<Author>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<Author>(xmlReader);
        }

        Task IXmlSerializer<HeaderConfigurationContainer>.SerializeAsync(HeaderConfigurationContainer element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<HeaderConfigurationContainer> IXmlSerializer<HeaderConfigurationContainer>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<HeaderConfigurationContainer>(xmlReader);
        }

        Task IXmlSerializer<ClientLabels>.SerializeAsync(ClientLabels element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientLabels> IXmlSerializer<ClientLabels>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientLabels>(xmlReader);
        }

        Task IXmlSerializer<ClientSettings>.SerializeAsync(ClientSettings element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientSettings> IXmlSerializer<ClientSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientSettings>(xmlReader);
        }

        Task IXmlSerializer<CompanyClientRelationship>.SerializeAsync(CompanyClientRelationship element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<CompanyClientRelationship> IXmlSerializer<CompanyClientRelationship>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<CompanyClientRelationship>(xmlReader);
        }

        Task IXmlSerializer<AuthorSettings>.SerializeAsync(AuthorSettings element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<AuthorSettings> IXmlSerializer<AuthorSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<AuthorSettings>(xmlReader);
        }

        Task IXmlSerializer<DocumentTypeSettings>.SerializeAsync(DocumentTypeSettings element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<DocumentTypeSettings> IXmlSerializer<DocumentTypeSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<DocumentTypeSettings>(xmlReader);
        }

        Task IXmlSerializer<Company>.SerializeAsync(Company element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<Company> IXmlSerializer<Company>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<Company>(xmlReader);
        }

        Task IXmlSerializer<CompanySupportInformation>.SerializeAsync(CompanySupportInformation element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<CompanySupportInformation> IXmlSerializer<CompanySupportInformation>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<CompanySupportInformation>(xmlReader);
        }

        Task IXmlSerializer<CompanyUser>.SerializeAsync(CompanyUser element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<CompanyUser> IXmlSerializer<CompanyUser>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<CompanyUser>(xmlReader);
        }

        Task IXmlSerializer<CompanyUserSettings>.SerializeAsync(CompanyUserSettings element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<CompanyUserSettings> IXmlSerializer<CompanyUserSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<CompanyUserSettings>(xmlReader);
        }

        Task IXmlSerializer<ClientDocumentTypeGroup>.SerializeAsync(ClientDocumentTypeGroup element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientDocumentTypeGroup> IXmlSerializer<ClientDocumentTypeGroup>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientDocumentTypeGroup>(xmlReader);
        }

        Task IXmlSerializer<ClientUserDictationTemplate>.SerializeAsync(ClientUserDictationTemplate element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientUserDictationTemplate> IXmlSerializer<ClientUserDictationTemplate>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientUserDictationTemplate>(xmlReader);
        }

        Task IXmlSerializer<ClientUserDocumentTemplate>.SerializeAsync(ClientUserDocumentTemplate element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientUserDocumentTemplate> IXmlSerializer<ClientUserDocumentTemplate>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientUserDocumentTemplate>(xmlReader);
        }

        Task IXmlSerializer<ClientTemplateContent>.SerializeAsync(ClientTemplateContent element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientTemplateContent> IXmlSerializer<ClientTemplateContent>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientTemplateContent>(xmlReader);
        }

        Task IXmlSerializer<CompanyPasswordComplexitySettings>.SerializeAsync(CompanyPasswordComplexitySettings element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<CompanyPasswordComplexitySettings> IXmlSerializer<CompanyPasswordComplexitySettings>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<CompanyPasswordComplexitySettings>(xmlReader);
        }

        Task IXmlSerializer<CDAOptions>.SerializeAsync(CDAOptions element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<CDAOptions> IXmlSerializer<CDAOptions>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<CDAOptions>(xmlReader);
        }

        Task IXmlSerializer<CDASection>.SerializeAsync(CDASection element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<CDASection> IXmlSerializer<CDASection>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<CDASection>(xmlReader);
        }

        Task IXmlSerializer<ClientPatient>.SerializeAsync(ClientPatient element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientPatient> IXmlSerializer<ClientPatient>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientPatient>(xmlReader);
        }

        Task IXmlSerializer<ClientPatientVisit>.SerializeAsync(ClientPatientVisit element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientPatientVisit> IXmlSerializer<ClientPatientVisit>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientPatientVisit>(xmlReader);
        }

        Task IXmlSerializer<ClientPatientOrder>.SerializeAsync(ClientPatientOrder element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientPatientOrder> IXmlSerializer<ClientPatientOrder>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientPatientOrder>(xmlReader);
        }

        Task IXmlSerializer<ClientAssociate>.SerializeAsync(ClientAssociate element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientAssociate> IXmlSerializer<ClientAssociate>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientAssociate>(xmlReader);
        }

        Task IXmlSerializer<ClientAssociateType>.SerializeAsync(ClientAssociateType element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<ClientAssociateType> IXmlSerializer<ClientAssociateType>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<ClientAssociateType>(xmlReader);
        }

        Task IXmlSerializer<TranscriptionTag>.SerializeAsync(TranscriptionTag element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<TranscriptionTag> IXmlSerializer<TranscriptionTag>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<TranscriptionTag>(xmlReader);
        }

        Task IXmlSerializer<WorkItem>.SerializeAsync(WorkItem element, XmlWriter xmlWriter)
        {
            // Inside lists, work items are written and read under the PoolItem element name chosen
            // in GetSerializer.
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<WorkItem> IXmlSerializer<WorkItem>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<WorkItem>(xmlReader);
        }

        Task IXmlSerializer<AddressConfiguration>.SerializeAsync(AddressConfiguration element, XmlWriter xmlWriter)
        {
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<AddressConfiguration> IXmlSerializer<AddressConfiguration>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<AddressConfiguration>(xmlReader);
        }

        Task IXmlSerializer<CompanyUserContactInfo>.SerializeAsync(CompanyUserContactInfo element, XmlWriter xmlWriter)
        {
            // Contact info goes through the same reflection path as the training records.
            return this.WriteRecordAsync(element, xmlWriter);
        }

        Task<CompanyUserContactInfo> IXmlSerializer<CompanyUserContactInfo>.DeserializeAsync(XmlReader xmlReader)
        {
            return this.ReadRecordAsync<CompanyUserContactInfo>(xmlReader);
        }

        #region Records

        // Reads the record the reader is on, one child per member, and leaves the reader past its
        // end tag. Children in other namespaces or naming no settable member are skipped.
        private async Task<T> ReadRecordAsync<T>(XmlReader xmlReader) where T : new()
        {
            // Created before any check, so an empty element yields a record with every member left
            // at its default.
            var data = new T();
            // IsStartElement first calls MoveToContent, so whitespace or comments before the
            // record are skipped; any other node type throws.
            if (xmlReader.IsStartElement() == false)
            {
                throw new InvalidOperationException();
            }
            // Captured before Read, because after Read the flag describes the next node. For an
            // empty element, Read moves past it entirely and the defaults are returned.
            var emptyElement = xmlReader.IsEmptyElement;
            if (xmlReader.Read() == false || emptyElement)
            {
                return data;
            }
            // Every branch advances the reader by skipping, consuming a child or reading the end
            // tag, so no pass stays on the same node.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                    {
                        // The lookup is by exact, case-sensitive local name: a Training:Name child
                        // sets Name, but Training:name is skipped.
                        var property = (xmlReader.NamespaceURI == NAMESPACE_Training) ? typeof(T).GetProperty(xmlReader.LocalName) : null;
                        // Read-only or unknown members are skipped along with their whole subtree,
                        // so extra children are tolerated.
                        if (property == null || property.CanWrite == false)
                        {
                            await xmlReader.SkipAsync();
                            continue;
                        }
                        // ReadValueAsync consumes the whole child, end tag included, so the loop
                        // resumes on the next sibling.
                        property.SetValue(data, await this.ReadValueAsync(property.PropertyType, property.Name, xmlReader));
                        continue;
                    }
                    case XmlNodeType.EndElement:
                        // Consumes the record's own end tag, leaving the reader on the following
                        // node, where ListSerializer continues.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace and comments between child elements are dropped.
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes one child per member that has a value, then closes the element the caller opened.
        private async Task WriteRecordAsync<T>(T element, XmlWriter xmlWriter, params string[] skipped)
        {
            // The xmlns attribute goes on the currently open element, so this must run while its
            // start tag is open. Nested records find the prefix in scope and do not declare it
            // again.
            if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Only read-write members are written, the same ones ReadRecordAsync can set.
            // Reflection does not promise a property order, and the reader does not depend on one.
            foreach (var property in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite && skipped.Contains(p.Name) == false))
            {
                var value = property.GetValue(element);
                // Null members are omitted and read back as defaults. A non-nullable value such as
                // an int 0 boxes to non-null, so it is still written.
                if (value != null)
                {
                    await this.WriteValueAsync(property.PropertyType, property.Name, value, xmlWriter);
                }
            }
            // Closes the element the caller opened, whether from ListSerializer, WriteValueAsync
            // or an explicit serializer such as Program's.
            xmlWriter.WriteEndElement();
        }

        private async Task<object> ReadValueAsync(Type type, string name, XmlReader xmlReader)
        {
            // Nullable and plain members share one branch: int? and int both take the int path.
            var valueType = Nullable.GetUnderlyingType(type) ?? type;
            // An empty element reads back as an empty string, not null.
            if (valueType == typeof(string)) return xmlReader.ReadElementContentAsString();
            if (valueType == typeof(Uri)) return xmlReader.ReadElementContentAsUri();
            if (valueType == typeof(int)) return xmlReader.ReadElementContentAsNullableInt32();
            if (valueType == typeof(bool)) return xmlReader.ReadElementContentAsNullableBoolean();
            if (valueType == typeof(decimal)) return xmlReader.ReadElementContentAsNullableDecimal();
            // Blank text gives null. Otherwise the text is trimmed and parsed by XmlConvert,
            // matching the XmlConvert.ToString form the writer produces.
            if (valueType == typeof(DateTimeOffset))
            {
                var text = xmlReader.ReadElementContentAsString();
                return string.IsNullOrWhiteSpace(text) ? (DateTimeOffset?)null : XmlConvert.ToDateTimeOffset(text.Trim());
            }
            if (valueType == typeof(HeaderConfigurationModel))
            {
                // The member is a wrapper element holding the data contract root. An empty wrapper
                // means no model; otherwise the steps enter the wrapper, skip to the root, read
                // it, then consume the wrapper's end tag.
                var emptyElement = xmlReader.IsEmptyElement;
                xmlReader.ReadStartElement();
                if (emptyElement)
                {
                    return null;
                }
                xmlReader.MoveToContent();
                // A new DataContractSerializer is built on every read; the known types let it
                // resolve the model's interface-typed members.
                var model = new DataContractSerializer(valueType, headerConfigurationTypes).ReadObject(xmlReader);
                xmlReader.MoveToContent();
                xmlReader.ReadEndElement();
                return model;
            }
            // The helper is closed over the declared member type, not the underlying one, so its
            // cast matches the IXmlSerializer<T> that GetSerializer returns.
            var method = typeof(TrainingProgramXmlObjectSerializer).GetMethod(nameof(DeserializeWithAsync), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(type);
            // Invoke returns a Task<object> from DeserializeWithAsync, awaited here to get the
            // boxed value.
            return await (Task<object>)method.Invoke(null, new[] { this.GetSerializer(type, name), xmlReader });
        }

        private async Task WriteValueAsync(Type type, string name, object value, XmlWriter xmlWriter)
        {
            var valueType = Nullable.GetUnderlyingType(type) ?? type;
            if (valueType == typeof(string) || valueType == typeof(Uri))
            {
                // Strings and Uris are both written as element text from ToString.
                xmlWriter.WriteElementString(name, NAMESPACE_Training, value.ToString().RemoveInvalidXmlCharacters());
            }
            else if (valueType == typeof(int) || valueType == typeof(bool) || valueType == typeof(decimal))
            {
                // bool.ToString() gives True/False, which the nullable boolean reader takes.
                xmlWriter.WriteElementString(name, NAMESPACE_Training, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (valueType == typeof(DateTimeOffset))
            {
                // XmlConvert gives the round-trip form with its offset, which
                // XmlConvert.ToDateTimeOffset reads back in ReadValueAsync.
                xmlWriter.WriteElementString(name, NAMESPACE_Training, XmlConvert.ToString((DateTimeOffset)value));
            }
            else if (valueType == typeof(HeaderConfigurationModel))
            {
                // The wrapper element is named after the member; ReadValueAsync expects exactly
                // this wrapper-around-root shape.
                xmlWriter.WriteStartElement(name, NAMESPACE_Training);
                new DataContractSerializer(valueType, headerConfigurationTypes).WriteObject(xmlWriter, value);
                xmlWriter.WriteEndElement();
            }
            else
            {
                // This element is not closed in this branch: the record and list serializers close
                // it with their final WriteEndElement.
                xmlWriter.WriteStartElement(name, NAMESPACE_Training);
                var method = typeof(TrainingProgramXmlObjectSerializer).GetMethod(nameof(SerializeWithAsync), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(type);
                // GetSerializer's NotSupportedException for an unhandled type surfaces here before
                // anything is written inside the open element.
                await (Task)method.Invoke(null, new[] { this.GetSerializer(type, name), value, xmlWriter });
            }
        }

        // The serializer for a member that is a record, a list or a service model object.
        private object GetSerializer(Type type, string name)
        {
            if (type == typeof(List<Uri>))
            {
                // Drops the member name's last letter to find the item name: DocumentTypes becomes
                // DocumentType and Users becomes User. A name with no entry throws
                // KeyNotFoundException.
                return this.uriListSerializers[name.Substring(0, name.Length - 1)];
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                // Any other list gets a new ListSerializer per call, whose item name is the item
                // type's name: a List<Location> member holds Location children.
                var itemType = type.GetGenericArguments()[0];
                // Pool items are written under their wire name, as __InternalSerializer29 reads them.
                var itemName = (itemType == typeof(WorkItem)) ? "PoolItem" : itemType.Name;
                return Activator.CreateInstance(typeof(ListSerializer<>).MakeGenericType(itemType), this, itemName);
            }
            // Record types share Program's namespace and are served by this instance. A record
            // type without an explicit IXmlSerializer implementation would fail the cast in the
            // helper with InvalidCastException.
            if (type.Namespace == typeof(Program).Namespace)
            {
                return this;
            }
            // Types from the service model namespace are written in that model's own XML.
            if (type.Namespace == typeof(Solridex.ShadowSync.Model.WorkItem).Namespace)
            {
                return this.modelSerializer;
            }
            // Any other member type cannot be encoded; the exception names the type.
            throw new NotSupportedException(type.FullName);
        }

        private static async Task<object> DeserializeWithAsync<T>(object serializer, XmlReader xmlReader)
        {
            // The await boxes the result, because a Task<T> cannot be cast to Task<object>.
            return await ((IXmlSerializer<T>)serializer).DeserializeAsync(xmlReader);
        }

        private static Task SerializeWithAsync<T>(object serializer, object value, XmlWriter xmlWriter)
        {
            // No await is needed here: the typed Task is already a Task.
            return ((IXmlSerializer<T>)serializer).SerializeAsync((T)value, xmlWriter);
        }

        #endregion

        // A list of records, one child per item named after the item's type.
        private class ListSerializer<T> : IXmlSerializer<List<T>>
        {
            /// <summary>
            /// Record items are read and written by casting the parent to IXmlSerializer&lt;T&gt;,
            /// so T must be a type the parent implements.
            /// </summary>
            private readonly TrainingProgramXmlObjectSerializer parent;
            private readonly string itemName;

            public ListSerializer(TrainingProgramXmlObjectSerializer parent, string itemName)
            {
                this.parent = parent;
                this.itemName = itemName;
            }

            async Task IXmlSerializer<List<T>>.SerializeAsync(List<T> element, XmlWriter xmlWriter)
            {
                // Declares the namespace once, the same way WriteRecordAsync does, for lists
                // written outermost.
                if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
                {
                    xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
                }
                // Null items are dropped, so a list of a, null, b is written as two children and
                // reads back as two items.
                foreach (var item in element.Where(i => i != null))
                {
                    // Opens the item element; the parent's record serializer writes its members
                    // and closes it.
                    xmlWriter.WriteStartElement(this.itemName, NAMESPACE_Training);
                    await ((IXmlSerializer<T>)this.parent).SerializeAsync(item, xmlWriter);
                }
                // Closes the list element that the caller opened.
                xmlWriter.WriteEndElement();
            }

            async Task<List<T>> IXmlSerializer<List<T>>.DeserializeAsync(XmlReader xmlReader)
            {
                var data = new List<T>();
                // Same entry rules as ReadRecordAsync: the reader must be on a start element, and
                // an empty list element gives an empty list.
                if (xmlReader.IsStartElement() == false)
                {
                    throw new InvalidOperationException();
                }
                var emptyElement = xmlReader.IsEmptyElement;
                if (xmlReader.Read() == false || emptyElement)
                {
                    return data;
                }
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Only children in the Training namespace with the configured item
                            // name become items; a PoolItem list ignores, for example, a stray
                            // WorkItem child.
                            if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == this.itemName)
                            {
                                // The parent's deserializer leaves the reader past the item's end
                                // tag, so no skip follows. The break leaves the switch, not the
                                // loop.
                                data.Add(await ((IXmlSerializer<T>)this.parent).DeserializeAsync(xmlReader));
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                            break;
                        case XmlNodeType.EndElement:
                            // Consumes the list's end tag and returns; items already read are kept
                            // in document order.
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            // Whitespace and text between items are skipped.
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }

        private partial class __InternalSerializer26
        {
            TrainingProgramXmlObjectSerializer parent;
            public __InternalSerializer26(TrainingProgramXmlObjectSerializer parent)
            {
                // The parent supplies the record serializer for each Lesson through the new
                // ListSerializer.
                this.parent = parent;
            }
            Task IXmlSerializer<List<Lesson>>.SerializeAsync(List<Lesson> element, XmlWriter xmlWriter)
            {
                // A new ListSerializer is made on every call; it holds only the parent and the
                // item name, so nothing carries over between calls.
                return ((IXmlSerializer<List<Lesson>>)new ListSerializer<Lesson>(this.parent, "Lesson")).SerializeAsync(element, xmlWriter);
            }
        }
    }
}
