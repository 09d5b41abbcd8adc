/*
 * Converts several model objects to and from child elements in the ShadowSync XML namespace, as
 * one part of a serializer class that implements IXmlSerializer<T> for many model types. Each
 * SerializeAsync here writes into an element its caller has already opened: it declares the
 * namespace prefix if it is not yet in scope, writes child elements for the properties (mostly
 * skipping null ones), and closes the caller's element with WriteEndElement. Each DeserializeAsync
 * here expects the reader on the object's start tag, reads the children in any order, fills the
 * matching properties, skips anything it does not recognise, and consumes the end tag before
 * returning. Nested values are handed to externalSerializer3 and externalSerializer4, so those
 * must leave the writer and reader where this same open/close convention expects them.
 */
namespace Solridex.ShadowSync.Model.Serializers
{
    using System;
    using System.Threading.Tasks;
    using System.Xml;
    using Solridex.Core;

    public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<DateRangeConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>, IXmlSerializer<CDASection>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>, IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>, IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>, IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>, IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, IXmlSerializer<Program>, IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>, IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<ClientUserContactInfo>
    {
        // Reads a contact-info element whose children are Email, Phone1 and Phone2 in the
        // ShadowSync namespace, in any order. It returns with the reader positioned just past the
        // element's end tag. This lets a parent deserializer call it and then carry on with the
        // next sibling.
        async Task<CompanyUserContactInfo> IXmlSerializer<CompanyUserContactInfo>.DeserializeAsync(XmlReader xmlReader)
        {
            // Created before any checks, so an empty or truncated element still yields an object
            // whose properties keep their constructor defaults.
            CompanyUserContactInfo data = new CompanyUserContactInfo();

            // IsStartElement first moves past whitespace, comments and processing instructions. It
            // returns false if the next content node is not a start tag, such as an end tag or
            // text, and that case throws here.
            if (xmlReader.IsStartElement() == false)
            {
                throw new InvalidOperationException();
            }

            // Captured before Read, because Read moves the reader off this element and
            // IsEmptyElement would then describe a different node.
            Boolean isEmptyElement = xmlReader.IsEmptyElement;

            // For "<Info/>" isEmptyElement is true, and Read has already stepped past the whole
            // element, so the defaults are returned with nothing left to consume. If Read returns
            // false, the input has ended.
            if (xmlReader.Read() == false || isEmptyElement)
            {
                return data;
            }

            // Each pass handles the current node and then either returns, restarts after a
            // consumed child (continue), or skips the node at the bottom of the loop.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        { string namespaceUri = xmlReader.NamespaceURI;
                          // Children in any other namespace fall through to the skip below, even
                          // when their local name matches a known property.
                          if (namespaceUri == NAMESPACE_ShadowSync) { string localName = xmlReader.LocalName;
                                                                      switch (localName) {
                                                                            case "Email":
                                                                                // ReadElementContentAsString consumes the start tag,
                                                                                // the text and the end tag, leaving the reader on
                                                                                // the following node. If Email appears twice, the
                                                                                // later value overwrites the earlier one.
                                                                                data.Email = xmlReader.ReadElementContentAsString();
                                                                                // This continue targets the while loop, not the
                                                                                // switch. It matters because falling through to
                                                                                // SkipAsync would discard the sibling node that
                                                                                // follows the element just read.
                                                                                continue;
                                                                            case "Phone1":
                                                                                data.Phone1 = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                            case "Phone2":
                                                                                data.Phone2 = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                           // An unknown name breaks out of both switches and
                                                                           // reaches SkipAsync, so extra or newer elements are
                                                                           // ignored instead of causing an error.
                                                                           default: break; } }
                        
                            break; }
                    case XmlNodeType.EndElement:
                        // The only end tag reached at this depth is the contact-info element's
                        // own, because children are consumed or skipped whole. Consuming it here
                        // hands the caller a reader already past this object.
                        xmlReader.ReadEndElement();
                        return data;
                }

