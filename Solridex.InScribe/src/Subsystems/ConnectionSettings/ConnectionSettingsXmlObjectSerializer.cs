/*
 * Converts connection settings, their saved login credentials and their known servers to and from
 * XML elements in one fixed namespace. Each SerializeAsync expects the caller to have already
 * opened the element that holds the object; it writes the child elements and then closes that
 * element itself. Each DeserializeAsync expects the reader to be on that element's start tag and
 * leaves it just past the matching end tag. The two nested classes handle the Credentials and
 * Servers dictionaries by calling back into this object's own LoginCredentials and Server
 * implementations. Nullable values and null references are left out on write, and on read,
 * elements that are missing keep the object's defaults.
 */
using Solridex.Core;
using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;
using Solridex.InScribe.XmlSerializers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.Subsystems.ConnectionSettings
{
    /// <summary>
    /// One instance serves all three entity types, so the nested dictionary serializers can reach
    /// the single-entity implementations by casting their parent to the matching interface.
    /// </summary>
    public class ConnectionSettingsXmlObjectSerializer : IXmlSerializer<Entities.ConnectionSettings>, IXmlSerializer<LoginCredentials>, IXmlSerializer<Server>
    {
        /// <summary>
        /// Every element this class writes is in this namespace, and only elements in it are
        /// recognized on read; elements in any other namespace are skipped, so changing the URI
        /// makes earlier output read back as defaults.
        /// </summary>
        public const string NAMESPACE_ConnectionSettings = "http://solridex.com/InScribe/6/ConnectionSettings";

        /// <summary>
        /// Shared by LoginCredentials.LastLogin and Server.LastConnection for the nullable
        /// DateTimeOffset values.
        /// </summary>
        IXmlSerializer<Nullable<DateTimeOffset>> externalSerializer0;
        /// <summary>
        /// Writes and reads the Credentials dictionary as a list of Credential elements.
        /// </summary>
        IXmlSerializer<Dictionary<string, LoginCredentials>> internalSerializer1;
        /// <summary>
        /// Writes and reads the Servers dictionary as a list of Server elements.
        /// </summary>
        IXmlSerializer<Dictionary<string, Server>> internalSerializer2;

        public ConnectionSettingsXmlObjectSerializer()
        {
            externalSerializer0 = new DateTimeOffsetParseXmlObjectSerializer();
            // The nested serializers get this instance so they can delegate each dictionary entry
            // back to the explicit LoginCredentials and Server implementations below.
            internalSerializer1 = new __InternalSerializer1(this);
            internalSerializer2 = new __InternalSerializer2(this);
        }

        /// <summary>
        /// The caller must already have called WriteStartElement for the wrapper element, because
        /// the WriteEndElement at the end of this method closes it.
        /// </summary>
        async Task IXmlSerializer<Entities.ConnectionSettings>.SerializeAsync(Entities.ConnectionSettings element, XmlWriter xmlWriter)
        {
            // The prefix is declared only when the namespace is not already in scope. It has to
            // come before any child element, because attributes can only follow an open start tag.
            if ((xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);
            }

            // When the property has no value, no element is written, and a later read leaves the
            // property unset.
            if (element.DownloadDictationsOnLogin.HasValue)
            {
                // bool.ToString writes "True" or "False", so IsTrainingMode = true becomes
                // <IsTrainingMode>True</IsTrainingMode>.
                xmlWriter.WriteElementString("DownloadDictationsOnLogin", NAMESPACE_ConnectionSettings, element.DownloadDictationsOnLogin.Value.ToString());
            }
            if (element.HideAvailableUpgrades.HasValue)
            {
                xmlWriter.WriteElementString("HideAvailableUpgrades", NAMESPACE_ConnectionSettings, element.HideAvailableUpgrades.Value.ToString());
            }
            if (element.IsTrainingMode.HasValue)
            {
                xmlWriter.WriteElementString("IsTrainingMode", NAMESPACE_ConnectionSettings, element.IsTrainingMode.Value.ToString());
            }
            if ((element.LocalizedLanguage != null))
            {
                xmlWriter.WriteElementString("LocalizedLanguage", NAMESPACE_ConnectionSettings, element.LocalizedLanguage.RemoveInvalidXmlCharacters());
            }
            if ((element.WorkstationName != null))
            {
                xmlWriter.WriteElementString("WorkstationName", NAMESPACE_ConnectionSettings, element.WorkstationName.RemoveInvalidXmlCharacters());
            }
            if ((element.Credentials != null))
            {
                // Only the start tag is written here. The nested serializer writes the entries and
                // the closing tag.
                xmlWriter.WriteStartElement("Credentials", NAMESPACE_ConnectionSettings);
                await internalSerializer1.SerializeAsync(element.Credentials, xmlWriter);
            }
            if ((element.Servers != null))
            {
                xmlWriter.WriteStartElement("Servers", NAMESPACE_ConnectionSettings);
                await internalSerializer2.SerializeAsync(element.Servers, xmlWriter);
            }
            if ((element.InstallationTrackingIdentifier != null))
            {
                xmlWriter.WriteElementString("InstallationTrackingIdentifier", NAMESPACE_ConnectionSettings, element.InstallationTrackingIdentifier.RemoveInvalidXmlCharacters());
            }

            // Closes the element the caller opened before this call.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the element the reader is currently on and returns a new object. Properties whose
        /// child elements are absent keep their defaults.
        /// </summary>
        async Task<Entities.ConnectionSettings> IXmlSerializer<Entities.ConnectionSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            Entities.ConnectionSettings data = new Entities.ConnectionSettings();

            // IsStartElement skips leading whitespace and similar nodes to reach content; anything
            // other than a start tag there is rejected.
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            // The flag is captured before Read, because after Read the reader describes the next
            // node. For <Settings/>, Read moves past the whole element and an empty object is
            // returned.
            var isEmptyElement = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false) || isEmptyElement)
            {
                return data;
            }

            // The loop ends only when the wrapper's end tag is reached, so a reader that runs out
            // of input before then fails inside the read calls.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if ((xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "DownloadDictationsOnLogin":
                                    data.DownloadDictationsOnLogin = xmlReader.ReadElementContentAsNullableBoolean();
                                    // ReadElementContentAs* already moves the reader past the
                                    // element, so the loop continues directly; falling through to
                                    // SkipAsync would skip the next sibling.
                                    continue;
                                case "HideAvailableUpgrades":
                                    data.HideAvailableUpgrades = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "IsTrainingMode":
                                    data.IsTrainingMode = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "LocalizedLanguage":
                                    data.LocalizedLanguage = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "WorkstationName":
                                    data.WorkstationName = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Credentials":
                                    data.Credentials = await internalSerializer1.DeserializeAsync(xmlReader);
                                    continue;
                                case "Servers":
                                    data.Servers = await internalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "InstallationTrackingIdentifier":
                                    data.InstallationTrackingIdentifier = xmlReader.ReadElementContentAsString();
                                    continue;
                            }
                        }
                        // Unknown names in this namespace and all foreign elements reach
                        // SkipAsync, which steps over the whole subtree.
                        break;
                    case XmlNodeType.EndElement:
                        // The end tag is consumed so the caller resumes at the node after this
                        // element.
                        xmlReader.ReadEndElement();
                        return data;
                }
                // Also steps over text, whitespace and comments between elements. XmlReader async
                // methods need a reader created with Async enabled, otherwise they throw
                // InvalidOperationException.
                await xmlReader.SkipAsync();
            }
        }

        /// <summary>
        /// Same contract as the ConnectionSettings writer, with the caller opening the Credential
        /// element.
        /// </summary>
        async Task IXmlSerializer<LoginCredentials>.SerializeAsync(LoginCredentials element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);
            }

            if ((element.EncryptedId != null))
            {
                // The Encrypted* properties are stored under shorter element names (Id,
                // CompanyCode, UserName, ServerId), and the reader maps them back by those same
                // names.
                xmlWriter.WriteElementString("Id", NAMESPACE_ConnectionSettings, element.EncryptedId.RemoveInvalidXmlCharacters());
            }
            if ((element.EncryptedCompanyCode != null))
            {
                xmlWriter.WriteElementString("CompanyCode", NAMESPACE_ConnectionSettings, element.EncryptedCompanyCode.RemoveInvalidXmlCharacters());
            }
            if ((element.EncryptedUserName != null))
            {
                xmlWriter.WriteElementString("UserName", NAMESPACE_ConnectionSettings, element.EncryptedUserName.RemoveInvalidXmlCharacters());
            }
            if (element.LastLogin.HasValue)
            {
                // Opens LastLogin and leaves its content and closing tag to the DateTimeOffset
                // serializer, since this method writes no matching end tag for it.
                xmlWriter.WriteStartElement("LastLogin", NAMESPACE_ConnectionSettings);
                await externalSerializer0.SerializeAsync(element.LastLogin, xmlWriter);
            }
            if ((element.EncryptedServerId != null))
            {
                xmlWriter.WriteElementString("ServerId", NAMESPACE_ConnectionSettings, element.EncryptedServerId.RemoveInvalidXmlCharacters());
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Follows the same read loop as the ConnectionSettings reader; only the five names listed
        /// in the switch are recognized.
        /// </summary>
        async Task<LoginCredentials> IXmlSerializer<LoginCredentials>.DeserializeAsync(XmlReader xmlReader)
        {
            LoginCredentials data = new LoginCredentials();

            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            var isEmptyElement = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false) || isEmptyElement)
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if ((xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.EncryptedId = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "CompanyCode":
                                    data.EncryptedCompanyCode = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserName":
                                    data.EncryptedUserName = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "LastLogin":
                                    // The DateTimeOffset serializer is given the reader on the
                                    // LastLogin start tag and is expected to leave it past that
                                    // element before the loop continues.
                                    data.LastLogin = await externalSerializer0.DeserializeAsync(xmlReader);
                                    continue;
                                case "ServerId":
                                    data.EncryptedServerId = xmlReader.ReadElementContentAsString();
                                    continue;
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }

        /// <summary>
        /// Same contract as the other writers, with the caller opening the Server element.
        /// </summary>
        async Task IXmlSerializer<Server>.SerializeAsync(Server element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);
            }

            if ((element.Id != null))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ConnectionSettings, element.Id.RemoveInvalidXmlCharacters());
            }
            if ((element.Name != null))
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ConnectionSettings, element.Name.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Address))
            {
                // Address is written through ToString and read back through
                // ReadElementContentAsUri.
                xmlWriter.WriteElementString("Address", NAMESPACE_ConnectionSettings, element.Address.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.LastConnection.HasValue)
            {
                xmlWriter.WriteStartElement("LastConnection", NAMESPACE_ConnectionSettings);
                // Same open-here, close-in-callee pattern as LastLogin.
                await externalSerializer0.SerializeAsync(element.LastConnection, xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Follows the same read loop; Id, Name, Address and LastConnection are the recognized
        /// names.
        /// </summary>
        async Task<Server> IXmlSerializer<Server>.DeserializeAsync(XmlReader xmlReader)
        {
            Server data = new Server();

            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            var isEmptyElement = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false) || isEmptyElement)
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if ((xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Address":
                                    data.Address = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "LastConnection":
                                    data.LastConnection = await externalSerializer0.DeserializeAsync(xmlReader);
                                    continue;
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }

        /// <summary>
        /// Writes a LoginCredentials dictionary as repeated Credential elements inside the
        /// Credentials element the parent opened, and rebuilds the dictionary from them on read.
        /// </summary>
        class __InternalSerializer1 : IXmlSerializer<Dictionary<string, LoginCredentials>>
        {
            ConnectionSettingsXmlObjectSerializer parent;

            public __InternalSerializer1(ConnectionSettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }

            async Task IXmlSerializer<Dictionary<string, LoginCredentials>>.SerializeAsync(Dictionary<string, LoginCredentials> element, XmlWriter xmlWriter)
            {
                if ((xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null))
                {
                    xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);
                }

                // Dictionary keys are never written; on read the key is rebuilt from each entry's
                // Id.
                foreach (KeyValuePair<string, LoginCredentials> childElement in element)
                {
                    var childObject = childElement.Value;
                    // Entries with a null value produce no element, so they disappear after a
                    // round trip.
                    if (childObject != null)
                    {
                        xmlWriter.WriteStartElement("Credential", NAMESPACE_ConnectionSettings);
                        // The cast is needed because the parent implements the interface
                        // explicitly. The parent call closes the Credential element.
                        await ((IXmlSerializer<LoginCredentials>)parent).SerializeAsync(childObject, xmlWriter);
                    }
                }
                // Closes the Credentials element that ConnectionSettings serialization opened.
                xmlWriter.WriteEndElement();
            }

            async Task<Dictionary<string, LoginCredentials>> IXmlSerializer<Dictionary<string, LoginCredentials>>.DeserializeAsync(XmlReader xmlReader)
            {
                Dictionary<string, LoginCredentials> data = new Dictionary<string, LoginCredentials>();

                // Same entry contract as the entity readers; an empty <Credentials/> yields an
                // empty dictionary.
                if ((xmlReader.IsStartElement() == false))
                {
                    throw new InvalidOperationException();
                }
                var isEmptyElement = xmlReader.IsEmptyElement;
                if ((xmlReader.Read() == false) || isEmptyElement)
                {
                    return data;
                }

                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Only Credential children in the namespace become entries; anything
                            // else is skipped below.
                            if ((xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings) && (xmlReader.LocalName == "Credential"))
                            {
                                var childObject = await ((IXmlSerializer<LoginCredentials>)parent).DeserializeAsync(xmlReader);
                                // Assigning through the indexer means a later Credential with the
                                // same Id replaces the earlier one instead of throwing.
                                data[childObject.Id] = childObject;
                                continue;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            return data;
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }

        /// <summary>
        /// Same shape as the credentials dictionary serializer, for Server entries inside a Servers
        /// element.
        /// </summary>
        class __InternalSerializer2 : IXmlSerializer<Dictionary<string, Server>>
        {
            ConnectionSettingsXmlObjectSerializer parent;

            public __InternalSerializer2(ConnectionSettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }

            async Task IXmlSerializer<Dictionary<string, Server>>.SerializeAsync(Dictionary<string, Server> element, XmlWriter xmlWriter)
            {
                if ((xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null))
                {
                    xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);
                }

                // Keys are not written here either; the reader keys each entry by Server.Id.
                foreach (KeyValuePair<string, Server> childElement in element)
                {
                    var childObject = childElement.Value;
                    if (childObject != null)
                    {
                        xmlWriter.WriteStartElement("Server", NAMESPACE_ConnectionSettings);
                        // Delegates to the parent's explicit Server writer, which closes the
                        // Server element.
                        await ((IXmlSerializer<Server>)parent).SerializeAsync(childObject, xmlWriter);
                    }
                }
                // Closes the Servers element opened by the ConnectionSettings writer.
                xmlWriter.WriteEndElement();
            }

            async Task<Dictionary<string, Server>> IXmlSerializer<Dictionary<string, Server>>.DeserializeAsync(XmlReader xmlReader)
            {
                Dictionary<string, Server> data = new Dictionary<string, Server>();

                if ((xmlReader.IsStartElement() == false))
                {
                    throw new InvalidOperationException();
                }
                var isEmptyElement = xmlReader.IsEmptyElement;
                if ((xmlReader.Read() == false) || isEmptyElement)
                {
                    return data;
                }

                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Only Server children in the namespace are read as entries.
                            if ((xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings) && (xmlReader.LocalName == "Server"))
                            {
                                var childObject = await ((IXmlSerializer<Server>)parent).DeserializeAsync(xmlReader);
                                // A Server read without an Id element is dropped. Two Servers both
                                // with Id "a" leave one entry, holding the one read last.
                                if (childObject.Id != null)
                                {
                                    data[childObject.Id] = childObject;
                                }
                                continue;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            return data;
                    }
                    // Steps over non-Server content inside Servers, including foreign elements and
                    // whitespace.
                    await xmlReader.SkipAsync();
                }
            }
        }
    }
}
