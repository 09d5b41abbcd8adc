/*
 * Writes and reads five model types (TranscriptionSearch, TranscriptionTag, CDAOptions,
 * WorkflowFolder, WorkItemLogEntry) as XML through explicit IXmlSerializer<T> implementations on
 * the partial serializer class. Each SerializeAsync runs after its caller has written the start
 * tag. It declares any missing namespace prefixes, writes each set property as a child element,
 * hands nested objects to another serializer, then writes an end tag it did not open. Each
 * DeserializeAsync starts on that start tag and fills a new instance from child elements in any
 * order. It skips anything it does not recognise and returns after consuming the matching end tag.
 */
using Solridex.Core;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.ShadowSync.Model.Serializers
{
    public partial class XmlModelObjectSerializer
        : IXmlSerializer<AddressConstruct>,
        IXmlSerializer<UriKeyValueConstruct>,
        IXmlSerializer<DateRangeConstruct>,
        IXmlSerializer<Associate>,
        IXmlSerializer<AssociateType>,
        IXmlSerializer<AdditionalAuthenticator>,
        IXmlSerializer<AuthorGroup>,
        IXmlSerializer<CDASection>,
        IXmlSerializer<CompanySupportInformation>,
        IXmlSerializer<PoolCounts>,
        IXmlSerializer<Ticket>,
        IXmlSerializer<EncounterSearch>,
        IXmlSerializer<LocationResource>,
        IXmlSerializer<ProgramVersion>,
        IXmlSerializer<CorrectionItem>,
        IXmlSerializer<CompanyClientRelationship>,
        IXmlSerializer<CompanyUserSettings>,
        IXmlSerializer<Company>,
        IXmlSerializer<ClientSettings>,
        IXmlSerializer<ClientUserSettings>,
        IXmlSerializer<Encounter>,
        IXmlSerializer<EncounterTarget>,
        IXmlSerializer<PatientLetter>,
        IXmlSerializer<FeedbackCounts>,
        IXmlSerializer<AccountLink>,
        IXmlSerializer<TranscriptionCounts>,
        IXmlSerializer<TranscriptionReportSearch>,
        IXmlSerializer<TranscriptionReportEntry>,
        IXmlSerializer<TranscriptionLogSearch>,
        IXmlSerializer<TranscriptionLogEntry>,
        IXmlSerializer<DocumentTypeGroup>,
        IXmlSerializer<DocumentTypeSettings>,
        IXmlSerializer<ProblemListCategory>,
        IXmlSerializer<Authentication>,
        IXmlSerializer<Attestation>,
        IXmlSerializer<TranscriptionAppends>,
        IXmlSerializer<DictationTemplateInfo>,
        IXmlSerializer<DocumentTemplateInfo>,
        IXmlSerializer<QARatingSettings>,
        IXmlSerializer<QAFeedbackRating>,
        IXmlSerializer<QACategory>,
        IXmlSerializer<OptionalVariable>,
        IXmlSerializer<PoolSettings>,
        IXmlSerializer<QAProgram>,
        IXmlSerializer<QARating>,
        IXmlSerializer<Resource>,
        IXmlSerializer<UserFieldsConstruct>,
        IXmlSerializer<NameConstruct>,
        IXmlSerializer<Appointment>,
        IXmlSerializer<AppointmentSearch>,
        IXmlSerializer<Checkout>,
        IXmlSerializer<ClientLabels>,
        IXmlSerializer<Patient>,
        IXmlSerializer<PasswordComplexitySettings>,
        IXmlSerializer<Transcription>,
        IXmlSerializer<TranscriptionSearch>,
        IXmlSerializer<TranscriptionTag>,
        IXmlSerializer<CDAOptions>,
        IXmlSerializer<WorkflowFolder>,
        IXmlSerializer<WorkItemLogEntry>,
        IXmlSerializer<WorkItem>,
        IXmlSerializer<Client>,
        IXmlSerializer<ClientUser>,
        IXmlSerializer<CompanyUser>,
        IXmlSerializer<CompanyUserContactInfo>,
        IXmlSerializer<DocumentType>,
        IXmlSerializer<Location>,
        IXmlSerializer<Emulation>,
        IXmlSerializer<EmulationPrompt>,
        IXmlSerializer<PatientVisit>,
        IXmlSerializer<PatientVisit_WITHPATIENT>,
        IXmlSerializer<PatientOrder>,
        IXmlSerializer<DictationInfo>,
        IXmlSerializer<DictationOrderInfo>,
        IXmlSerializer<Program>,
        IXmlSerializer<TicketAttachment>,
        IXmlSerializer<DocumentServiceJob>,
        IXmlSerializer<Device>,
        IXmlSerializer<DeviceFolder>,
        IXmlSerializer<DeviceFolderConfigurationOption>,
        IXmlSerializer<Notification>,
        IXmlSerializer<ClientSupportInformation>,
        IXmlSerializer<WorkflowSearch>,
        IXmlSerializer<UserAppointmentSearch>,
        IXmlSerializer<AddressConfiguration>,
        IXmlSerializer<ClientUserContactInfo>
    {
        #region IXmlSerializer<TranscriptionSearch> Implementation

        /// <summary> Serializes a <see cref="TranscriptionSearch"/> instance to XML. </summary>
        /// <param name="element">Instance of <see cref="TranscriptionSearch" /> to serialize.</param>
        /// <param name="xmlWriter">The XML writer that the serialization will write to.</param>
        /// <returns>A <see cref="Task"/> that will perform the serialization.</returns>
        async Task IXmlSerializer<TranscriptionSearch>.SerializeAsync(TranscriptionSearch element, XmlWriter xmlWriter)
        {
            #region Namespaces

            // Namespace declarations are attributes, so they must be written while the writer is
            // still inside the caller's start tag, before any child element; once a child has been
            // written, XmlWriter rejects further attributes. LookupPrefix returns null when the
            // namespace has no prefix in scope. At the outermost element xmlns:ShadowSync is
            // therefore added, while inside a parent that already declared it nothing is repeated.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            // The UserFields namespace is declared as well because the Data property is written in
            // that namespace rather than in ShadowSync; TranscriptionSearch is the only type in
            // this file that needs it.
            if (xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
            }

            #endregion

            #region Serialize Properties

            // "AppointmentDate" is not a primitive!
            if (element.AppointmentDate != null)
            {
                // Only the start tag is written here. The nested DateRangeConstruct serializer
                // writes the range's children and is relied on to close this element, matching how
                // each serializer in this file ends with WriteEndElement without opening one. A
                // null AppointmentDate writes no element at all, and a later read then leaves the
                // property at its constructor value.
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
                // Casting this to another IXmlSerializer<T> interface is how the other explicit
                // implementation is reached, because explicit interface members cannot be called
                // through the class type directly.
                await ((IXmlSerializer<DateRangeConstruct>)this).SerializeAsync(element.AppointmentDate, xmlWriter);
            }



            // "DateDictated" is not a primitive!
            if (element.DateDictated != null)
            {
                xmlWriter.WriteStartElement("DateDictated", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<DateRangeConstruct>)this).SerializeAsync(element.DateDictated, xmlWriter);
            }



            // Client is written as its ToString text passed through RemoveInvalidXmlCharacters and
            // is read back with ReadElementContentAsUri, so the text written here has to be
            // something that reader accepts; a null Client writes nothing.
            if ((null != element.Client))
            {
                xmlWriter.WriteElementString("Client", NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
            }


            if ((null != element.Clinician))
            {
                xmlWriter.WriteElementString("Clinician", NAMESPACE_ShadowSync, element.Clinician.ToString().RemoveInvalidXmlCharacters());
            }

            // "Patient" is not a primitive!
            if (element.Patient != null)
            {
                xmlWriter.WriteStartElement("Patient", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<Patient>)this).SerializeAsync(element.Patient, xmlWriter);
            }



            if ((null != element.Location))
            {
                xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
            }


            if ((null != element.WorkType))
            {
                xmlWriter.WriteElementString("WorkType", NAMESPACE_ShadowSync, element.WorkType.ToString().RemoveInvalidXmlCharacters());
            }

            // "Data" is not a primitive!
            if (element.Data != null)
            {
                // Data goes in the UserFields namespace, not ShadowSync. The reader below matches
                // it only under NAMESPACE_UserFields, so a Data element in the ShadowSync
                // namespace would be skipped on read.
                xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
                await ((IXmlSerializer<UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
            }


            // Nullable value types are written only when HasValue is true, and the number goes out
            // through ToString without character filtering. For TID = 42 a TID element with text
            // 42 is written; a null TID writes nothing, and a later read leaves TID at its
            // constructor default.
            if (element.TID.HasValue)
            {
                xmlWriter.WriteElementString("TID", NAMESPACE_ShadowSync, element.TID.Value.ToString());
            }


            // ReceiptCode is already a string, so RemoveInvalidXmlCharacters is applied to it
            // directly with no ToString call; on read it comes back through
            // ReadElementContentAsString.
            if (element.ReceiptCode != null)
            {
                xmlWriter.WriteElementString("ReceiptCode", NAMESPACE_ShadowSync, element.ReceiptCode.RemoveInvalidXmlCharacters());
            }


            if ((null != element.AdditionalAuthenticator))
            {
                xmlWriter.WriteElementString("AdditionalAuthenticator", NAMESPACE_ShadowSync, element.AdditionalAuthenticator.ToString().RemoveInvalidXmlCharacters());
            }

            #endregion

            // always write a closing element to maintain xml formatting.
            xmlWriter.WriteEndElement();

        }

        /// <summary> Deserializes a <see cref="TranscriptionSearch"/> instance from XML. </summary>
        /// <param name="xmlReader">The <see cref="XmlReader"/> to read from.</param>
        /// <returns>A <see cref="Task{TResult}"/> that will perform the deserialization.</returns>
        async Task<TranscriptionSearch> IXmlSerializer<TranscriptionSearch>.DeserializeAsync(XmlReader xmlReader)
        {
            // The fresh instance receives only the properties whose elements appear in the input;
            // anything absent keeps the value the parameterless constructor gives it.
            TranscriptionSearch data = new TranscriptionSearch();

            // IsStartElement first moves past whitespace, comments and processing instructions to
            // the next content node, then checks for an element. A reader left anywhere else, for
            // example on an end tag, is rejected with InvalidOperationException.
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

            // IsEmptyElement is captured before Read because Read moves the reader off this
            // element, and the flag would then describe the next node. For <TranscriptionSearch/>
            // the flag is true, Read steps past the self-closing tag, and the default instance is
            // returned with no end tag to consume. Read returning false at end of input also
            // returns the instance unfilled.
            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }

            // Each pass handles the node under the reader, and every branch moves the reader
            // forward. Known children are read through their end tags and unknown ones are skipped
            // as whole subtrees, so the first EndElement reached at this level is this element's
            // own end tag.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:

                        // Dispatch is on namespace URI first and local name second, so an element
                        // with a known name in an unexpected namespace falls to a default branch
                        // and is skipped. A switch on strings needs compile-time constants, so the
                        // NAMESPACE_ fields used as case labels are constants.
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {


                                    // Nested objects are read by the matching serializer, which
                                    // starts on this child's start tag and returns after its end
                                    // tag, leaving the reader on the next sibling. A repeated
                                    // element overwrites the earlier value, so the last occurrence
                                    // wins.
                                    case "AppointmentDate":
                                        data.AppointmentDate = await ((IXmlSerializer<DateRangeConstruct>)this).DeserializeAsync(xmlReader);
                                        break;

                                    case "DateDictated":
                                        data.DateDictated = await ((IXmlSerializer<DateRangeConstruct>)this).DeserializeAsync(xmlReader);
                                        break;

                                    case "Client":
                                        // Client, Clinician, Location, WorkType and
                                        // AdditionalAuthenticator all go through
                                        // ReadElementContentAsUri, the reading counterpart of the
                                        // ToString text written for them during serialization.
                                        data.Client = xmlReader.ReadElementContentAsUri();
                                        break;


                                    case "Clinician":
                                        data.Clinician = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "Patient":
                                        data.Patient = await ((IXmlSerializer<Patient>)this).DeserializeAsync(xmlReader);
                                        break;

                                    case "Location":
                                        data.Location = xmlReader.ReadElementContentAsUri();
                                        break;


                                    case "WorkType":
                                        data.WorkType = xmlReader.ReadElementContentAsUri();
                                        break;



                                    case "TID":
                                        data.TID = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "ReceiptCode":
                                        data.ReceiptCode = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "AdditionalAuthenticator":
                                        data.AdditionalAuthenticator = xmlReader.ReadElementContentAsUri();
                                        break;
                                    // Unrecognised names in the ShadowSync namespace are passed
                                    // over with SkipAsync, which moves past the whole element
                                    // including its children. XML carrying extra fields therefore
                                    // still reads, but those values are dropped.
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;
                            // Only Data is expected under the UserFields namespace; any other
                            // element there is skipped in the same way.
                            case NAMESPACE_UserFields:
                                switch (xmlReader.LocalName)
                                {
                                    case "Data":
                                        data.Data = await ((IXmlSerializer<UserFieldsConstruct>)this).DeserializeAsync(xmlReader);
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;
                            // Elements in any other namespace, including elements with no
                            // namespace, are skipped whole.
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }

                        break;
                    // Reaching an EndElement here means all children have been consumed, so it is
                    // this element's end tag. ReadEndElement consumes it and leaves the reader on
                    // the following node, which is where a parent's deserialization loop expects
                    // to continue.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    // Text, whitespace, comments and other non-element nodes between children are
                    // stepped over; on a node that is not an element, SkipAsync just advances to
                    // the next node.
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }

        }

        #endregion

        #region IXmlSerializer<TranscriptionTag> Implementation

        /// <summary> Serializes a <see cref="TranscriptionTag"/> instance to XML. </summary>
        /// <param name="element">Instance of <see cref="TranscriptionTag" /> to serialize.</param>
        /// <param name="xmlWriter">The XML writer that the serialization will write to.</param>
        /// <returns>A <see cref="Task"/> that will perform the serialization.</returns>
        async Task IXmlSerializer<TranscriptionTag>.SerializeAsync(TranscriptionTag element, XmlWriter xmlWriter)
        {
            #region Namespaces

            // TranscriptionTag uses only the ShadowSync namespace, so only that prefix is checked
            // and declared.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            #endregion

            #region Serialize Properties

            // Id is written from ToString and read back as a URI, while Name and Color are plain
            // strings; all three are written only when non-null.
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }


            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            }


            if (element.Color != null)
            {
                xmlWriter.WriteElementString("Color", NAMESPACE_ShadowSync, element.Color.RemoveInvalidXmlCharacters());
            }

            #endregion

            // always write a closing element to maintain xml formatting.
            xmlWriter.WriteEndElement();

        }

        /// <summary> Deserializes a <see cref="TranscriptionTag"/> instance from XML. </summary>
        /// <param name="xmlReader">The <see cref="XmlReader"/> to read from.</param>
        /// <returns>A <see cref="Task{TResult}"/> that will perform the deserialization.</returns>
        async Task<TranscriptionTag> IXmlSerializer<TranscriptionTag>.DeserializeAsync(XmlReader xmlReader)
        {
            // Missing Id, Name or Color elements leave the constructor defaults in place, and an
            // empty <TranscriptionTag/> returns the instance with all three unchanged.
            TranscriptionTag data = new TranscriptionTag();

            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:

                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {


                                    case "Id":
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        break;


                                    case "Name":
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "Color":
                                        data.Color = xmlReader.ReadElementContentAsString();
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;

                            // There is no UserFields branch here, so any element outside
                            // ShadowSync is skipped, including one named Data.
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }

                        break;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }

        }

        #endregion

        #region IXmlSerializer<CDAOptions> Implementation

        /// <summary> Serializes a <see cref="CDAOptions"/> instance to XML. </summary>
        /// <param name="element">Instance of <see cref="CDAOptions" /> to serialize.</param>
        /// <param name="xmlWriter">The XML writer that the serialization will write to.</param>
        /// <returns>A <see cref="Task"/> that will perform the serialization.</returns>
        async Task IXmlSerializer<CDAOptions>.SerializeAsync(CDAOptions element, XmlWriter xmlWriter)
        {
            #region Namespaces

            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            #endregion

            #region Serialize Properties

            // Version and MaximumDepth are nullable integers, written only when they have a value;
            // for MaximumDepth = 3 the element text is 3.
            if (element.Version.HasValue)
            {
                xmlWriter.WriteElementString("Version", NAMESPACE_ShadowSync, element.Version.Value.ToString());
            }


            if (element.MaximumDepth.HasValue)
            {
                xmlWriter.WriteElementString("MaximumDepth", NAMESPACE_ShadowSync, element.MaximumDepth.Value.ToString());
            }

            // "AvailableSections" is not a primitive!
            if (element.AvailableSections != null)
            {
                // AvailableSections is delegated to the internalSerializer8 field rather than to a
                // cast of this. Only the start tag is written here, so that serializer has to
                // write the closing tag of AvailableSections, and consume it on read, for the
                // surrounding element structure to stay balanced.
                xmlWriter.WriteStartElement("AvailableSections", NAMESPACE_ShadowSync);
                await internalSerializer8.SerializeAsync(element.AvailableSections, xmlWriter);
            }

            #endregion

            // always write a closing element to maintain xml formatting.
            xmlWriter.WriteEndElement();

        }

        /// <summary> Deserializes a <see cref="CDAOptions"/> instance from XML. </summary>
        /// <param name="xmlReader">The <see cref="XmlReader"/> to read from.</param>
        /// <returns>A <see cref="Task{TResult}"/> that will perform the deserialization.</returns>
        async Task<CDAOptions> IXmlSerializer<CDAOptions>.DeserializeAsync(XmlReader xmlReader)
        {
            CDAOptions data = new CDAOptions();

            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:

                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {


                                    case "Version":
                                        data.Version = xmlReader.ReadElementContentAsNullableInt32();
                                        break;


                                    case "MaximumDepth":
                                        data.MaximumDepth = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "AvailableSections":
                                        // The same internalSerializer8 instance reads the section
                                        // list back, so the write and read formats for
                                        // AvailableSections stay paired in one object.
                                        data.AvailableSections = await internalSerializer8.DeserializeAsync(xmlReader);
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;

                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }

                        break;
                    // Returning on this end tag is the loop's only exit, apart from the
                    // empty-element shortcut above and exceptions raised by the reader.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }

        }

        #endregion

        #region IXmlSerializer<WorkflowFolder> Implementation

        /// <summary> Serializes a <see cref="WorkflowFolder"/> instance to XML. </summary>
        /// <param name="element">Instance of <see cref="WorkflowFolder" /> to serialize.</param>
        /// <param name="xmlWriter">The XML writer that the serialization will write to.</param>
        /// <returns>A <see cref="Task"/> that will perform the serialization.</returns>
        async Task IXmlSerializer<WorkflowFolder>.SerializeAsync(WorkflowFolder element, XmlWriter xmlWriter)
        {
            #region Namespaces

            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            #endregion

            #region Serialize Properties

            // WorkflowFolder has only flat properties, so no nested serializer is involved; each
            // property maps to one child element.
            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            }


            // CanCompleteAll, IsEnabled and IsLocationBased are nullable booleans written through
            // Value.ToString only when set. A null value leaves the element out, and the property
            // stays at its default after a read.
            if (element.CanCompleteAll.HasValue)
            {
                xmlWriter.WriteElementString("CanCompleteAll", NAMESPACE_ShadowSync, element.CanCompleteAll.Value.ToString());
            }


            if (element.CompleteLabel != null)
            {
                xmlWriter.WriteElementString("CompleteLabel", NAMESPACE_ShadowSync, element.CompleteLabel.RemoveInvalidXmlCharacters());
            }


            if (element.IsEnabled.HasValue)
            {
                xmlWriter.WriteElementString("IsEnabled", NAMESPACE_ShadowSync, element.IsEnabled.Value.ToString());
            }


            if (element.IsLocationBased.HasValue)
            {
                xmlWriter.WriteElementString("IsLocationBased", NAMESPACE_ShadowSync, element.IsLocationBased.Value.ToString());
            }


            if (element.TranscriptionCount.HasValue)
            {
                xmlWriter.WriteElementString("TranscriptionCount", NAMESPACE_ShadowSync, element.TranscriptionCount.Value.ToString());
            }


            // BracketedFieldBehavior and Status are written as their ToString text and read back
            // as URIs, the same pairing used for Client in TranscriptionSearch.
            if ((null != element.BracketedFieldBehavior))
            {
                xmlWriter.WriteElementString("BracketedFieldBehavior", NAMESPACE_ShadowSync, element.BracketedFieldBehavior.ToString().RemoveInvalidXmlCharacters());
            }


            if ((null != element.Status))
            {
                xmlWriter.WriteElementString("Status", NAMESPACE_ShadowSync, element.Status.ToString().RemoveInvalidXmlCharacters());
            }

            #endregion

            // always write a closing element to maintain xml formatting.
            xmlWriter.WriteEndElement();

        }

        /// <summary> Deserializes a <see cref="WorkflowFolder"/> instance from XML. </summary>
        /// <param name="xmlReader">The <see cref="XmlReader"/> to read from.</param>
        /// <returns>A <see cref="Task{TResult}"/> that will perform the deserialization.</returns>
        async Task<WorkflowFolder> IXmlSerializer<WorkflowFolder>.DeserializeAsync(XmlReader xmlReader)
        {
            // Because elements are matched by name, they may arrive in any order, not only the
            // order SerializeAsync writes them in.
            WorkflowFolder data = new WorkflowFolder();

            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:

                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {


                                    case "Name":
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        break;


                                    case "CanCompleteAll":
                                        data.CanCompleteAll = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;


                                    case "CompleteLabel":
                                        data.CompleteLabel = xmlReader.ReadElementContentAsString();
                                        break;


                                    case "IsEnabled":
                                        data.IsEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;


                                    case "IsLocationBased":
                                        data.IsLocationBased = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;


                                    case "TranscriptionCount":
                                        data.TranscriptionCount = xmlReader.ReadElementContentAsNullableInt32();
                                        break;


                                    case "BracketedFieldBehavior":
                                        data.BracketedFieldBehavior = xmlReader.ReadElementContentAsUri();
                                        break;


                                    case "Status":
                                        data.Status = xmlReader.ReadElementContentAsUri();
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;

                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }

                        break;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }

        }

        #endregion

        #region IXmlSerializer<WorkItemLogEntry> Implementation

        /// <summary> Serializes a <see cref="WorkItemLogEntry"/> instance to XML. </summary>
        /// <param name="element">Instance of <see cref="WorkItemLogEntry" /> to serialize.</param>
        /// <param name="xmlWriter">The XML writer that the serialization will write to.</param>
        /// <returns>A <see cref="Task"/> that will perform the serialization.</returns>
        async Task IXmlSerializer<WorkItemLogEntry>.SerializeAsync(WorkItemLogEntry element, XmlWriter xmlWriter)
        {
            #region Namespaces

            // Only ShadowSync is declared here; the nested Name element below is also written in
            // that namespace.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            #endregion

            #region Serialize Properties

            // UserId is a nullable integer written only when set, and UserName and Initials are
            // strings written only when non-null.
            if (element.UserId.HasValue)
            {
                xmlWriter.WriteElementString("UserId", NAMESPACE_ShadowSync, element.UserId.Value.ToString());
            }


            if (element.UserName != null)
            {
                xmlWriter.WriteElementString("UserName", NAMESPACE_ShadowSync, element.UserName.RemoveInvalidXmlCharacters());
            }


            if (element.Initials != null)
            {
                xmlWriter.WriteElementString("Initials", NAMESPACE_ShadowSync, element.Initials.RemoveInvalidXmlCharacters());
            }

            // "Name" is not a primitive!
            if (element.Name != null)
            {
                // As with the other nested objects, only the Name start tag is written here; the
                // NameConstruct serializer writes its contents and its end tag.
                xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
            }

            #endregion

            // always write a closing element to maintain xml formatting.
            xmlWriter.WriteEndElement();

        }

        /// <summary> Deserializes a <see cref="WorkItemLogEntry"/> instance from XML. </summary>
        /// <param name="xmlReader">The <see cref="XmlReader"/> to read from.</param>
        /// <returns>A <see cref="Task{TResult}"/> that will perform the deserialization.</returns>
        async Task<WorkItemLogEntry> IXmlSerializer<WorkItemLogEntry>.DeserializeAsync(XmlReader xmlReader)
        {
            // An empty <WorkItemLogEntry/> yields this instance with all four properties left at
            // their defaults.
            WorkItemLogEntry data = new WorkItemLogEntry();

            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:

                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {


                                    case "UserId":
                                        data.UserId = xmlReader.ReadElementContentAsNullableInt32();
                                        break;


                                    case "UserName":
                                        data.UserName = xmlReader.ReadElementContentAsString();
                                        break;


                                    case "Initials":
                                        data.Initials = xmlReader.ReadElementContentAsString();
                                        break;

                                    // The NameConstruct serializer is entered on the Name start
                                    // tag and returns past its end tag, so the loop continues with
                                    // the next sibling of Name.
                                    case "Name":
                                        data.Name = await ((IXmlSerializer<NameConstruct>)this).DeserializeAsync(xmlReader);
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;

                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }

                        break;
                    // This end tag belongs to the WorkItemLogEntry element itself; consuming it
                    // hands the reader back to the caller, positioned after the entry.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }

        }

        #endregion

    }

}
