/*
 * Converts work items, clients, client users, company users and company user contact details
 * between model objects and XML in the ShadowSync namespace. Each type has its own explicit
 * interface implementation on one partial serializer class. Each SerializeAsync here writes the
 * children of an element its caller has already opened, then closes that element. Each
 * DeserializeAsync starts on the element's start tag, fills a new object from the children it
 * recognises, skips the rest and leaves the reader past the end tag. Nested values go through the
 * same rules, either by casting this to the matching interface or through the serializer fields.
 */
#pragma warning disable 1591

namespace Solridex.ShadowSync.Model.Serializers {
    using System;
    using System.Threading.Tasks;
    using System.Xml;
    using Solridex.Core;
    
    
    public partial class XmlModelObjectSerializer :
        IXmlSerializer<AddressConstruct>,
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
        IXmlSerializer<ClientUserContactInfo> {
        
		// Builds a WorkItem from the element under the reader. Children may come in any order, and
		// a repeated child overwrites the earlier value because each case simply assigns. A
		// property whose element is absent keeps the value a new WorkItem gives it. On return the
		// reader sits just after the WorkItem end tag, which is the position the caller's own read
		// loop expects.
		async Task<Solridex.ShadowSync.Model.WorkItem> IXmlSerializer<WorkItem>.DeserializeAsync(XmlReader xmlReader)
		{
			// The object is created before any reading, so the empty-element exit below can return
			// it with every property left at its default.
			var element = new Solridex.ShadowSync.Model.WorkItem();

			// IsStartElement first moves past whitespace, comments and similar nodes to content,
			// then tests for a start tag, so a caller may hand over a reader that sits a little
			// before the element. Anything else, such as an end tag, is a caller error and raises
			// InvalidOperationException.
			if (!xmlReader.IsStartElement())
			{
				throw new System.InvalidOperationException();
			}

			// This flag must be read before Read, because after Read the reader is already on the
			// next node and IsEmptyElement describes that node instead.
			var isEmpty = xmlReader.IsEmptyElement;

			// Read the element's start tag, and exit if isEmpty.
			if (!xmlReader.Read() || isEmpty)
			{
				// For "<WorkItem/>" there is no end tag to wait for, so the loop below would read
				// past the element. Returning here gives a WorkItem with all fields unset. A false
				// result from Read means the input ended, and the object is returned in the same
				// state.
				return element;
			}

			// Read sub-elements.
			while (true)
			{
				// The loop exits only through the EndElement branch. Every other branch must
				// advance the reader, or the loop would see the same node again.
				var nodeType = xmlReader.NodeType;
				switch (nodeType)
				{
					case XmlNodeType.Element:
						{
							// The namespace is tested before the local name, so a child named
							// "Comments" in any namespace other than ShadowSync or UserFields is
							// skipped and never mistaken for the ShadowSync field.
							var namespaceUri = xmlReader.NamespaceURI;
							switch (namespaceUri)
							{
							case NAMESPACE_ShadowSync:
                                {
                                    // Each case consumes its whole child element, from the start
                                    // tag to the end tag. The next pass of the loop therefore
                                    // starts on the following sibling or on the parent's end tag.
                                    switch (xmlReader.LocalName)
                                    {
                                        case "IsCompleted":
                                            // ReadElementContentAsNullableBoolean reads the text
                                            // and moves past the child's end tag. For example,
                                            // "<IsCompleted>x</IsCompleted><IsModified>y</IsModified>"
                                            // is taken in two passes of the loop.
                                            element.IsCompleted = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        case "IsInvalidated":
                                            element.IsInvalidated = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        case "IsRepooled":
                                            element.IsRepooled = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        case "IsModified":
                                            element.IsModified = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        case "Client":
                                            // Reference fields such as Client, Author and Location
                                            // are stored as Uri values read from the element text,
                                            // not as nested objects. The writers below use the
                                            // matching form and write Uri.ToString() as text.
                                            element.Client = xmlReader.ReadElementContentAsUri();
                                            break;
                                        case "Author":
                                            element.Author = xmlReader.ReadElementContentAsUri();
                                            break;
                                        case "Location":
                                            element.Location = xmlReader.ReadElementContentAsUri();
                                            break;
                                        case "DocumentType":
                                            element.DocumentType = xmlReader.ReadElementContentAsUri();
                                            break;
                                        case "PatientLetter":
                                            element.PatientLetter = xmlReader.ReadElementContentAsUri();
                                            break;
                                        case "HeaderConfiguration":
                                            element.HeaderConfiguration = xmlReader.ReadElementContentAsUri();
                                            break;
                                        case "DateDictated":
                                            // The date fields DateDictated, AppointmentDate,
                                            // DateDictationReceived, DueDate, AdmitDate and
                                            // DischargeDate all go through externalSerializer0.
                                            // Like the other nested calls, it is handed the reader
                                            // on this child's start tag and must leave it after
                                            // the end tag.
                                            element.DateDictated = await externalSerializer0.DeserializeAsync(xmlReader);
                                            break;
                                        case "AppointmentDate":
                                            element.AppointmentDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                            break;
                                        case "Patient":
                                            // The cast is needed because the Patient serializer is
                                            // an explicit interface implementation on this same
                                            // class. The nested call runs the same read pattern on
                                            // the Patient child and returns once it has consumed
                                            // that child's end tag.
                                            element.Patient = await ((IXmlSerializer<Patient>)this).DeserializeAsync(xmlReader);
                                            break;
                                        case "Comments":
                                            // ReadElementContentAsString returns an empty string
                                            // for "<Comments/>", so an empty element yields ""
                                            // rather than null.
                                            element.Comments = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "TranscriptionID":
                                            // The integer fields are nullable. A WorkItem read
                                            // from XML that lacks, for example, a Priority element
                                            // keeps Priority as null, which lets a reader tell
                                            // "not sent" apart from zero.
                                            element.TranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                            break;
                                        case "OriginalTranscriptionID":
                                            element.OriginalTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                            break;
                                        case "AppendTranscriptionID":
                                            element.AppendTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                            break;
                                        case "CorrectionTranscriptionID":
                                            element.CorrectionTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                            break;
                                        case "Priority":
                                            element.Priority = xmlReader.ReadElementContentAsNullableInt32();
                                            break;
                                        case "DateDictationReceived":
                                            element.DateDictationReceived = await externalSerializer0.DeserializeAsync(xmlReader);
                                            break;
                                        case "DueDate":
                                            element.DueDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                            break;
                                        case "DictationLength":
                                            // DictationLength, TotalIdleTime, InitialIdleTime,
                                            // TotalActiveTime and DictationIndex share
                                            // externalSerializer1, a different serializer from the
                                            // one used for the date fields. Swapping the two
                                            // fields here would parse these elements with the
                                            // wrong format.
                                            element.DictationLength = await externalSerializer1.DeserializeAsync(xmlReader);
                                            break;
                                        case "ReceiptCode":
                                            element.ReceiptCode = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "WorkflowOverride":
                                            element.WorkflowOverride = xmlReader.ReadElementContentAsUri();
                                            break;
                                        case "IsMarkedForClientReview":
                                            element.IsMarkedForClientReview = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        case "IsMarkedForQA":
                                            element.IsMarkedForQA = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        case "QARatingsAreFeedbackOnly":
                                            element.QARatingsAreFeedbackOnly = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        case "WasSplit":
                                            element.WasSplit = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        case "ContentType":
                                            element.ContentType = xmlReader.ReadElementContentAsUri();
                                            break;
                                        case "TotalIdleTime":
                                            element.TotalIdleTime = await externalSerializer1.DeserializeAsync(xmlReader);
                                            break;
                                        case "InitialIdleTime":
                                            element.InitialIdleTime = await externalSerializer1.DeserializeAsync(xmlReader);
                                            break;
                                        case "TotalActiveTime":
                                            element.TotalActiveTime = await externalSerializer1.DeserializeAsync(xmlReader);
                                            break;
                                        case "AutoTextCharacters":
                                            element.AutoTextCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                            break;
                                        case "TemplateQTVisibleCharacters":
                                            element.TemplateQTVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                            break;
                                        case "TemplateQTNonVisibleCharacters":
                                            element.TemplateQTNonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                            break;
                                        case "DictationIndex":
                                            element.DictationIndex = await externalSerializer1.DeserializeAsync(xmlReader);
                                            break;
                                        case "Description":
                                            element.Description = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "AdmitDate":
                                            element.AdmitDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                            break;
                                        case "DischargeDate":
                                            element.DischargeDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                            break;
                                        case "AccountNumber":
                                            element.AccountNumber = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "Bed":
                                            element.Bed = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "Floor":
                                            element.Floor = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "PatientLocation":
                                            element.PatientLocation = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "Tags":
                                            // Collection properties use the numbered
                                            // internalSerializer fields. Each number is tied to
                                            // one element type: 23 for Tags, 7 for
                                            // AdditionalAuthenticators, 6 for Associates, 12 for
                                            // OptionalVariables, 14 for QAFeedbackRatings and 13
                                            // for PatientOrders. A new list property needs the
                                            // field that matches its item type.
                                            element.Tags = await internalSerializer23.DeserializeAsync(xmlReader);
                                            break;
                                        case "AdditionalAuthenticators":
                                            element.AdditionalAuthenticators = await internalSerializer7.DeserializeAsync(xmlReader);
                                            break;
                                        case "Associates":
                                            element.Associates = await internalSerializer6.DeserializeAsync(xmlReader);
                                            break;
                                        case "OptionalVariables":
                                            element.OptionalVariables = await internalSerializer12.DeserializeAsync(xmlReader);
                                            break;
                                        case "QAFeedbackRatings":
                                            element.QAFeedbackRatings = await internalSerializer14.DeserializeAsync(xmlReader);
                                            break;
                                        case "PoolSettings":
                                            // Single nested objects such as PoolSettings,
                                            // QARatingSettings, PatientVisit and Dictation are
                                            // read by this class's own implementations through the
                                            // interface cast. They are not read through the
                                            // numbered fields.
                                            element.PoolSettings = await ((IXmlSerializer<PoolSettings>)this).DeserializeAsync(xmlReader);
                                            break;
                                        case "QARatingSettings":
                                            element.QARatingSettings = await ((IXmlSerializer<QARatingSettings>)this).DeserializeAsync(xmlReader);
                                            break;
                                        case "Initials":
                                            element.Initials = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "PatientVisit":
                                            element.PatientVisit = await ((IXmlSerializer<PatientVisit>)this).DeserializeAsync(xmlReader);
                                            break;
                                        case "PatientOrders":
                                            element.PatientOrders = await internalSerializer13.DeserializeAsync(xmlReader);
                                            break;
                                        case "Dictation":
                                            element.Dictation = await ((IXmlSerializer<DictationInfo>)this).DeserializeAsync(xmlReader);
                                            break;
                                        case "AudioPlayed":
                                            element.AudioPlayed = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        case "AudioPlayedFully":
                                            element.AudioPlayedFully = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        default:
                                            // An unrecognised child in the ShadowSync namespace is
                                            // skipped together with its whole subtree. Input from
                                            // a newer schema with extra elements therefore still
                                            // loads, and the unknown values are dropped.
                                            await xmlReader.SkipAsync();
                                            break;
                                    }
                                }
                                break;
							// User-defined fields live in their own namespace. A "Data" element in
							// the ShadowSync namespace falls into the skip branch above, and only
							// the one in UserFields fills element.Data.
							case NAMESPACE_UserFields:
	                            {
	                            	switch (xmlReader.LocalName)
	                            	{
		                            	case "Data":
		                                    // The user fields block is read as a
		                                    // UserFieldsConstruct by the serializer on this same
		                                    // class, so its inner layout is handled there, not
		                                    // here.
		                                    element.Data = await ((IXmlSerializer<UserFieldsConstruct>)this).DeserializeAsync(xmlReader);
		                                    break;
	                                    default:
	                                        await xmlReader.SkipAsync();
	                                        break;
                                    }
                                }
		                        break;
                            default:
                                {
                                    // A child element in any other namespace is skipped as a
                                    // whole.
                                    await xmlReader.SkipAsync();
                                }
                                break;
                            }
						}
						break;
					case XmlNodeType.EndElement:
						// ReadEndElement consumes this WorkItem's own end tag, which leaves the
						// reader where a parent deserializer's loop expects the next sibling to
						// begin.
						xmlReader.ReadEndElement();
						return element;
					default:
						// Text, whitespace, comments and processing instructions between children
						// end up here. On a node that is not an element, skipping just moves ahead
						// by one node, so stray text such as
						// "<WorkItem>abc<Priority>1</Priority></WorkItem>" is passed over and
						// Priority is still read.
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		// Writes a Client's fields as children of an element that the caller has already started,
		// then closes that element. Null and valueless properties produce no element at all. The
		// deserializer below leaves such properties unset, so the absence carries through a round
		// trip.
		async Task IXmlSerializer<Client>.SerializeAsync(Client element, XmlWriter xmlWriter)
		{
			// The namespace is declared only when the writer has no prefix in scope for it, so
			// nested objects written inside an outer ShadowSync element do not repeat the
			// declaration. This attribute must come before any child element, because attributes
			// can only follow a start tag directly.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
           	
           	// Id is a Uri, written as its ToString() text and read back by
           	// ReadElementContentAsUri.
           	if (null != element.Id)
            {
				// Strings pass through RemoveInvalidXmlCharacters before they are written. The
				// booleans and integers written with ToString() elsewhere in this class do not.
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
			}
            
            if (null != element.Code)
            {
				// Only null is left out. An empty Code is still written as an empty element and
				// reads back as "".
				xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
			}
            
            if (null != element.Name)
            {
				xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
			}
            
            if (element.IsActive.HasValue)
            {
				// bool.ToString() writes "True" or "False". The reader side turns this text back
				// into a value with ReadElementContentAsNullableBoolean.
				xmlWriter.WriteElementString("IsActive", NAMESPACE_ShadowSync, element.IsActive.Value.ToString());
			}
            
            if (null != element.Address)
            {
				// Only the start tag is written here. The AddressConstruct serializer writes the
				// children and issues the matching WriteEndElement, following the same open-here,
				// close-there rule this method follows for its caller.
				xmlWriter.WriteStartElement("Address", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<AddressConstruct>)this).SerializeAsync(element.Address, xmlWriter);
			}

			// Closes the Client element the caller opened. A caller that forgets WriteStartElement
			// would instead close its own parent element.
			xmlWriter.WriteEndElement();
		}
        
		// Reads a Client using the same pattern as the WorkItem reader. It recognises Id, Code,
		// Name, IsActive and Address in the ShadowSync namespace, in any order, and skips
		// everything else. For example, "<Client><Code>A1</Code><Extra/></Client>" gives Code "A1"
		// with every other property unset.
		async Task<Solridex.ShadowSync.Model.Client> IXmlSerializer<Client>.DeserializeAsync(XmlReader xmlReader)
		{
			var element = new Solridex.ShadowSync.Model.Client();

			// A reader not positioned at a start element gets InvalidOperationException before
			// anything is consumed.
			if (!xmlReader.IsStartElement())
			{
				throw new System.InvalidOperationException();
			}

			// Captured before Read moves the reader off the start tag.
			var isEmpty = xmlReader.IsEmptyElement;

			// Read the element's start tag, and exit if isEmpty.
			if (!xmlReader.Read() || isEmpty)
			{
				// "<Client/>" returns a Client with all properties unset.
				return element;
			}

			// Read sub-elements.
			while (true)
			{
				var nodeType = xmlReader.NodeType;
				switch (nodeType)
				{
					case XmlNodeType.Element:
						{
							var namespaceUri = xmlReader.NamespaceURI;
							switch (namespaceUri)
							{
							case NAMESPACE_ShadowSync:
                                {
                                    switch (xmlReader.LocalName)
                                    {
                                        // Id is read back as a Uri, matching the Uri.ToString()
                                        // text the writer produces.
                                        case "Id":
                                            element.Id = xmlReader.ReadElementContentAsUri();
                                            break;
                                        case "Code":
                                            element.Code = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "Name":
                                            element.Name = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "IsActive":
                                            element.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                            break;
                                        case "Address":
                                            // Address is read by this class's own AddressConstruct
                                            // implementation. That call consumes the Address end
                                            // tag, so the loop resumes on the next sibling.
                                            element.Address = await ((IXmlSerializer<AddressConstruct>)this).DeserializeAsync(xmlReader);
                                            break;
                                        default:
                                            // Unknown ShadowSync children are dropped together
                                            // with their subtrees.
                                            await xmlReader.SkipAsync();
                                            break;
                                    }
                                }
                                break;
                            default:
                                {
                                    // Children in any other namespace are dropped too. Client has
                                    // no UserFields branch, so "Data" blocks are not kept for it.
                                    await xmlReader.SkipAsync();
                                }
                                break;
                            }
						}
						break;
					case XmlNodeType.EndElement:
						// Consumes the Client end tag and returns with the reader placed for the
						// parent's loop.
						xmlReader.ReadEndElement();
						return element;
					default:
						// Non-element nodes between children are passed over one at a time.
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		// Writes a ClientUser's fields into an element the caller has opened and then closes it.
		// Id is written as Uri text, Name as a nested NameConstruct element, and ClientCode,
		// DictationId and UserName as plain strings. Null properties are omitted.
		async Task IXmlSerializer<ClientUser>.SerializeAsync(ClientUser element, XmlWriter xmlWriter)
		{
			// Declares the ShadowSync prefix only when none is in scope, before any child is
			// written.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
           	
           	if (null != element.Id)
            {
				// Id goes through ToString() and then RemoveInvalidXmlCharacters, like the Client
				// Id.
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
			}
            
            if (null != element.Name)
            {
				// Opens Name and leaves closing it to the NameConstruct serializer. A
				// WriteEndElement added here would close ClientUser early.
				xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
			}
            
            if (null != element.ClientCode)
            {
				// ClientCode, DictationId and UserName are written only when not null. An empty
				// string still produces an empty element.
				xmlWriter.WriteElementString("ClientCode", NAMESPACE_ShadowSync, element.ClientCode.RemoveInvalidXmlCharacters());
			}
            
            if (null != element.DictationId)
            {
				xmlWriter.WriteElementString("DictationId", NAMESPACE_ShadowSync, element.DictationId.RemoveInvalidXmlCharacters());
			}
            
            if (null != element.UserName)
            {
				xmlWriter.WriteElementString("UserName", NAMESPACE_ShadowSync, element.UserName.RemoveInvalidXmlCharacters());
			}

			// Closes the ClientUser element started by the caller.
			xmlWriter.WriteEndElement();
		}
        
		// Reads a ClientUser with the shared start-tag check, empty-element exit and child loop.
		// It recognises Id, Name, ClientCode, DictationId and UserName in the ShadowSync namespace
		// and skips other children and namespaces.
		async Task<Solridex.ShadowSync.Model.ClientUser> IXmlSerializer<ClientUser>.DeserializeAsync(XmlReader xmlReader)
		{
			var element = new Solridex.ShadowSync.Model.ClientUser();

			if (!xmlReader.IsStartElement())
			{
				throw new System.InvalidOperationException();
			}

			// Read before Read, which moves past the start tag.
			var isEmpty = xmlReader.IsEmptyElement;

			// Read the element's start tag, and exit if isEmpty.
			if (!xmlReader.Read() || isEmpty)
			{
				// "<ClientUser/>" yields a ClientUser with all properties unset.
				return element;
			}

			// Read sub-elements.
			while (true)
			{
				var nodeType = xmlReader.NodeType;
				switch (nodeType)
				{
					case XmlNodeType.Element:
						{
							var namespaceUri = xmlReader.NamespaceURI;
							switch (namespaceUri)
							{
							case NAMESPACE_ShadowSync:
                                {
                                    switch (xmlReader.LocalName)
                                    {
                                        case "Id":
                                            // The Id text is parsed as a Uri, mirroring the
                                            // writer's Uri.ToString() output.
                                            element.Id = xmlReader.ReadElementContentAsUri();
                                            break;
                                        case "Name":
                                            // Name is a nested NameConstruct read by this class.
                                            // It returns only after consuming the Name end tag.
                                            element.Name = await ((IXmlSerializer<NameConstruct>)this).DeserializeAsync(xmlReader);
                                            break;
                                        case "ClientCode":
                                            element.ClientCode = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "DictationId":
                                            element.DictationId = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "UserName":
                                            element.UserName = xmlReader.ReadElementContentAsString();
                                            break;
                                        default:
                                            // Unrecognised ShadowSync children are skipped with
                                            // their contents.
                                            await xmlReader.SkipAsync();
                                            break;
                                    }
                                }
                                break;
                            default:
                                {
                                    await xmlReader.SkipAsync();
                                }
                                break;
                            }
						}
						break;
					case XmlNodeType.EndElement:
						// The ClientUser end tag is consumed here, and this is the only way out of
						// the loop.
						xmlReader.ReadEndElement();
						return element;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		// Writes a CompanyUser into an element opened by the caller and closes it. Strings are
		// written when not null. UserId and PasswordDaysLeft are written only when they hold a
		// value, so a zero is written but an unset value is left out.
		async Task IXmlSerializer<CompanyUser>.SerializeAsync(CompanyUser element, XmlWriter xmlWriter)
		{
			// The namespace declaration has to come before the first child element. It is skipped
			// when an enclosing element already declares the prefix.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
           	
           	if (null != element.UserName)
            {
				// Unlike Client and ClientUser, CompanyUser has no Id element. UserName is written
				// first and identifies the user as plain text.
				xmlWriter.WriteElementString("UserName", NAMESPACE_ShadowSync, element.UserName.RemoveInvalidXmlCharacters());
			}
            
            if (null != element.Name)
            {
				// Opens Name. The NameConstruct serializer writes its parts and closes it.
				xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
			}
            
            if (element.UserId.HasValue)
            {
				// The integer is written with ToString() and, unlike the strings, is not passed
				// through RemoveInvalidXmlCharacters.
				xmlWriter.WriteElementString("UserId", NAMESPACE_ShadowSync, element.UserId.Value.ToString());
			}
            
            if (element.PasswordDaysLeft.HasValue)
            {
				// PasswordDaysLeft follows the same rule. A value of 0 is written as "0", while
				// null produces no element.
				xmlWriter.WriteElementString("PasswordDaysLeft", NAMESPACE_ShadowSync, element.PasswordDaysLeft.Value.ToString());
			}
            
            if (null != element.Email)
            {
				// Email, Phone1 and Phone2 are the same three fields that CompanyUserContactInfo
				// writes at the end of this file.
				xmlWriter.WriteElementString("Email", NAMESPACE_ShadowSync, element.Email.RemoveInvalidXmlCharacters());
			}
            
            if (null != element.Phone1)
            {
				xmlWriter.WriteElementString("Phone1", NAMESPACE_ShadowSync, element.Phone1.RemoveInvalidXmlCharacters());
			}
            
            if (null != element.Phone2)
            {
				xmlWriter.WriteElementString("Phone2", NAMESPACE_ShadowSync, element.Phone2.RemoveInvalidXmlCharacters());
			}

			// Closes the CompanyUser element started by the caller.
			xmlWriter.WriteEndElement();
		}
        
		// Reads a CompanyUser from the element under the reader. It recognises UserName, Name,
		// UserId, PasswordDaysLeft, Email, Phone1 and Phone2 in the ShadowSync namespace, in any
		// order, with later duplicates winning.
		async Task<Solridex.ShadowSync.Model.CompanyUser> IXmlSerializer<CompanyUser>.DeserializeAsync(XmlReader xmlReader)
		{
			var element = new Solridex.ShadowSync.Model.CompanyUser();

			if (!xmlReader.IsStartElement())
			{
				throw new System.InvalidOperationException();
			}

			// Kept from before Read so that a self-closing element can be detected.
			var isEmpty = xmlReader.IsEmptyElement;

			// Read the element's start tag, and exit if isEmpty.
			if (!xmlReader.Read() || isEmpty)
			{
				// "<CompanyUser/>" gives a CompanyUser with all properties unset, and UserId and
				// PasswordDaysLeft stay null.
				return element;
			}

			// Read sub-elements.
			while (true)
			{
				var nodeType = xmlReader.NodeType;
				switch (nodeType)
				{
					case XmlNodeType.Element:
						{
							var namespaceUri = xmlReader.NamespaceURI;
							switch (namespaceUri)
							{
							case NAMESPACE_ShadowSync:
                                {
                                    switch (xmlReader.LocalName)
                                    {
                                        case "UserName":
                                            element.UserName = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "Name":
                                            // The nested NameConstruct read consumes the whole
                                            // Name element, including its end tag.
                                            element.Name = await ((IXmlSerializer<NameConstruct>)this).DeserializeAsync(xmlReader);
                                            break;
                                        case "UserId":
                                            // Read as a nullable integer, so a UserId element that
                                            // is absent leaves null in place, while one that is
                                            // present sets the value.
                                            element.UserId = xmlReader.ReadElementContentAsNullableInt32();
                                            break;
                                        case "PasswordDaysLeft":
                                            element.PasswordDaysLeft = xmlReader.ReadElementContentAsNullableInt32();
                                            break;
                                        case "Email":
                                            element.Email = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "Phone1":
                                            element.Phone1 = xmlReader.ReadElementContentAsString();
                                            break;
                                        case "Phone2":
                                            element.Phone2 = xmlReader.ReadElementContentAsString();
                                            break;
                                        default:
                                            // Other ShadowSync children are skipped with their
                                            // subtrees.
                                            await xmlReader.SkipAsync();
                                            break;
                                    }
                                }
                                break;
                            default:
                                {
                                    // Children in other namespaces are skipped as well.
                                    await xmlReader.SkipAsync();
                                }
                                break;
                            }
						}
						break;
					case XmlNodeType.EndElement:
						// Consumes the CompanyUser end tag and hands the reader back positioned
						// after it.
						xmlReader.ReadEndElement();
						return element;
					default:
						// Whitespace, text and comments between children are stepped over one node
						// at a time.
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		// Writes only Email, Phone1 and Phone2, in that order, into an element opened by the
		// caller. Null values are left out, so an object with all three null produces an element
		// with no children.
		async Task IXmlSerializer<CompanyUserContactInfo>.SerializeAsync(CompanyUserContactInfo element, XmlWriter xmlWriter)
		{
			// The ShadowSync prefix is declared only when not already in scope, before any child
			// is written.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
           	
           	if (null != element.Email)
            {
				// Each string goes through RemoveInvalidXmlCharacters before it is written.
				xmlWriter.WriteElementString("Email", NAMESPACE_ShadowSync, element.Email.RemoveInvalidXmlCharacters());
			}
            
            if (null != element.Phone1)
            {
				xmlWriter.WriteElementString("Phone1", NAMESPACE_ShadowSync, element.Phone1.RemoveInvalidXmlCharacters());
			}
            
            if (null != element.Phone2)
            {
				xmlWriter.WriteElementString("Phone2", NAMESPACE_ShadowSync, element.Phone2.RemoveInvalidXmlCharacters());
			}

			// Closes the element the caller opened for this contact info.
			xmlWriter.WriteEndElement();
		}
    }
}
