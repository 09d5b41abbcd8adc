/*
 * Converts client user settings, encounters, encounter targets, patient letters, feedback counts
 * and account links to and from XML, and writes transcription counts, in the NAMESPACE_ShadowSync
 * namespace. Each writer needs the element already opened; it declares the ShadowSync prefix if
 * none is in scope, writes a child per non-null value in fixed order, and closes it. Each reader
 * starts on the wrapper's start tag, fills a new object from known children in any order, skips
 * the rest, and stops past its end tag. A parent opens a nested element and hands it to another
 * serializer to finish.
 */
using Solridex.Core;
using System;
using System.Xml;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.Model.Serializers
{
    
    public partial class XmlModelObjectSerializer: IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<DateRangeConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>, IXmlSerializer<CDASection>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>, IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>, IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>, IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>, IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, IXmlSerializer<Program>, IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>, IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<ClientUserContactInfo>
    {
    
        // Writes the children of an element the caller has already opened with WriteStartElement,
        // and closes that element at the end, so the caller must not write its own end tag for it.
        // Unset values produce no child, so a settings object with only CanDictate set yields a
        // wrapper holding a single CanDictate child.
        async Task IXmlSerializer<ClientUserSettings>.SerializeAsync(ClientUserSettings element, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null when no prefix is bound to the namespace in the current
            // scope; the declaration is then added as an xmlns:ShadowSync attribute on the open
            // element. It has to come before any child is written, because attributes can only go
            // on a start tag that is still open; when an ancestor already declares the prefix,
            // nothing is repeated.
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            // Each nullable value is written only when it has one, as its ToString text, so a
            // SessionTimeout of 30 becomes a SessionTimeout child containing 30. A null value
            // writes nothing, and on reading the property keeps whatever a new ClientUserSettings
            // holds.
            if (element.SessionTimeout.HasValue)
            {
                xmlWriter.WriteElementString("SessionTimeout", NAMESPACE_ShadowSync, element.SessionTimeout.Value.ToString());
            }
            if (element.CanSaveMobilePassword.HasValue)
            {
                xmlWriter.WriteElementString("CanSaveMobilePassword", NAMESPACE_ShadowSync, element.CanSaveMobilePassword.Value.ToString());
            }
            if (element.CanResumeMobileSession.HasValue)
            {
                xmlWriter.WriteElementString("CanResumeMobileSession", NAMESPACE_ShadowSync, element.CanResumeMobileSession.Value.ToString());
            }
            if (element.CanSaveInSyncPassword.HasValue)
            {
                xmlWriter.WriteElementString("CanSaveInSyncPassword", NAMESPACE_ShadowSync, element.CanSaveInSyncPassword.Value.ToString());
            }
            if (element.CanDictate.HasValue)
            {
                xmlWriter.WriteElementString("CanDictate", NAMESPACE_ShadowSync, element.CanDictate.Value.ToString());
            }
            if (element.CanAccessSearchAll.HasValue)
            {
                xmlWriter.WriteElementString("CanAccessSearchAll", NAMESPACE_ShadowSync, element.CanAccessSearchAll.Value.ToString());
            }
            // PreferredTranscriptionFormat is tested against null rather than HasValue and written
            // as its ToString text passed through RemoveInvalidXmlCharacters; the reader parses it
            // back with ReadElementContentAsUri. Numeric and boolean values are written without
            // that call.
            if ((null != element.PreferredTranscriptionFormat))
            {
                xmlWriter.WriteElementString("PreferredTranscriptionFormat", NAMESPACE_ShadowSync, element.PreferredTranscriptionFormat.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.RequiresAdditionalSignature.HasValue)
            {
                xmlWriter.WriteElementString("RequiresAdditionalSignature", NAMESPACE_ShadowSync, element.RequiresAdditionalSignature.Value.ToString());
            }
            if (element.CanViewComments.HasValue)
            {
                xmlWriter.WriteElementString("CanViewComments", NAMESPACE_ShadowSync, element.CanViewComments.Value.ToString());
            }
            // An empty EmailVerificationPolicy is not null, so it is still written as an empty
            // element and reads back as an empty string, while a null one writes nothing and reads
            // back as the default.
            if ((element.EmailVerificationPolicy != null))
            {
                xmlWriter.WriteElementString("EmailVerificationPolicy", NAMESPACE_ShadowSync, element.EmailVerificationPolicy.RemoveInvalidXmlCharacters());
            }
            // Closes the element the caller opened; without this the next sibling the caller
            // writes would land inside this element.
            xmlWriter.WriteEndElement();
        }
        
        // Reads one wrapper element into a new ClientUserSettings. The reader must sit on the
        // wrapper's start tag, or before it with only whitespace or comments in between; on return
        // it sits just after the wrapper's end tag, so a calling loop can go straight on to the
        // next sibling.
        async Task<ClientUserSettings> IXmlSerializer<ClientUserSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            // Created before any checks so the empty-element path below can return it with every
            // property at its default.
            var data = new ClientUserSettings();
            // IsStartElement first moves past whitespace, comments and processing instructions,
            // then tests for a start tag; on any other node, such as text or an end tag, the
            // method throws InvalidOperationException.
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            // The flag has to be taken before Read, because Read moves to the next node and the
            // flag would then describe that node instead of the wrapper.
            var isEmptyElement = xmlReader.IsEmptyElement;
            // A self-closing wrapper has no end tag for the loop to find, so once Read steps past
            // it the new object is returned unchanged; Read returning false means the input ended,
            // and the same object is returned.
            if ((xmlReader.Read() == false || isEmptyElement))
            {
                return data;
            }
            // The loop has no exit condition of its own; it ends only by returning at the
            // wrapper's end tag or through an exception thrown by a read call.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            // Only children in NAMESPACE_ShadowSync are matched by name; a child
                            // with the same local name in any other namespace falls to the default
                            // branch and is skipped. The case label requires NAMESPACE_ShadowSync
                            // to be a compile-time constant.
                            switch (xmlReader.NamespaceURI)
                            {
                                case NAMESPACE_ShadowSync:
                                    {
                                        // Children are matched by name, so they may arrive in any
                                        // order; if the same name appears twice, the later value
                                        // overwrites the earlier one.
                                        switch (xmlReader.LocalName)
                                        {
                                            case "SessionTimeout":
                                                {
                                                    // Each read call in these cases must consume the
                                                    // whole child element, end tag included; otherwise
                                                    // the next pass would meet this child's end tag and
                                                    // return early as if it were the wrapper's.
                                                    data.SessionTimeout = xmlReader.ReadElementContentAsNullableInt32();
                                                    break;
                                                }
                                            case "CanSaveMobilePassword":
                                                {
                                                    // The boolean settings are assigned as nullable
                                                    // values, matching the HasValue checks on the
                                                    // writing side, so a flag absent from the XML stays
                                                    // at the default of a new ClientUserSettings.
                                                    data.CanSaveMobilePassword = xmlReader.ReadElementContentAsNullableBoolean();
                                                    break;
                                                }
                                            case "CanResumeMobileSession":
                                                {
                                                    data.CanResumeMobileSession = xmlReader.ReadElementContentAsNullableBoolean();
                                                    break;
                                                }
                                            case "CanSaveInSyncPassword":
                                                {
                                                    data.CanSaveInSyncPassword = xmlReader.ReadElementContentAsNullableBoolean();
                                                    break;
                                                }
                                            case "CanDictate":
                                                {
                                                    data.CanDictate = xmlReader.ReadElementContentAsNullableBoolean();
                                                    break;
                                                }
                                            case "CanAccessSearchAll":
                                                {
                                                    data.CanAccessSearchAll = xmlReader.ReadElementContentAsNullableBoolean();
                                                    break;
                                                }
                                            case "PreferredTranscriptionFormat":
                                                {
                                                    // The text written from
                                                    // PreferredTranscriptionFormat's ToString is parsed
                                                    // back here with ReadElementContentAsUri.
                                                    data.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();
                                                    break;
                                                }
                                            case "RequiresAdditionalSignature":
                                                {
                                                    data.RequiresAdditionalSignature = xmlReader.ReadElementContentAsNullableBoolean();
                                                    break;
                                                }
                                            case "CanViewComments":
                                                {
                                                    data.CanViewComments = xmlReader.ReadElementContentAsNullableBoolean();
                                                    break;
                                                }
                                            case "EmailVerificationPolicy":
                                                {
                                                    data.EmailVerificationPolicy = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            // Unknown children in the namespace are skipped whole,
                                            // with everything nested in them, so extra elements do
                                            // not stop the read.
                                            default:
                                                {
                                                    await xmlReader.SkipAsync();
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        await xmlReader.SkipAsync();
                                        break;
                                    }
                            }
                            break;
                        }
                    // Because every child element is consumed whole, the first end tag met at this
                    // level is the wrapper's own; ReadEndElement consumes it and leaves the reader
                    // on the following node for the caller.
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    // Text, whitespace, comments and any other non-element nodes between children
                    // are stepped over.
                    default:
                        {
                            await xmlReader.SkipAsync();
                            break;
                        }
                }
            }
        }
    
        // Writes an Encounter into an element the caller has opened: three identifier values as
        // text, an optional Target as a nested element, two dates handed to externalSerializer0,
        // then the free-text fields, closing the element at the end.
        async Task IXmlSerializer<Encounter>.SerializeAsync(Encounter element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            // Id, Type and Location are tested against null and written as ToString text through
            // RemoveInvalidXmlCharacters; the reader parses all three back with
            // ReadElementContentAsUri.
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.Type))
            {
                xmlWriter.WriteElementString("Type", NAMESPACE_ShadowSync, element.Type.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.Location))
            {
                xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
            }
            // The Target element is opened here but closed by the EncounterTarget serializer's
            // final WriteEndElement, so no end call follows. The cast is needed because the
            // interface methods are implemented explicitly and can only be called through the
            // interface type.
            if ((element.Target != null))
            {
                xmlWriter.WriteStartElement("Target", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<EncounterTarget>)(this)).SerializeAsync(element.Target, xmlWriter);
            }
            // Only the start tag is written here and no WriteEndElement follows, so finishing the
            // AdmitDate element is left to externalSerializer0, which receives the nullable
            // AdmitDate itself rather than its Value.
            if (element.AdmitDate.HasValue)
            {
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.AdmitDate, xmlWriter);
            }
            // DischargeDate goes through the same externalSerializer0 as AdmitDate; on reading,
            // only the element name tells the two dates apart.
            if (element.DischargeDate.HasValue)
            {
                xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.DischargeDate, xmlWriter);
            }
            // String fields are written through RemoveInvalidXmlCharacters, so the stored text is
            // whatever that call returns, and that is what a later read gives back.
            if ((element.Description != null))
            {
                xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
            }
            if ((element.OrderNumber != null))
            {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, element.OrderNumber.RemoveInvalidXmlCharacters());
            }
            // UserField1 to UserField5 are written as five separate siblings in numeric order,
            // each only when set; a null UserField2 simply leaves no UserField2 element, and the
            // reader keeps that property at its default.
            if ((element.UserField1 != null))
            {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_ShadowSync, element.UserField1.RemoveInvalidXmlCharacters());
            }
            if ((element.UserField2 != null))
            {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_ShadowSync, element.UserField2.RemoveInvalidXmlCharacters());
            }
            if ((element.UserField3 != null))
            {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_ShadowSync, element.UserField3.RemoveInvalidXmlCharacters());
            }
            if ((element.UserField4 != null))
            {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_ShadowSync, element.UserField4.RemoveInvalidXmlCharacters());
            }
            if ((element.UserField5 != null))
            {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_ShadowSync, element.UserField5.RemoveInvalidXmlCharacters());
            }
            // Closes the Encounter element; the nested Target and date elements must already have
            // been closed by the serializers they were passed to, or this call would close one of
            // them instead.
            xmlWriter.WriteEndElement();
        }
        
        // Reads an Encounter with the same wrapper handling as the ClientUserSettings reader;
        // Target, AdmitDate and DischargeDate are read by handing the reader, still on the child's
        // start tag, to another deserializer.
        async Task<Encounter> IXmlSerializer<Encounter>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new Encounter();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            var isEmptyElement = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false || isEmptyElement))
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            switch (xmlReader.NamespaceURI)
                            {
                                case NAMESPACE_ShadowSync:
                                    {
                                        switch (xmlReader.LocalName)
                                        {
                                            case "Id":
                                                {
                                                    data.Id = xmlReader.ReadElementContentAsUri();
                                                    break;
                                                }
                                            case "Type":
                                                {
                                                    data.Type = xmlReader.ReadElementContentAsUri();
                                                    break;
                                                }
                                            case "Location":
                                                {
                                                    data.Location = xmlReader.ReadElementContentAsUri();
                                                    break;
                                                }
                                            // The nested deserializer treats the Target element as
                                            // its wrapper, reads its children and consumes the
                                            // Target end tag, so when it returns this loop
                                            // continues at Target's next sibling. A self-closing
                                            // Target element gives an EncounterTarget with all
                                            // defaults rather than null.
                                            case "Target":
                                                {
                                                    data.Target = await ((IXmlSerializer<EncounterTarget>)(this)).DeserializeAsync(xmlReader);
                                                    break;
                                                }
                                            case "AdmitDate":
                                                {
                                                    // The result of externalSerializer0 is assigned
                                                    // directly to the nullable property; this loop needs
                                                    // that call to leave the reader past the date
                                                    // element's end tag.
                                                    data.AdmitDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                                    break;
                                                }
                                            case "DischargeDate":
                                                {
                                                    data.DischargeDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                                    break;
                                                }
                                            case "Description":
                                                {
                                                    // Description and OrderNumber, like the user fields
                                                    // below, are read as plain strings; an empty element
                                                    // gives an empty string rather than null.
                                                    data.Description = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            case "OrderNumber":
                                                {
                                                    data.OrderNumber = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            case "UserField1":
                                                {
                                                    data.UserField1 = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            case "UserField2":
                                                {
                                                    data.UserField2 = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            case "UserField3":
                                                {
                                                    data.UserField3 = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            case "UserField4":
                                                {
                                                    data.UserField4 = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            case "UserField5":
                                                {
                                                    data.UserField5 = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            default:
                                                {
                                                    // Any other child in the namespace is skipped with
                                                    // its whole subtree, since Encounter has no property
                                                    // to receive it.
                                                    await xmlReader.SkipAsync();
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        await xmlReader.SkipAsync();
                                        break;
                                    }
                            }
                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                            break;
                        }
                }
            }
        }
    
        // Writes an EncounterTarget into an element the caller has opened, and closes it. When
        // called from the Encounter writer for the Target element, the prefix check finds
        // ShadowSync already in scope from the Encounter element and adds nothing.
        async Task IXmlSerializer<EncounterTarget>.SerializeAsync(EncounterTarget element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            // Id is written as ToString text and read back with ReadElementContentAsUri, the same
            // way as the identifiers on Encounter.
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            // Code and Gender are plain strings; the writer puts Code before Name and Gender after
            // Birthdate, though the reader below accepts them in any order.
            if ((element.Code != null))
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
            }
            if ((element.Name != null))
            {
                // Name is opened here and left for the NameConstruct serializer, which this class
                // also implements, to complete; as with Target on Encounter, no end call follows
                // the nested write.
                xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<NameConstruct>)(this)).SerializeAsync(element.Name, xmlWriter);
            }
            if (element.Birthdate.HasValue)
            {
                xmlWriter.WriteStartElement("Birthdate", NAMESPACE_ShadowSync);
                // Birthdate is passed to externalSerializer0 as the whole nullable value, only
                // after HasValue has confirmed it is set.
                await externalSerializer0.SerializeAsync(element.Birthdate, xmlWriter);
            }
            if ((element.Gender != null))
            {
                xmlWriter.WriteElementString("Gender", NAMESPACE_ShadowSync, element.Gender.RemoveInvalidXmlCharacters());
            }
            xmlWriter.WriteEndElement();
        }
        
        // Reads an EncounterTarget. When called from the Encounter reader on a Target start tag,
        // it returns with the reader past the Target end tag, which is where that reader's loop
        // resumes.
        async Task<EncounterTarget> IXmlSerializer<EncounterTarget>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new EncounterTarget();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            var isEmptyElement = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false || isEmptyElement))
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            switch (xmlReader.NamespaceURI)
                            {
                                case NAMESPACE_ShadowSync:
                                    {
                                        switch (xmlReader.LocalName)
                                        {
                                            case "Id":
                                                {
                                                    data.Id = xmlReader.ReadElementContentAsUri();
                                                    break;
                                                }
                                            case "Code":
                                                {
                                                    data.Code = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            case "Name":
                                                {
                                                    // The NameConstruct deserializer takes over at the
                                                    // Name start tag; this loop resumes at whatever
                                                    // follows the Name element.
                                                    data.Name = await ((IXmlSerializer<NameConstruct>)(this)).DeserializeAsync(xmlReader);
                                                    break;
                                                }
                                            case "Birthdate":
                                                {
                                                    data.Birthdate = await externalSerializer0.DeserializeAsync(xmlReader);
                                                    break;
                                                }
                                            case "Gender":
                                                {
                                                    data.Gender = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            default:
                                                {
                                                    await xmlReader.SkipAsync();
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        await xmlReader.SkipAsync();
                                        break;
                                    }
                            }
                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            // ReadEndElement does not compare names, but a well-formed document
                            // ensures this end tag belongs to the wrapper whose start tag was
                            // checked at the top.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                            break;
                        }
                }
            }
        }
    
        // Writes a PatientLetter as up to three children, Id, Name and DocumentType, into an
        // element the caller opened, then closes it; a letter with every field null becomes an
        // empty wrapper carrying at most the namespace declaration.
        async Task IXmlSerializer<PatientLetter>.SerializeAsync(PatientLetter element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.Name != null))
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            }
            // DocumentType is tested against null and written through ToString, then parsed back
            // with ReadElementContentAsUri, while Name stays plain text.
            if ((null != element.DocumentType))
            {
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_ShadowSync, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
            }
            xmlWriter.WriteEndElement();
        }
        
        // Reads a PatientLetter; the reverse of the writer above, except that children may arrive
        // in any order and unknown ones are skipped.
        async Task<PatientLetter> IXmlSerializer<PatientLetter>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new PatientLetter();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            var isEmptyElement = xmlReader.IsEmptyElement;
            // For an empty wrapper, such as the one written for a letter with every field null,
            // this returns a PatientLetter with all properties at their defaults.
            if ((xmlReader.Read() == false || isEmptyElement))
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            switch (xmlReader.NamespaceURI)
                            {
                                case NAMESPACE_ShadowSync:
                                    {
                                        switch (xmlReader.LocalName)
                                        {
                                            case "Id":
                                                {
                                                    data.Id = xmlReader.ReadElementContentAsUri();
                                                    break;
                                                }
                                            case "Name":
                                                {
                                                    data.Name = xmlReader.ReadElementContentAsString();
                                                    break;
                                                }
                                            case "DocumentType":
                                                {
                                                    data.DocumentType = xmlReader.ReadElementContentAsUri();
                                                    break;
                                                }
                                            default:
                                                {
                                                    await xmlReader.SkipAsync();
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        await xmlReader.SkipAsync();
                                        break;
                                    }
                            }
                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                            break;
                        }
                }
            }
        }
    
        // Writes a FeedbackCount number between two dates that go to externalSerializer0, each
        // only when it has a value, and closes the element the caller opened.
        async Task IXmlSerializer<FeedbackCounts>.SerializeAsync(FeedbackCounts element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.LastChecked.HasValue)
            {
                // LastChecked is opened here and handed whole, as a nullable, to
                // externalSerializer0; this method writes no end tag for it, so that call must
                // close it before FeedbackCount is written, or FeedbackCount would end up nested
                // inside it.
                xmlWriter.WriteStartElement("LastChecked", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.LastChecked, xmlWriter);
            }
            if (element.FeedbackCount.HasValue)
            {
                // FeedbackCount is written as its plain integer text, so a count of 12 becomes a
                // FeedbackCount child containing 12, and it is read back with
                // ReadElementContentAsNullableInt32.
                xmlWriter.WriteElementString("FeedbackCount", NAMESPACE_ShadowSync, element.FeedbackCount.Value.ToString());
            }
            if (element.NewestItemDate.HasValue)
            {
                xmlWriter.WriteStartElement("NewestItemDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.NewestItemDate, xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }
        
        // Reads FeedbackCounts; the two dates come from externalSerializer0 and the count from
        // ReadElementContentAsNullableInt32, so an absent child leaves its property at the default
        // of a new FeedbackCounts.
        async Task<FeedbackCounts> IXmlSerializer<FeedbackCounts>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new FeedbackCounts();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            var isEmptyElement = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false || isEmptyElement))
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            switch (xmlReader.NamespaceURI)
                            {
                                case NAMESPACE_ShadowSync:
                                    {
                                        switch (xmlReader.LocalName)
                                        {
                                            case "LastChecked":
                                                {
                                                    // Both date cases hand over the reader while it sits
                                                    // on the date element's start tag; the same
                                                    // externalSerializer0 reads either one, and only the
                                                    // case label decides which property receives the
                                                    // result.
                                                    data.LastChecked = await externalSerializer0.DeserializeAsync(xmlReader);
                                                    break;
                                                }
                                            case "FeedbackCount":
                                                {
                                                    data.FeedbackCount = xmlReader.ReadElementContentAsNullableInt32();
                                                    break;
                                                }
                                            case "NewestItemDate":
                                                {
                                                    data.NewestItemDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                                    break;
                                                }
                                            default:
                                                {
                                                    await xmlReader.SkipAsync();
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        await xmlReader.SkipAsync();
                                        break;
                                    }
                            }
                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                            break;
                        }
                }
            }
        }
    
        // Writes an AccountLink as a Source and a Target child, each tested against null and
        // written as ToString text through RemoveInvalidXmlCharacters, then closes the element the
        // caller opened.
        async Task IXmlSerializer<AccountLink>.SerializeAsync(AccountLink element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if ((null != element.Source))
            {
                xmlWriter.WriteElementString("Source", NAMESPACE_ShadowSync, element.Source.ToString().RemoveInvalidXmlCharacters());
            }
            // This Target is a single text value, unlike the nested Target element of Encounter;
            // the two never meet, because each reader only matches children directly inside its
            // own wrapper.
            if ((null != element.Target))
            {
                xmlWriter.WriteElementString("Target", NAMESPACE_ShadowSync, element.Target.ToString().RemoveInvalidXmlCharacters());
            }
            xmlWriter.WriteEndElement();
        }
        
        // Reads an AccountLink back; Source and Target are both parsed with
        // ReadElementContentAsUri, and a missing one stays at the default of a new AccountLink.
        async Task<AccountLink> IXmlSerializer<AccountLink>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new AccountLink();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            var isEmptyElement = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false || isEmptyElement))
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            switch (xmlReader.NamespaceURI)
                            {
                                case NAMESPACE_ShadowSync:
                                    {
                                        switch (xmlReader.LocalName)
                                        {
                                            case "Source":
                                                {
                                                    data.Source = xmlReader.ReadElementContentAsUri();
                                                    break;
                                                }
                                            case "Target":
                                                {
                                                    data.Target = xmlReader.ReadElementContentAsUri();
                                                    break;
                                                }
                                            default:
                                                {
                                                    await xmlReader.SkipAsync();
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        await xmlReader.SkipAsync();
                                        break;
                                    }
                            }
                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                            break;
                        }
                }
            }
        }
    
        // Writes TranscriptionCounts into an element the caller opened: the UseAAMT and UseQT
        // flags, CharacterCountType as text, then CharactersPerUnit and three pairs of line and
        // character counts, each only when set, and finally closes the element.
        async Task IXmlSerializer<TranscriptionCounts>.SerializeAsync(TranscriptionCounts element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.UseAAMT.HasValue)
            {
                xmlWriter.WriteElementString("UseAAMT", NAMESPACE_ShadowSync, element.UseAAMT.Value.ToString());
            }
            if (element.UseQT.HasValue)
            {
                xmlWriter.WriteElementString("UseQT", NAMESPACE_ShadowSync, element.UseQT.Value.ToString());
            }
            // CharacterCountType is tested against null instead of HasValue, and it is the only
            // value of this type passed through RemoveInvalidXmlCharacters.
            if ((null != element.CharacterCountType))
            {
                xmlWriter.WriteElementString("CharacterCountType", NAMESPACE_ShadowSync, element.CharacterCountType.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.CharactersPerUnit.HasValue)
            {
                // The numeric counts are written as their ToString text with no filtering; a count
                // of zero is still written, since only a missing value is left out.
                xmlWriter.WriteElementString("CharactersPerUnit", NAMESPACE_ShadowSync, element.CharactersPerUnit.Value.ToString());
            }
            if (element.TotalLineCount.HasValue)
            {
                xmlWriter.WriteElementString("TotalLineCount", NAMESPACE_ShadowSync, element.TotalLineCount.Value.ToString());
            }
            if (element.TotalCharacterCount.HasValue)
            {
                xmlWriter.WriteElementString("TotalCharacterCount", NAMESPACE_ShadowSync, element.TotalCharacterCount.Value.ToString());
            }
            if (element.StandardLineCount.HasValue)
            {
                // The standard and QT counts are written as separate line and character pairs,
                // each as stored; nothing here relates them to the totals above or to
                // CharactersPerUnit.
                xmlWriter.WriteElementString("StandardLineCount", NAMESPACE_ShadowSync, element.StandardLineCount.Value.ToString());
            }
            if (element.StandardCharacterCount.HasValue)
            {
                xmlWriter.WriteElementString("StandardCharacterCount", NAMESPACE_ShadowSync, element.StandardCharacterCount.Value.ToString());
            }
            if (element.QTLineCount.HasValue)
            {
                xmlWriter.WriteElementString("QTLineCount", NAMESPACE_ShadowSync, element.QTLineCount.Value.ToString());
            }
            if (element.QTCharacterCount.HasValue)
            {
                xmlWriter.WriteElementString("QTCharacterCount", NAMESPACE_ShadowSync, element.QTCharacterCount.Value.ToString());
            }
            // Closes the TranscriptionCounts element the caller opened, so the caller must not
            // write a second end tag for it.
            xmlWriter.WriteEndElement();
        }
    }
}
