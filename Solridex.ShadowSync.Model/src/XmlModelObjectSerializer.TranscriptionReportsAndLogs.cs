/*
 * Converts transcription counts, transcription report and log records, document type groups and
 * settings, and problem list categories between model objects and XML in the ShadowSync namespace.
 * Each of these methods is an explicit implementation of one IXmlSerializer interface. Each
 * SerializeAsync expects the caller to have already opened the element with WriteStartElement. It
 * declares the ShadowSync prefix when none is in scope, writes one child element per non-null
 * property in a fixed order, and then closes that element itself. Each DeserializeAsync starts on
 * the element, assigns children by local name in any order, skips anything it does not know and
 * consumes the closing tag. Nested values go to sibling implementations, reached by casting this,
 * or to numbered internal serializer fields, and they share the same reader or writer position.
 */
namespace Solridex.ShadowSync.Model.Serializers
{
    using System;
    using System.Globalization;
    using System.Threading.Tasks;
    using System.Xml;
    using Solridex.Core;

    public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConstruct>,
        IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<DateRangeConstruct>,
        IXmlSerializer<Associate>, IXmlSerializer<AssociateType>,
        IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>,
        IXmlSerializer<CDASection>, IXmlSerializer<CompanySupportInformation>,
        IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>,
        IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>,
        IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>,
        IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>,
        IXmlSerializer<Company>, IXmlSerializer<ClientSettings>,
        IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>,
        IXmlSerializer<EncounterTarget>, IXmlSerializer<PatientLetter>,
        IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>,
        IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>,
        IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>,
        IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>,
        IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<ProblemListCategory>,
        IXmlSerializer<Authentication>, IXmlSerializer<Attestation>,
        IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>,
        IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>,
        IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>,
        IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>,
        IXmlSerializer<QAProgram>, IXmlSerializer<QARating>,
        IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>,
        IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>,
        IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>,
        IXmlSerializer<ClientLabels>, IXmlSerializer<Patient>,
        IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>,
        IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>,
        IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>,
        IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>,
        IXmlSerializer<Client>, IXmlSerializer<ClientUser>,
        IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>,
        IXmlSerializer<DocumentType>, IXmlSerializer<Location>,
        IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>,
        IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>,
        IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>,
        IXmlSerializer<DictationOrderInfo>, IXmlSerializer<Program>,
        IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>,
        IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>,
        IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>,
        IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>,
        IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>,
        IXmlSerializer<ClientUserContactInfo>
    {
        // Builds a TranscriptionCounts from the element under the reader; this file has only the
        // reading direction for this type. Properties whose elements are missing keep whatever a
        // new TranscriptionCounts holds. Each case assigns directly, so if a child element appears
        // twice, the later value overwrites the earlier one.
        async Task<TranscriptionCounts>
            IXmlSerializer<TranscriptionCounts>.DeserializeAsync(XmlReader xmlReader)
        {
            // Created before any reading so that the self-closing and end-of-input exits below
            // still return an object rather than null.
            var result = new TranscriptionCounts();
            // IsStartElement first moves to content, passing over whitespace, comments and
            // processing instructions, and then tests for a start tag. An end tag or end of input
            // makes the method throw InvalidOperationException before anything is assigned.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            // Captured before Read, because after Read the reader sits on the next node and this
            // element's empty flag can no longer be queried. For a self-closing element, the
            // single Read already moves past it, so there is no end tag left to consume.
            var isEmpty = xmlReader.IsEmptyElement;
            // Returns the fresh object when the element is self-closing or when Read finds no
            // further node; in both cases no child is examined.
            if (!xmlReader.Read() || isEmpty)
            {
                return result;
            }
            // Each pass handles one node at child depth. The loop is left only through the
            // EndElement case or an exception thrown by a read.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    // Dispatch is on the namespace first and the local name second. An element
                    // with a known name but a different namespace is therefore skipped, not read.
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                // Local names are compared as exact, case-sensitive strings by the
                                // switch. Element order in the input does not matter, because each
                                // case sets only its own property.
                                switch (xmlReader.LocalName)
                                {
                                    case "UseAAMT":
                                        // Each ReadElementContentAs call consumes the whole child,
                                        // from start tag through end tag. The continue then
                                        // restarts the enclosing while loop (not the switch) with
                                        // the reader on the next sibling.
                                        result.UseAAMT = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "UseQT":
                                        result.UseQT = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CharacterCountType":
                                        // CharacterCountType is held as a Uri rather than as text,
                                        // like the other Uri-valued properties read in this file.
                                        result.CharacterCountType = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "CharactersPerUnit":
                                        result.CharactersPerUnit = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "TotalLineCount":
                                        result.TotalLineCount = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "TotalCharacterCount":
                                        result.TotalCharacterCount = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "StandardLineCount":
                                        result.StandardLineCount = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "StandardCharacterCount":
                                        result.StandardCharacterCount = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "QTLineCount":
                                        result.QTLineCount = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "QTCharacterCount":
                                        result.QTCharacterCount = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    // Unknown names in the ShadowSync namespace are skipped
                                    // together with their whole subtree, so extra child elements
                                    // do not stop the rest from being read.
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            // Elements from any other namespace are skipped whole as well,
                            // whatever their local name.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    // An end tag at this depth can only be the parent's, because every child read
                    // or skip consumes its own end tag. ReadEndElement consumes it, leaving the
                    // caller's reader just after the TranscriptionCounts element.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return result;
                    // Text, whitespace, comments and other non-element nodes between the children
                    // are passed over. Here break leaves only the switch, so the while loop goes
                    // on to the next node.
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Writes the search criteria into an element the caller has already started, and closes it
        // at the end. The caller must call WriteStartElement first and must not call
        // WriteEndElement afterwards, or the element nesting would be off by one.
        async Task IXmlSerializer<TranscriptionReportSearch>.SerializeAsync(TranscriptionReportSearch sourceElement, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null when no prefix for the ShadowSync namespace is in scope,
            // so the declaration goes only on the outermost element that needs it; nested elements
            // inherit it. This has to happen before any child is written, since an attribute is
            // only legal while the start tag is still open.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                // Writes an xmlns:ShadowSync namespace declaration attribute on the element the
                // caller opened.
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            // A null property writes no element at all. On reading, the property then keeps the
            // default of a newly constructed object.
            if (sourceElement.DateTranscribed != null)
            {
                // Only the start tag is written here. The DateRangeConstruct implementation writes
                // the content, and no end tag follows the call, so it closes DateTranscribed
                // itself.
                xmlWriter.WriteStartElement("DateTranscribed", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<DateRangeConstruct>)this).SerializeAsync(sourceElement.DateTranscribed, xmlWriter);
            }
            if (sourceElement.DateDelivered != null)
            {
                xmlWriter.WriteStartElement("DateDelivered", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<DateRangeConstruct>)this).SerializeAsync(sourceElement.DateDelivered, xmlWriter);
            }
            if (sourceElement.ClientCode != null)
            {
                // Of the values this file writes, only those already typed as string, and the
                // ToString text of Uri values, pass through RemoveInvalidXmlCharacters. Numbers
                // and booleans go straight through string.Format.
                xmlWriter.WriteElementString("ClientCode", NAMESPACE_ShadowSync, sourceElement.ClientCode.RemoveInvalidXmlCharacters());
            }
            // Closes the element the caller opened, not one started in this method. Every child
            // written above has already been closed by the time this runs.
            xmlWriter.WriteEndElement();
        }

        // Reads back what the serializer above writes, with the same skipping rules as the
        // TranscriptionCounts reader. Both date ranges are delegated to the DateRangeConstruct
        // reader while the reader is on the child's start tag.
        async Task<TranscriptionReportSearch> IXmlSerializer<TranscriptionReportSearch>.DeserializeAsync(XmlReader xmlReader)
        {
            var result = new TranscriptionReportSearch();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return result;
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
                                    case "DateTranscribed":
                                        // The loop continues from wherever the DateRangeConstruct
                                        // reader leaves the reader. It relies on that call
                                        // consuming the child through its end tag, as the
                                        // element-content reads do.
                                        result.DateTranscribed = await ((IXmlSerializer<DateRangeConstruct>)this).DeserializeAsync(xmlReader);
                                        continue;
                                    case "DateDelivered":
                                        result.DateDelivered = await ((IXmlSerializer<DateRangeConstruct>)this).DeserializeAsync(xmlReader);
                                        continue;
                                    case "ClientCode":
                                        // An empty <ClientCode/> reads as an empty string, not
                                        // null. A present but empty element therefore differs from
                                        // a missing one, which leaves ClientCode at its default.
                                        result.ClientCode = xmlReader.ReadElementContentAsString();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return result;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Writes a report row in a fixed order: identifier, the text fields, line counts, price,
        // then the two flags. For example, an entry with Lines = 42 and IsStat = true and
        // everything else null produces exactly a Lines element holding 42 and an IsStat element
        // holding True, then the closing tag.
        async Task IXmlSerializer<TranscriptionReportEntry>.SerializeAsync(TranscriptionReportEntry sourceElement, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (sourceElement.TranscriptionId != null)
            {
                // string.Format with "{0}" formats using the current culture. In this method only
                // DocumentPrice is formatted with CultureInfo.InvariantCulture.
                xmlWriter.WriteElementString("TranscriptionId", NAMESPACE_ShadowSync, string.Format("{0}", sourceElement.TranscriptionId.Value));
            }
            if (sourceElement.PatientId != null)
            {
                xmlWriter.WriteElementString("PatientId", NAMESPACE_ShadowSync, sourceElement.PatientId.RemoveInvalidXmlCharacters());
            }
            if (sourceElement.PatientName != null)
            {
                xmlWriter.WriteElementString("PatientName", NAMESPACE_ShadowSync, sourceElement.PatientName.RemoveInvalidXmlCharacters());
            }
            if (sourceElement.Author != null)
            {
                xmlWriter.WriteElementString("Author", NAMESPACE_ShadowSync, sourceElement.Author.RemoveInvalidXmlCharacters());
            }
            if (sourceElement.DocumentType != null)
            {
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_ShadowSync, sourceElement.DocumentType.RemoveInvalidXmlCharacters());
            }
            if (sourceElement.Location != null)
            {
                xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, sourceElement.Location.RemoveInvalidXmlCharacters());
            }
            if (sourceElement.ReceiptCode != null)
            {
                xmlWriter.WriteElementString("ReceiptCode", NAMESPACE_ShadowSync, sourceElement.ReceiptCode.RemoveInvalidXmlCharacters());
            }
            if (sourceElement.Lines != null)
            {
                xmlWriter.WriteElementString("Lines", NAMESPACE_ShadowSync, string.Format("{0}", sourceElement.Lines.Value));
            }
            if (sourceElement.QTLines != null)
            {
                xmlWriter.WriteElementString("QTLines", NAMESPACE_ShadowSync, string.Format("{0}", sourceElement.QTLines.Value));
            }
            if (sourceElement.DocumentPrice != null)
            {
                // InvariantCulture fixes the decimal separator as a point. A price of 12.50m is
                // written as 12.50 even where the current culture would give 12,50, and the scale
                // of the decimal is kept in the text.
                xmlWriter.WriteElementString("DocumentPrice", NAMESPACE_ShadowSync, string.Format(CultureInfo.InvariantCulture, "{0}", sourceElement.DocumentPrice.Value));
            }
            if (sourceElement.IsStat != null)
            {
                // A bool formats as True or False with a capital first letter, and that exact text
                // is what the element contains.
                xmlWriter.WriteElementString("IsStat", NAMESPACE_ShadowSync, string.Format("{0}", sourceElement.IsStat.Value));
            }
            if (sourceElement.IsShadowScribe != null)
            {
                xmlWriter.WriteElementString("IsShadowScribe", NAMESPACE_ShadowSync, string.Format("{0}", sourceElement.IsShadowScribe.Value));
            }
            xmlWriter.WriteEndElement();
        }

