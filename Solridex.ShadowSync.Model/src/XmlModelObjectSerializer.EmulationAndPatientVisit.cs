/*
 * Maps Emulation, EmulationPrompt and PatientVisit model objects to and from XML elements in the
 * ShadowSync namespace, as explicit IXmlSerializer<T> implementations on XmlModelObjectSerializer.
 * Each serializer writes one child element for each non-null property, in a fixed order, inside an
 * element its caller has already started. It first declares the ShadowSync prefix there if that
 * namespace is not yet in scope. Each deserializer starts on the object's start tag and walks its
 * children in any order, assigning recognised ShadowSync elements to a new object and skipping all
 * other nodes. It then consumes the end tag and returns. AppointmentDate, AdmitDate,
 * DischargeDate, DefaultRecordingMethod and EmulationPromptType values are handed to the
 * externalSerializer0, 4 and 5 fields in both directions, on the same reader or writer, so the
 * nested call picks up at the current position.
 */
using System;
using Solridex.Core;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Concurrent;
using System.Threading.Tasks;
namespace Solridex.ShadowSync.Model.Serializers
{
    #region XmlSerializers

    /// <summary>
    /// Class used to serialize the model object types.
    /// </summary>
    public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<DateRangeConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>, IXmlSerializer<CDASection>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>, IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>, IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>, IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>, IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, IXmlSerializer<Program>, IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>, IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<ClientUserContactInfo>
    {
        // Because this is an explicit implementation, it can be reached only through an
        // IXmlSerializer<Emulation> reference, not through a plain XmlModelObjectSerializer
        // variable. It mixes synchronous reads with SkipAsync and a nested DeserializeAsync on one
        // reader. SkipAsync throws InvalidOperationException unless the XmlReader was created with
        // XmlReaderSettings.Async set to true, so callers must pass such a reader. On return the
        // reader rests on the node after Emulation's end tag, the same place ReadElementContentAs*
        // calls leave it, so a parent deserializer can keep looping from there.
        async Task<Emulation> IXmlSerializer<Emulation>.DeserializeAsync(XmlReader xmlReader)
        {
            // Properties whose elements never appear keep whatever the Emulation constructor gives
            // them. The IsStartElement check below calls MoveToContent first, so leading
            // whitespace, comments or an XML declaration are stepped over. If the reader then
            // rests on anything but a start tag, such as an end tag or text,
            // InvalidOperationException is thrown before any of Emulation's content is read.
            Emulation data = new Emulation();

            // xmlReader is currently on the Start element.
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

            // If the XmlReader is an empty element, then we are done.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // IsEmptyElement has to be captured before Read, because Read moves the reader off the
            // start tag and the property would then describe the next node. For <Emulation/>, Read
            // steps past the whole element and there is no end tag to consume, so the new object
            // returns at once. For <Emulation></Emulation>, Read lands on the end tag and the
            // EndElement case below consumes it. A false Read means the input ended.
            if (!xmlReader.Read() || isEmptyElement) return data;

            // The loop leaves only by returning from the EndElement case or by an exception, since
            // nothing here catches exceptions. Child order is free, and a repeated element
            // overwrites the earlier value, so <KeyPlay>1</KeyPlay><KeyPlay>2</KeyPlay> leaves
            // KeyPlay as "2".
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    // Child elements are matched on namespace URI and local name, never on the
                    // prefix. So a:Description and ShadowSync:Description both match when each
                    // prefix maps to NAMESPACE_ShadowSync.
                    case XmlNodeType.Element:
                        // The == test is an ordinal comparison against the namespace URI. An
                        // unqualified Description element with no namespace in scope fails it, and
                        // is skipped with its subtree, leaving Description unchanged.
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "EmulationId":
                                    // ReadElementContentAs* reads the element's text and also
                                    // moves past its end tag, so after each break the loop sees
                                    // the next sibling without an extra Read.
                                    data.EmulationId = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "Description":
                                    // An empty Description element, self-closing or not, gives an
                                    // empty string rather than null. So a null Description in the
                                    // result can only mean the element was absent.
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyHearInfo":
                                    // The Key* values are taken as raw strings with no check on
                                    // length or content, and surrounding whitespace inside the
                                    // element is kept as read.
                                    data.KeyHearInfo = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyRecord":
                                    data.KeyRecord = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyPlay":
                                    data.KeyPlay = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyStop":
                                    data.KeyStop = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyRewind":
                                    data.KeyRewind = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyFastForward":
                                    data.KeyFastForward = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyInsert":
                                    data.KeyInsert = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyToStart":
                                    data.KeyToStart = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyToEnd":
                                    data.KeyToEnd = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyHelp":
                                    data.KeyHelp = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyCancel":
                                    data.KeyCancel = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyDone":
                                    data.KeyDone = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyCommand":
                                    data.KeyCommand = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyA":
                                    data.KeyA = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyB":
                                    data.KeyB = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyC":
                                    data.KeyC = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyD":
                                    data.KeyD = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyInsertMode":
                                    data.KeyInsertMode = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyOverwrite":
                                    data.KeyOverwrite = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyPending":
                                    data.KeyPending = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyNextPatient":
                                    data.KeyNextPatient = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UseWorkType":
                                    data.UseWorkType = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "UsePatientID":
                                    data.UsePatientID = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "RequireWorkType":
                                    data.RequireWorkType = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "ExtraPrompt":
                                    data.ExtraPrompt = xmlReader.ReadElementContentAsString();
                                    break;
                                case "ExtraPromptTag":
                                    data.ExtraPromptTag = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UseLocation":
                                    data.UseLocation = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "IsDictationReviewEnabled":
                                    data.IsDictationReviewEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "WorkTypeSort":
                                    // WorkTypeSort, LocationSort, PatientIDSort and
                                    // ExtraPromptSort are read independently. Nothing here checks
                                    // them for range or for clashes, so two prompts given the same
                                    // sort value keep it.
                                    data.WorkTypeSort = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "LocationSort":
                                    data.LocationSort = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "PatientIDSort":
                                    data.PatientIDSort = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "ExtraPromptSort":
                                    data.ExtraPromptSort = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "DefaultRecordingMethod":
                                    // The reader is still on the DefaultRecordingMethod start tag.
                                    // externalSerializer4 reads that element and its content, and
                                    // the loop carries on from wherever it leaves the reader. It
                                    // has to consume through the matching end tag for the
                                    // following siblings to be matched by name.
                                    data.DefaultRecordingMethod = (await this.externalSerializer4.DeserializeAsync(xmlReader));
                                    break;
                                case "MenuDelaySeconds":
                                    data.MenuDelaySeconds = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "IsMenuBeepEnabled":
                                    data.IsMenuBeepEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "KeyContinuousRewind":
                                    data.KeyContinuousRewind = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyContinuousFastForward":
                                    data.KeyContinuousFastForward = xmlReader.ReadElementContentAsString();
                                    break;
                                case "RewindSeconds":
                                    // RewindSeconds and FastForwardSeconds, like MenuDelaySeconds,
                                    // are stored as read with no range check here, so 0 or a
                                    // negative number passes through unchanged.
                                    data.RewindSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "FastForwardSeconds":
                                    data.FastForwardSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "IsMenuEnabled":
                                    data.IsMenuEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "IsStopPromptEnabled":
                                    data.IsStopPromptEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                default:
                                    // Unknown ShadowSync element names are skipped together with
                                    // their whole subtree, so extra elements do not break reading.
                                    // Only the names in the cases above ever reach the Emulation
                                    // object.
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            // Elements from any other namespace are also skipped with their
                            // subtree, so foreign elements can sit among the children without
                            // effect.
                            await xmlReader.SkipAsync();
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // ReadEndElement checks that the current node is an end tag and moves past
                        // it. This is the only return inside the loop, and it hands back the
                        // filled object.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace, comments and processing instructions between children
                        // land here. On a non-element node SkipAsync advances just one node, so
                        // stray text between children is discarded rather than raising an error.
                        await xmlReader.SkipAsync();
                        break;
                }
            }

        }

        // Writes EmulationPrompt's non-null properties as children of the element the caller has
        // already opened. It writes no closing tag for that element, so the caller must close it
        // afterwards. A null property produces no element at all, and the matching
        // DeserializeAsync then leaves it at the EmulationPrompt constructor's default. Elements
        // come out in a fixed order, which the reader does not depend on.
        async Task IXmlSerializer<EmulationPrompt>.SerializeAsync(EmulationPrompt element, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null when NAMESPACE_ShadowSync is not declared in any enclosing
            // scope. In that case an xmlns:ShadowSync attribute goes on the caller's open element,
            // and the children below use that prefix. This must happen before any child is
            // written, because an attribute can only be added while the start tag is still open.
            // When an ancestor already declares the namespace under any prefix, no second
            // declaration is written.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.EmulationId != null)
            {
                // The null check above means the (Int32) cast only unwraps a value that is
                // present. For EmulationId = 42 this writes an EmulationId element with text 42.
                xmlWriter.WriteElementString("EmulationId", NAMESPACE_ShadowSync, ((Int32)element.EmulationId).ToString());
            }
            if (element.EmulationPromptId != null)
            {
                xmlWriter.WriteElementString("EmulationPromptId", NAMESPACE_ShadowSync, ((Int32)element.EmulationPromptId).ToString());
            }
            if (element.Name != null)
            {
                // Name is written as the result of RemoveInvalidXmlCharacters rather than the raw
                // property, so a reader gets back that result. With the writer's default character
                // checking, raw text holding characters XML forbids would make WriteElementString
                // throw ArgumentException.
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            }
            if (element.TagName != null)
            {
                xmlWriter.WriteElementString("TagName", NAMESPACE_ShadowSync, element.TagName.RemoveInvalidXmlCharacters());
            }
            if (element.SortOrder != null)
            {
                xmlWriter.WriteElementString("SortOrder", NAMESPACE_ShadowSync, ((Int32)element.SortOrder).ToString());
            }
            if (element.EmulationPromptType != null)
            {
                // EmulationPromptType gets its own wrapper element. Start and end tags are written
                // around externalSerializer5's output, so that serializer supplies only the inner
                // content, and the wrapper is closed before the method returns.
                xmlWriter.WriteStartElement("EmulationPromptType", NAMESPACE_ShadowSync);
                await this.externalSerializer5.SerializeAsync(element.EmulationPromptType, xmlWriter);
                xmlWriter.WriteEndElement();
            }
        }

        // Reads an EmulationPrompt from the reader's current start tag through its end tag, with
        // the same rules as the Emulation reader. ShadowSync children may come in any order, a
        // later duplicate wins, and everything else is skipped. It accepts the same six names the
        // SerializeAsync above writes. A written prompt therefore reads back with the same
        // non-null properties, with Name and TagName as RemoveInvalidXmlCharacters returned them.
        async Task<EmulationPrompt> IXmlSerializer<EmulationPrompt>.DeserializeAsync(XmlReader xmlReader)
        {
            EmulationPrompt data = new EmulationPrompt();

            // xmlReader is currently on the Start element.
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

            // If the XmlReader is an empty element, then we are done.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // Capturing IsEmptyElement first keeps a self-closing EmulationPrompt from being
            // treated as having content. Read moves past it, and the new object returns with no
            // end tag to consume.
            if (!xmlReader.Read() || isEmptyElement) return data;

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // As in the Emulation reader, matching uses the namespace URI, so the
                        // prefix chosen by the writer makes no difference.
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "EmulationId":
                                    data.EmulationId = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "EmulationPromptId":
                                    data.EmulationPromptId = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    break;
                                case "TagName":
                                    data.TagName = xmlReader.ReadElementContentAsString();
                                    break;
                                case "SortOrder":
                                    data.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "EmulationPromptType":
                                    // The reader is on the EmulationPromptType start tag, the
                                    // wrapper the serializer above writes. externalSerializer5
                                    // reads it, so the same serializer field handles this property
                                    // in both directions.
                                    data.EmulationPromptType = (await this.externalSerializer5.DeserializeAsync(xmlReader));
                                    break;
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            // A child from another namespace is dropped along with everything
                            // nested in it.
                            await xmlReader.SkipAsync();
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // Reaching EmulationPrompt's own end tag ends the read, and ReadEndElement
                        // leaves the reader on the following node for the caller.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Whitespace or comments between children are stepped over one node at a
                        // time.
                        await xmlReader.SkipAsync();
                        break;
                }
            }

        }

        // Writes PatientVisit's non-null properties into the element the caller opened, and,
        // unlike the EmulationPrompt serializer, closes that element itself with the final
        // WriteEndElement, so the caller must not close it again. Id, Type, Location, Patient and
        // ScheduleResource are written as ToString() text and read back with
        // ReadElementContentAsUri. Strings go through RemoveInvalidXmlCharacters, the two counts
        // are written as integers, and AppointmentDate, AdmitDate and DischargeDate are delegated
        // to externalSerializer0.
        async Task IXmlSerializer<PatientVisit>.SerializeAsync(PatientVisit element, XmlWriter xmlWriter)
        {
            // This is the same namespace step as in the EmulationPrompt serializer, and it must
            // run while the caller's start tag is still open.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.Id != null)
            {
                // ToString() runs before RemoveInvalidXmlCharacters, so the cleaning applies to
                // the textual form of Id. The null check above is needed because calling
                // ToString() on a null Id would throw.
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Type != null)
            {
                xmlWriter.WriteElementString("Type", NAMESPACE_ShadowSync, element.Type.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Location != null)
            {
                xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Patient != null)
            {
                xmlWriter.WriteElementString("Patient", NAMESPACE_ShadowSync, element.Patient.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.AppointmentDate != null)
            {
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
                // Only the start tag is written here, so closing AppointmentDate falls to
                // externalSerializer0's SerializeAsync. This is the same split this method uses
                // with its own caller, whose element it closes at the end.
                await this.externalSerializer0.SerializeAsync(element.AppointmentDate, xmlWriter);
            }
            if (element.Description != null)
            {
                xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
            }
            if (element.OrderNumber != null)
            {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, element.OrderNumber.RemoveInvalidXmlCharacters());
            }
            if (element.UserField1 != null)
            {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_ShadowSync, element.UserField1.RemoveInvalidXmlCharacters());
            }
            if (element.UserField2 != null)
            {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_ShadowSync, element.UserField2.RemoveInvalidXmlCharacters());
            }
            if (element.UserField3 != null)
            {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_ShadowSync, element.UserField3.RemoveInvalidXmlCharacters());
            }
            if (element.UserField4 != null)
            {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_ShadowSync, element.UserField4.RemoveInvalidXmlCharacters());
            }
            if (element.UserField5 != null)
            {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_ShadowSync, element.UserField5.RemoveInvalidXmlCharacters());
            }
            if (element.AdmitDate != null)
            {
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_ShadowSync);
                // AdmitDate follows the same start-tag-only split as AppointmentDate, leaving the
                // closing tag to externalSerializer0.
                await this.externalSerializer0.SerializeAsync(element.AdmitDate, xmlWriter);
            }
            if (element.DischargeDate != null)
            {
                xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_ShadowSync);
                // DischargeDate uses externalSerializer0 in the same way, and DeserializeAsync
                // reads it back through the same field.
                await this.externalSerializer0.SerializeAsync(element.DischargeDate, xmlWriter);
            }
            if (element.AccountNumber != null)
            {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
            }
            if (element.Room != null)
            {
                xmlWriter.WriteElementString("Room", NAMESPACE_ShadowSync, element.Room.RemoveInvalidXmlCharacters());
            }
            if (element.Bed != null)
            {
                xmlWriter.WriteElementString("Bed", NAMESPACE_ShadowSync, element.Bed.RemoveInvalidXmlCharacters());
            }
            if (element.Floor != null)
            {
                xmlWriter.WriteElementString("Floor", NAMESPACE_ShadowSync, element.Floor.RemoveInvalidXmlCharacters());
            }
            if (element.Facility != null)
            {
                xmlWriter.WriteElementString("Facility", NAMESPACE_ShadowSync, element.Facility.RemoveInvalidXmlCharacters());
            }
            if (element.PatientLocation != null)
            {
                xmlWriter.WriteElementString("PatientLocation", NAMESPACE_ShadowSync, element.PatientLocation.RemoveInvalidXmlCharacters());
            }
            if (element.PatientClass != null)
            {
                xmlWriter.WriteElementString("PatientClass", NAMESPACE_ShadowSync, element.PatientClass.RemoveInvalidXmlCharacters());
            }
            if (element.PatientType != null)
            {
                xmlWriter.WriteElementString("PatientType", NAMESPACE_ShadowSync, element.PatientType.RemoveInvalidXmlCharacters());
            }
            if (element.ReferringPhysician != null)
            {
                xmlWriter.WriteElementString("ReferringPhysician", NAMESPACE_ShadowSync, element.ReferringPhysician.RemoveInvalidXmlCharacters());
            }
            if (element.AttendingPhysician != null)
            {
                xmlWriter.WriteElementString("AttendingPhysician", NAMESPACE_ShadowSync, element.AttendingPhysician.RemoveInvalidXmlCharacters());
            }
            if (element.ConsultingPhysician != null)
            {
                xmlWriter.WriteElementString("ConsultingPhysician", NAMESPACE_ShadowSync, element.ConsultingPhysician.RemoveInvalidXmlCharacters());
            }
            if (element.AdmittingPhysician != null)
            {
                xmlWriter.WriteElementString("AdmittingPhysician", NAMESPACE_ShadowSync, element.AdmittingPhysician.RemoveInvalidXmlCharacters());
            }
            if (element.PrimaryCarePhysician != null)
            {
                xmlWriter.WriteElementString("PrimaryCarePhysician", NAMESPACE_ShadowSync, element.PrimaryCarePhysician.RemoveInvalidXmlCharacters());
            }
            if (element.AppointmentStatusID != null)
            {
                // AppointmentStatusID is handled as a string with no integer conversion, and
                // DeserializeAsync reads it back with ReadElementContentAsString.
                xmlWriter.WriteElementString("AppointmentStatusID", NAMESPACE_ShadowSync, element.AppointmentStatusID.RemoveInvalidXmlCharacters());
            }
            if (element.AppointmentClientCode != null)
            {
                xmlWriter.WriteElementString("AppointmentClientCode", NAMESPACE_ShadowSync, element.AppointmentClientCode.RemoveInvalidXmlCharacters());
            }
            if (element.DictationCount != null)
            {
                // The counts are unwrapped with (Int32) only after the null check. A count of 0 is
                // still written as an element with text 0, since only null suppresses the element.
                xmlWriter.WriteElementString("DictationCount", NAMESPACE_ShadowSync, ((Int32)element.DictationCount).ToString());
            }
            if (element.TranscriptionCount != null)
            {
                xmlWriter.WriteElementString("TranscriptionCount", NAMESPACE_ShadowSync, ((Int32)element.TranscriptionCount).ToString());
            }
            if (element.ScheduleResource != null)
            {
                // ScheduleResource is written like Id: its ToString() text, cleaned, later parsed
                // back with ReadElementContentAsUri.
                xmlWriter.WriteElementString("ScheduleResource", NAMESPACE_ShadowSync, element.ScheduleResource.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the element the caller started for this PatientVisit, the one that received
            // the xmlns declaration above if it was needed. After this the writer is back at the
            // caller's parent level.
            xmlWriter.WriteEndElement();
        }

        // Rebuilds a PatientVisit from the reader's current start tag through its end tag. It
        // accepts the same element names the serializer above writes, in any order. Properties
        // without an element keep the PatientVisit constructor's values, and elements from other
        // namespaces or with unknown names are skipped with their subtrees. The reader ends on the
        // node after PatientVisit's end tag.
        async Task<PatientVisit> IXmlSerializer<PatientVisit>.DeserializeAsync(XmlReader xmlReader)
        {
            PatientVisit data = new PatientVisit();

            // xmlReader is currently on the Start element.
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

            // If the XmlReader is an empty element, then we are done.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // For a self-closing PatientVisit, Read moves past it and the new object returns
            // untouched. For an element with content, Read lands on the first child or on the end
            // tag.
            if (!xmlReader.Read() || isEmptyElement) return data;

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    // Nothing in this method catches exceptions, so an exception
                                    // from any read, including these conversions, ends the whole
                                    // deserialization and no partly filled PatientVisit is
                                    // returned.
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Type":
                                    data.Type = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Location":
                                    data.Location = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Patient":
                                    data.Patient = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "AppointmentDate":
                                    // The reader is on the AppointmentDate start tag, and
                                    // externalSerializer0 reads it along with its content, the
                                    // same field that wrote it.
                                    data.AppointmentDate = (await this.externalSerializer0.DeserializeAsync(xmlReader));
                                    break;
                                case "Description":
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    break;
                                case "OrderNumber":
                                    data.OrderNumber = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UserField1":
                                    // An empty UserField element yields an empty string, so null
                                    // only results when the element is missing.
                                    data.UserField1 = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UserField2":
                                    data.UserField2 = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UserField3":
                                    data.UserField3 = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UserField4":
                                    data.UserField4 = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UserField5":
                                    data.UserField5 = xmlReader.ReadElementContentAsString();
                                    break;
                                case "AdmitDate":
                                    data.AdmitDate = (await this.externalSerializer0.DeserializeAsync(xmlReader));
                                    break;
                                case "DischargeDate":
                                    data.DischargeDate = (await this.externalSerializer0.DeserializeAsync(xmlReader));
                                    break;
                                case "AccountNumber":
                                    data.AccountNumber = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Room":
                                    data.Room = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Bed":
                                    data.Bed = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Floor":
                                    data.Floor = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Facility":
                                    data.Facility = xmlReader.ReadElementContentAsString();
                                    break;
                                case "PatientLocation":
                                    data.PatientLocation = xmlReader.ReadElementContentAsString();
                                    break;
                                case "PatientClass":
                                    data.PatientClass = xmlReader.ReadElementContentAsString();
                                    break;
                                case "PatientType":
                                    data.PatientType = xmlReader.ReadElementContentAsString();
                                    break;
                                case "ReferringPhysician":
                                    data.ReferringPhysician = xmlReader.ReadElementContentAsString();
                                    break;
                                case "AttendingPhysician":
                                    data.AttendingPhysician = xmlReader.ReadElementContentAsString();
                                    break;
                                case "ConsultingPhysician":
                                    data.ConsultingPhysician = xmlReader.ReadElementContentAsString();
                                    break;
                                case "AdmittingPhysician":
                                    data.AdmittingPhysician = xmlReader.ReadElementContentAsString();
                                    break;
                                case "PrimaryCarePhysician":
                                    data.PrimaryCarePhysician = xmlReader.ReadElementContentAsString();
                                    break;
                                case "AppointmentStatusID":
                                    data.AppointmentStatusID = xmlReader.ReadElementContentAsString();
                                    break;
                                case "AppointmentClientCode":
                                    data.AppointmentClientCode = xmlReader.ReadElementContentAsString();
                                    break;
                                case "DictationCount":
                                    // DictationCount and TranscriptionCount come back through the
                                    // same nullable integer reader used for the Emulation numbers,
                                    // with no range check here.
                                    data.DictationCount = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "TranscriptionCount":
                                    data.TranscriptionCount = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "ScheduleResource":
                                    data.ScheduleResource = xmlReader.ReadElementContentAsUri();
                                    break;
                                default:
                                    // Unknown names in the ShadowSync namespace are skipped whole,
                                    // leaving the matched properties as read.
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            // Elements from other namespaces are skipped whole, even when their
                            // local name matches one of the cases above.
                            await xmlReader.SkipAsync();
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // ReadEndElement consumes PatientVisit's closing tag, so the caller
                        // continues at the following sibling.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Non-element nodes such as whitespace or comments advance by one node
                        // here.
                        await xmlReader.SkipAsync();
                        break;
                }
            }

        }


    }

    #endregion
}