                // On an element, this skips the entire subtree. On whitespace, text or a comment
                // between children, it advances a single node.
                await xmlReader.SkipAsync();
            }
        }

        // Precondition: the caller has written the DocumentType start tag and the writer can still
        // accept attributes. The method writes the children and closes that start tag itself at
        // the end.
        async Task IXmlSerializer<DocumentType>.SerializeAsync(DocumentType element, XmlWriter xmlWriter)
        {
            // Add namespace declarations
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                // This declares xmlns:ShadowSync on the caller's element only when no ancestor has
                // already declared it, which avoids a repeated declaration on nested objects. It
                // must come before any child element, because attributes cannot be written once
                // content has started.
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            // Write properties
            if (element.Id != null)
            {
                // Null properties are left out entirely rather than written empty. On reading, a
                // missing element leaves the default value, so null survives a round trip. Id is
                // written through ToString and read back with ReadElementContentAsUri.
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }

            if (element.Code != null)
            {
                // Code travels under the element name ShortName and is read back into Code by the
                // matching case in DeserializeAsync. Renaming either side alone would lose the
                // value.
                xmlWriter.WriteElementString("ShortName", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.Code));
            }

            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.Name));
            }

            if (element.DictationId != null)
            {
                xmlWriter.WriteElementString("DictationId", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.DictationId));
            }

            if (element.ClientCode != null)
            {
                xmlWriter.WriteElementString("ClientCode", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.ClientCode));
            }

            if (element.DocumentId != null)
            {
                // Value.ToString on the nullable number is written without
                // RemoveInvalidXmlCharacters, unlike the string properties. It is read back with
                // ReadElementContentAsNullableInt32.
                xmlWriter.WriteElementString("DocumentId", NAMESPACE_ShadowSync, element.DocumentId.Value.ToString());
            }

            if (element.InTouchId != null)
            {
                xmlWriter.WriteElementString("InTouchId", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.InTouchId));
            }

            if (element.EmulationPromptType != null)
            {
                // The nested element is opened here and its content is written by
                // externalSerializer3. If that serializer does not close the element, the
                // WriteEndElement below closes EmulationPromptType instead of DocumentType, and
                // the output nesting shifts.
                xmlWriter.WriteStartElement("EmulationPromptType", NAMESPACE_ShadowSync);
                await externalSerializer3.SerializeAsync(element.EmulationPromptType, xmlWriter);
            }
            // Closes the DocumentType element that the caller opened, leaving the writer at the
            // caller's level for the next sibling.
            xmlWriter.WriteEndElement();
        }

        // Mirrors the contact-info reader above for DocumentType. It maps ShortName to Code, Id to
        // a Uri, DocumentId to a nullable Int32, and hands EmulationPromptType to
        // externalSerializer3.
        async Task<DocumentType> IXmlSerializer<DocumentType>.DeserializeAsync(XmlReader xmlReader)
        {
            DocumentType data = new DocumentType();

            if (xmlReader.IsStartElement() == false)
            {
                throw new InvalidOperationException();
            }

            Boolean isEmptyElement = xmlReader.IsEmptyElement;

            // An empty "<DocumentType/>" returns an object with no properties set, matching what
            // SerializeAsync produces when every property is null.
            if (xmlReader.Read() == false || isEmptyElement)
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        { string namespaceUri = xmlReader.NamespaceURI;
                          if (namespaceUri == NAMESPACE_ShadowSync) { string localName = xmlReader.LocalName;
                                                                      switch (localName) {
                                                                            case "Id":
                                                                                // The element's text is parsed as a Uri, mirroring
                                                                                // the Id.ToString() written on the serializing side.
                                                                                data.Id = xmlReader.ReadElementContentAsUri();
                                                                                continue;
                                                                            case "ShortName":
                                                                                // The element is named ShortName but fills Code,
                                                                                // keeping the reader in step with the name the
                                                                                // serializer writes.
                                                                                data.Code = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                            case "Name":
                                                                                data.Name = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                            case "DictationId":
                                                                                data.DictationId = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                            case "ClientCode":
                                                                                data.ClientCode = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                            case "DocumentId":
                                                                                // This reads DocumentId through the nullable Int32
                                                                                // reader, the counterpart of the Value.ToString()
                                                                                // written during serialization.
                                                                                data.DocumentId = xmlReader.ReadElementContentAsNullableInt32();
                                                                                continue;
                                                                            case "InTouchId":
                                                                                data.InTouchId = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                            case "EmulationPromptType":
                                                                                // The nested reader receives the reader on the
                                                                                // EmulationPromptType start tag. The continue that
                                                                                // follows assumes it returns with the reader past
                                                                                // that element's end tag, as the deserializers in
                                                                                // this file do, so that the next sibling is not
                                                                                // skipped.
                                                                                data.EmulationPromptType = await externalSerializer3.DeserializeAsync(xmlReader);
                                                                                continue;
                                                                           default: break; } }
                        
                            break; }
                    case XmlNodeType.EndElement:
                        // Consumes the DocumentType end tag, so the caller's loop resumes on the
                        // node after this object.
                        xmlReader.ReadEndElement();
                        return data;
                }

                // Unrecognised or foreign-namespace children, and the whitespace between elements,
                // are passed over here one node or one subtree at a time.
                await xmlReader.SkipAsync();
            }
        }

        // Writes a Location into the element the caller opened, using the same contract as the
        // DocumentType writer: a namespace declaration if needed, one child per non-null property,
        // then the closing tag. There are no nested objects, so no delegate is involved.
        async Task IXmlSerializer<Location>.SerializeAsync(Location element, XmlWriter xmlWriter)
        {
            // Add namespace declarations
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                // Only added when the prefix is not yet bound by an enclosing element, and it must
                // be written before the first child element.
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            // Write properties
            if (element.Id != null)
            {
                // Id goes out as its ToString text with invalid XML characters removed, and comes
                // back through ReadElementContentAsUri.
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }

            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.Name));
            }

            if (element.Code != null)
            {
                // Unlike DocumentType, Location keeps the element name Code for its Code property,
                // so the two types do not share a mapping.
                xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.Code));
            }

            if (element.LocationId != null)
            {
                // LocationId is numeric and is written with Value.ToString() without character
                // filtering. It is read back as a nullable Int32.
                xmlWriter.WriteElementString("LocationId", NAMESPACE_ShadowSync, element.LocationId.Value.ToString());
            }

            if (element.InTouchId != null)
            {
                xmlWriter.WriteElementString("InTouchId", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.InTouchId));
            }

            if (element.ClientCode != null)
            {
                xmlWriter.WriteElementString("ClientCode", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.ClientCode));
            }

            if (element.DictationId != null)
            {
                xmlWriter.WriteElementString("DictationId", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.DictationId));
            }

            // Closes the caller's Location start tag. Callers must not close it again.
            xmlWriter.WriteEndElement();
        }

        // Reads a Location element using the same loop as the other readers. The children may come
        // in any order, unknown ones are skipped, and the reader ends past the closing tag.
        async Task<Location> IXmlSerializer<Location>.DeserializeAsync(XmlReader xmlReader)
        {
            Location data = new Location();

            if (xmlReader.IsStartElement() == false)
            {
                throw new InvalidOperationException();
            }

            Boolean isEmptyElement = xmlReader.IsEmptyElement;

            // The flag from the line above decides the empty case, because after Read the reader
            // already sits beyond "<Location/>".
            if (xmlReader.Read() == false || isEmptyElement)
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        { string namespaceUri = xmlReader.NamespaceURI;
                          if (namespaceUri == NAMESPACE_ShadowSync) { string localName = xmlReader.LocalName;
                                                                      switch (localName) {
                                                                            case "Id":
                                                                                // The Id text is parsed as a Uri, matching the
                                                                                // string form written by SerializeAsync.
                                                                                data.Id = xmlReader.ReadElementContentAsUri();
                                                                                continue;
                                                                            case "Name":
                                                                                data.Name = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                            case "Code":
                                                                                data.Code = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                            case "LocationId":
                                                                                // LocationId is read through the nullable Int32
                                                                                // reader.
                                                                                data.LocationId = xmlReader.ReadElementContentAsNullableInt32();
                                                                                continue;
                                                                            case "InTouchId":
                                                                                data.InTouchId = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                            case "ClientCode":
                                                                                data.ClientCode = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                            case "DictationId":
                                                                                // When DictationId appears more than once, the last
                                                                                // value read is the one kept, because each read
                                                                                // overwrites the property.
                                                                                data.DictationId = xmlReader.ReadElementContentAsString();
                                                                                continue;
                                                                           // Any other local name falls through to the skip at
                                                                           // the bottom of the loop.
                                                                           default: break; } }
                        
                            break; }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // This consumes only the Location end tag. Nested child end tags never
                        // reach this case, because each child is read or skipped as a whole.
                        return data;
                }

                // Advances past nodes that match no case, which prevents the loop from revisiting
                // the same node forever.
                await xmlReader.SkipAsync();
            }
        }

        // Writes an Emulation into the element the caller opened. The key-mapping strings are
        // filtered through RemoveInvalidXmlCharacters, and the nullable flags and numbers are
        // written with Value.ToString(). The nested DefaultRecordingMethod is handed to
        // externalSerializer4, and the method ends by closing the caller's element.
        async Task IXmlSerializer<Emulation>.SerializeAsync(Emulation element, XmlWriter xmlWriter)
        {
            // Add namespace declarations
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                // Declares the ShadowSync prefix on the Emulation element itself when no ancestor
                // has bound it, before any of the many child elements are written.
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            // Write properties
            if (element.EmulationId != null)
            {
                // EmulationId is skipped when null and otherwise written as the text of its
                // underlying value.
                xmlWriter.WriteElementString("EmulationId", NAMESPACE_ShadowSync, element.EmulationId.Value.ToString());
            }

            if (element.Description != null)
            {
                // Free-text properties have characters that XML cannot represent removed first, so
                // WriteElementString does not fail on them.
                xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.Description));
            }

            if (element.KeyHearInfo != null)
            {
                // From here the Key* properties follow the same pattern: each is written only when
                // not null, with the name of the element matching the name of the property.
                xmlWriter.WriteElementString("KeyHearInfo", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyHearInfo));
            }

            if (element.KeyRecord != null)
            {
                xmlWriter.WriteElementString("KeyRecord", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyRecord));
            }

            if (element.KeyPlay != null)
            {
                xmlWriter.WriteElementString("KeyPlay", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyPlay));
            }

            if (element.KeyStop != null)
            {
                xmlWriter.WriteElementString("KeyStop", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyStop));
            }

            if (element.KeyRewind != null)
            {
                xmlWriter.WriteElementString("KeyRewind", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyRewind));
            }

            if (element.KeyFastForward != null)
            {
                xmlWriter.WriteElementString("KeyFastForward", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyFastForward));
            }

            if (element.KeyInsert != null)
            {
                xmlWriter.WriteElementString("KeyInsert", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyInsert));
            }

            if (element.KeyToStart != null)
            {
                xmlWriter.WriteElementString("KeyToStart", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyToStart));
            }

            if (element.KeyToEnd != null)
            {
                xmlWriter.WriteElementString("KeyToEnd", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyToEnd));
            }

            if (element.KeyHelp != null)
            {
                xmlWriter.WriteElementString("KeyHelp", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyHelp));
            }

            if (element.KeyCancel != null)
            {
                xmlWriter.WriteElementString("KeyCancel", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyCancel));
            }

            if (element.KeyDone != null)
            {
                xmlWriter.WriteElementString("KeyDone", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyDone));
            }

            if (element.KeyCommand != null)
            {
                xmlWriter.WriteElementString("KeyCommand", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyCommand));
            }

            if (element.KeyA != null)
            {
                xmlWriter.WriteElementString("KeyA", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyA));
            }

            if (element.KeyB != null)
            {
                xmlWriter.WriteElementString("KeyB", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyB));
            }

            if (element.KeyC != null)
            {
                xmlWriter.WriteElementString("KeyC", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyC));
            }

            if (element.KeyD != null)
            {
                xmlWriter.WriteElementString("KeyD", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyD));
            }

            if (element.KeyInsertMode != null)
            {
                xmlWriter.WriteElementString("KeyInsertMode", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyInsertMode));
            }

            if (element.KeyOverwrite != null)
            {
                xmlWriter.WriteElementString("KeyOverwrite", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyOverwrite));
            }

            if (element.KeyPending != null)
            {
                xmlWriter.WriteElementString("KeyPending", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyPending));
            }

            if (element.KeyNextPatient != null)
            {
                xmlWriter.WriteElementString("KeyNextPatient", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyNextPatient));
            }

            if (element.UseWorkType != null)
            {
                // The flag is written as Value.ToString() of the underlying value. A null flag is
                // not written at all, rather than written as false.
                xmlWriter.WriteElementString("UseWorkType", NAMESPACE_ShadowSync, element.UseWorkType.Value.ToString());
            }

            if (element.UsePatientID != null)
            {
                xmlWriter.WriteElementString("UsePatientID", NAMESPACE_ShadowSync, element.UsePatientID.Value.ToString());
            }

            if (element.RequireWorkType != null)
            {
                xmlWriter.WriteElementString("RequireWorkType", NAMESPACE_ShadowSync, element.RequireWorkType.Value.ToString());
            }

            if (element.ExtraPrompt != null)
            {
                // ExtraPrompt and ExtraPromptTag are separate strings, and each is filtered and
                // written only when it is set.
                xmlWriter.WriteElementString("ExtraPrompt", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.ExtraPrompt));
            }

            if (element.ExtraPromptTag != null)
            {
                xmlWriter.WriteElementString("ExtraPromptTag", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.ExtraPromptTag));
            }

            if (element.UseLocation != null)
            {
                xmlWriter.WriteElementString("UseLocation", NAMESPACE_ShadowSync, element.UseLocation.Value.ToString());
            }

            if (element.IsDictationReviewEnabled != null)
            {
                xmlWriter.WriteElementString("IsDictationReviewEnabled", NAMESPACE_ShadowSync, element.IsDictationReviewEnabled.Value.ToString());
            }

            if (element.WorkTypeSort != null)
            {
                // The Sort values are written as their ToString text with no character filtering,
                // like the other non-string values.
                xmlWriter.WriteElementString("WorkTypeSort", NAMESPACE_ShadowSync, element.WorkTypeSort.Value.ToString());
            }

            if (element.LocationSort != null)
            {
                xmlWriter.WriteElementString("LocationSort", NAMESPACE_ShadowSync, element.LocationSort.Value.ToString());
            }

            if (element.PatientIDSort != null)
            {
                xmlWriter.WriteElementString("PatientIDSort", NAMESPACE_ShadowSync, element.PatientIDSort.Value.ToString());
            }

            if (element.ExtraPromptSort != null)
            {
                xmlWriter.WriteElementString("ExtraPromptSort", NAMESPACE_ShadowSync, element.ExtraPromptSort.Value.ToString());
            }

            // Unlike every other property here, DefaultRecordingMethod has no null check. Its
            // element is always opened, and its content and closing are left to
            // externalSerializer4.
            xmlWriter.WriteStartElement("DefaultRecordingMethod", NAMESPACE_ShadowSync);
            // The writer's position after this call decides where the later properties land. If
            // the delegate does not close DefaultRecordingMethod, the later properties end up
            // inside it, and the final WriteEndElement closes the wrong element.
            await externalSerializer4.SerializeAsync(element.DefaultRecordingMethod, xmlWriter);

            if (element.MenuDelaySeconds != null)
            {
                // MenuDelaySeconds is written as plain numeric text and is left out when null.
                xmlWriter.WriteElementString("MenuDelaySeconds", NAMESPACE_ShadowSync, element.MenuDelaySeconds.Value.ToString());
            }

            if (element.IsMenuBeepEnabled != null)
            {
                xmlWriter.WriteElementString("IsMenuBeepEnabled", NAMESPACE_ShadowSync, element.IsMenuBeepEnabled.Value.ToString());
            }

            if (element.KeyContinuousRewind != null)
            {
                // Continuous rewind and fast-forward keys are strings like the other Key*
                // properties, so they are filtered before being written.
                xmlWriter.WriteElementString("KeyContinuousRewind", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyContinuousRewind));
            }

            if (element.KeyContinuousFastForward != null)
            {
                xmlWriter.WriteElementString("KeyContinuousFastForward", NAMESPACE_ShadowSync, StringExtensions.RemoveInvalidXmlCharacters(element.KeyContinuousFastForward));
            }

            if (element.RewindSeconds != null)
            {
                // RewindSeconds and FastForwardSeconds are written as their value's ToString text
                // and are left out when null.
                xmlWriter.WriteElementString("RewindSeconds", NAMESPACE_ShadowSync, element.RewindSeconds.Value.ToString());
            }

            if (element.FastForwardSeconds != null)
            {
                xmlWriter.WriteElementString("FastForwardSeconds", NAMESPACE_ShadowSync, element.FastForwardSeconds.Value.ToString());
            }

            if (element.IsMenuEnabled != null)
            {
                // The remaining flags follow the same pattern as the earlier ones: they are
                // written only when they have a value.
                xmlWriter.WriteElementString("IsMenuEnabled", NAMESPACE_ShadowSync, element.IsMenuEnabled.Value.ToString());
            }

            if (element.IsStopPromptEnabled != null)
            {
                xmlWriter.WriteElementString("IsStopPromptEnabled", NAMESPACE_ShadowSync, element.IsStopPromptEnabled.Value.ToString());
            }
            // Closes the Emulation element that the caller opened. This is correct only if the
            // nested DefaultRecordingMethod element was already closed.
            xmlWriter.WriteEndElement();
        }
    }
}