        // Text fields are read as strings, counts as nullable Int32, the price as a nullable
        // decimal and the two flags as nullable booleans, matching the types written above. For
        // example, a Lines child holding 3 followed by an unknown Foo child sets Lines to 3, skips
        // Foo and then consumes the entry's end tag.
        async Task<TranscriptionReportEntry> IXmlSerializer<TranscriptionReportEntry>.DeserializeAsync(XmlReader xmlReader)
        {
            var result = new TranscriptionReportEntry();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return result;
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
                                    case "TranscriptionId":
                                        result.TranscriptionId = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "PatientId":
                                        // Several of these cases read plain strings. An empty
                                        // child element yields an empty string, while a missing
                                        // one leaves the property at its default.
                                        result.PatientId = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "PatientName":
                                        result.PatientName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Author":
                                        result.Author = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "DocumentType":
                                        result.DocumentType = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Location":
                                        result.Location = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "ReceiptCode":
                                        result.ReceiptCode = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Lines":
                                        result.Lines = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "QTLines":
                                        result.QTLines = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "DocumentPrice":
                                        result.DocumentPrice = xmlReader.ReadElementContentAsNullableDecimal();
                                        continue;
                                    case "IsStat":
                                        result.IsStat = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "IsShadowScribe":
                                        result.IsShadowScribe = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return result;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Has the same shape as the report search writer. Here the client is a Uri, written
        // through ToString, instead of a code string.
        async Task IXmlSerializer<TranscriptionLogSearch>.SerializeAsync(TranscriptionLogSearch sourceElement, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (sourceElement.DateTranscribed != null)
            {
                xmlWriter.WriteStartElement("DateTranscribed", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<DateRangeConstruct>)this).SerializeAsync(sourceElement.DateTranscribed, xmlWriter);
            }
            if (sourceElement.DateDelivered != null)
            {
                xmlWriter.WriteStartElement("DateDelivered", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<DateRangeConstruct>)this).SerializeAsync(sourceElement.DateDelivered, xmlWriter);
            }
            // The operands of this null test are in the opposite order from the other checks,
            // which makes no difference to the result. Only a non-null Uri causes a Client element
            // to be written.
            if (null != sourceElement.Client)
            {
                // The Uri's ToString text is the element content. The reader below turns it back
                // into a Uri with ReadElementContentAsUri.
                xmlWriter.WriteElementString("Client", NAMESPACE_ShadowSync, sourceElement.Client.ToString().RemoveInvalidXmlCharacters());
            }
            xmlWriter.WriteEndElement();
        }

        // Reads back the two date ranges and the client Uri. Unknown or foreign-namespace children
        // are skipped, so only these three elements affect the result.
        async Task<TranscriptionLogSearch> IXmlSerializer<TranscriptionLogSearch>.DeserializeAsync(XmlReader xmlReader)
        {
            var result = new TranscriptionLogSearch();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return result;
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
                                    case "DateTranscribed":
                                        result.DateTranscribed = await ((IXmlSerializer<DateRangeConstruct>)this).DeserializeAsync(xmlReader);
                                        continue;
                                    case "DateDelivered":
                                        result.DateDelivered = await ((IXmlSerializer<DateRangeConstruct>)this).DeserializeAsync(xmlReader);
                                        continue;
                                    case "Client":
                                        result.Client = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return result;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Embeds a whole Transcription as a child element, then writes the line counts and the
        // price. The transcription's content and closing tag are left to the Transcription
        // implementation.
        async Task IXmlSerializer<TranscriptionLogEntry>.SerializeAsync(TranscriptionLogEntry sourceElement, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (sourceElement.Transcription != null)
            {
                // By this point the ShadowSync prefix is in scope, declared here or on an
                // ancestor. A nested serializer that checks LookupPrefix the way these methods do
                // therefore writes no second declaration.
                xmlWriter.WriteStartElement("Transcription", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<Transcription>)this).SerializeAsync(sourceElement.Transcription, xmlWriter);
            }
            if (sourceElement.Lines != null)
            {
                // Lines and QTLines use the current-culture "{0}" format. DocumentPrice further
                // down uses the invariant culture, as in the report entry writer.
                xmlWriter.WriteElementString("Lines", NAMESPACE_ShadowSync, string.Format("{0}", sourceElement.Lines.Value));
            }
            if (sourceElement.QTLines != null)
            {
                xmlWriter.WriteElementString("QTLines", NAMESPACE_ShadowSync, string.Format("{0}", sourceElement.QTLines.Value));
            }
            if (sourceElement.DocumentPrice != null)
            {
                xmlWriter.WriteElementString("DocumentPrice", NAMESPACE_ShadowSync, string.Format(CultureInfo.InvariantCulture, "{0}", sourceElement.DocumentPrice.Value));
            }
            xmlWriter.WriteEndElement();
        }

        // The nested Transcription is read by its own implementation while the reader is on the
        // child's start tag. The counts and price are read inline.
        async Task<TranscriptionLogEntry> IXmlSerializer<TranscriptionLogEntry>.DeserializeAsync(XmlReader xmlReader)
        {
            var result = new TranscriptionLogEntry();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return result;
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
                                    case "Transcription":
                                        // The loop carries on from wherever the Transcription
                                        // reader leaves the reader. That call is expected to
                                        // consume the Transcription child through its end tag.
                                        result.Transcription = await ((IXmlSerializer<Transcription>)this).DeserializeAsync(xmlReader);
                                        continue;
                                    case "Lines":
                                        result.Lines = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "QTLines":
                                        result.QTLines = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "DocumentPrice":
                                        result.DocumentPrice = xmlReader.ReadElementContentAsNullableDecimal();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return result;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Writes the group name and two collections. DocumentTypes and Users are delegated to
        // internalSerializer19 and internalSerializer20, fields of this class.
        async Task IXmlSerializer<DocumentTypeGroup>.SerializeAsync(DocumentTypeGroup sourceElement, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (sourceElement.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, sourceElement.Name.RemoveInvalidXmlCharacters());
            }
            if (sourceElement.DocumentTypes != null)
            {
                xmlWriter.WriteStartElement("DocumentTypes", NAMESPACE_ShadowSync);
                // As with the DateRangeConstruct calls, only the start tag is written here and no
                // end tag follows the call. internalSerializer19 must therefore close
                // DocumentTypes; otherwise the final WriteEndElement would close DocumentTypes
                // instead of the group.
                await this.internalSerializer19.SerializeAsync(sourceElement.DocumentTypes, xmlWriter);
            }
            if (sourceElement.Users != null)
            {
                xmlWriter.WriteStartElement("Users", NAMESPACE_ShadowSync);
                // The same rule holds for internalSerializer20 and the Users element.
                await this.internalSerializer20.SerializeAsync(sourceElement.Users, xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        // Uses the same two internal serializer fields as the writer above, so each collection's
        // form on the wire comes from the same objects in both directions.
        async Task<DocumentTypeGroup> IXmlSerializer<DocumentTypeGroup>.DeserializeAsync(XmlReader xmlReader)
        {
            var result = new DocumentTypeGroup();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return result;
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
                                        result.Name = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "DocumentTypes":
                                        // The internal serializer receives the reader on the
                                        // DocumentTypes start tag, and the loop resumes from
                                        // wherever it leaves the reader.
                                        result.DocumentTypes = await this.internalSerializer19.DeserializeAsync(xmlReader);
                                        continue;
                                    case "Users":
                                        result.Users = await this.internalSerializer20.DeserializeAsync(xmlReader);
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return result;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Writes the preferred format Uri followed by two nullable flags. Each is omitted when
        // null.
        async Task IXmlSerializer<DocumentTypeSettings>.SerializeAsync(DocumentTypeSettings sourceElement, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (null != sourceElement.PreferredTranscriptionFormat)
            {
                // The Uri is written as its ToString text. It is read back with
                // ReadElementContentAsUri.
                xmlWriter.WriteElementString("PreferredTranscriptionFormat", NAMESPACE_ShadowSync, sourceElement.PreferredTranscriptionFormat.ToString().RemoveInvalidXmlCharacters());
            }
            if (sourceElement.RequiresAdditionalSignature != null)
            {
                // Both flags are written as True or False, using the same "{0}" formatting as the
                // other booleans in this file.
                xmlWriter.WriteElementString("RequiresAdditionalSignature", NAMESPACE_ShadowSync, string.Format("{0}", sourceElement.RequiresAdditionalSignature.Value));
            }
            if (sourceElement.UpdateAllArtifactFieldsOnApply != null)
            {
                xmlWriter.WriteElementString("UpdateAllArtifactFieldsOnApply", NAMESPACE_ShadowSync, string.Format("{0}", sourceElement.UpdateAllArtifactFieldsOnApply.Value));
            }
            xmlWriter.WriteEndElement();
        }

        // Reads the preferred format as a Uri and both flags as nullable booleans, in any order.
        async Task<DocumentTypeSettings> IXmlSerializer<DocumentTypeSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var result = new DocumentTypeSettings();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return result;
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
                                    case "PreferredTranscriptionFormat":
                                        result.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "RequiresAdditionalSignature":
                                        result.RequiresAdditionalSignature = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "UpdateAllArtifactFieldsOnApply":
                                        result.UpdateAllArtifactFieldsOnApply = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return result;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Writes the category's Uri Id, its name and its integer Order, skipping any that are
        // null.
        async Task IXmlSerializer<ProblemListCategory>.SerializeAsync(ProblemListCategory sourceElement, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (null != sourceElement.Id)
            {
                // Id is written as the Uri's ToString text rather than a number. The reader below
                // restores it with ReadElementContentAsUri.
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, sourceElement.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (sourceElement.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, sourceElement.Name.RemoveInvalidXmlCharacters());
            }
            if (sourceElement.Order != null)
            {
                // Order uses the current-culture "{0}" format, as the other integers in this file
                // do.
                xmlWriter.WriteElementString("Order", NAMESPACE_ShadowSync, string.Format("{0}", sourceElement.Order.Value));
            }
            xmlWriter.WriteEndElement();
        }

        // Reads the category back; Id, Name and Order may arrive in any order.
        async Task<ProblemListCategory> IXmlSerializer<ProblemListCategory>.DeserializeAsync(XmlReader xmlReader)
        {
            var result = new ProblemListCategory();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return result;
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
                                        // Id is read as a Uri, which pairs with the ToString text
                                        // written by the serializer above.
                                        result.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Name":
                                        result.Name = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Order":
                                        result.Order = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return result;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
    }
}
