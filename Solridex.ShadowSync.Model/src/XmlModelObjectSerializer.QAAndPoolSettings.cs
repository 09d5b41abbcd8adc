#pragma warning disable 1591
#pragma warning disable 168
#pragma warning disable 219

namespace Solridex.ShadowSync.Model.Serializers {
	using System;
	using System.Globalization;

	using System.Threading.Tasks;
	using System.Xml;

	using Solridex.Core;

	using Solridex.ShadowSync.Model;

	public partial class XmlModelObjectSerializer : Solridex.Core.IXmlSerializer<AddressConstruct>, Solridex.Core.IXmlSerializer<UriKeyValueConstruct>, Solridex.Core.IXmlSerializer<DateRangeConstruct>, Solridex.Core.IXmlSerializer<Associate>, Solridex.Core.IXmlSerializer<AssociateType>, Solridex.Core.IXmlSerializer<AdditionalAuthenticator>, Solridex.Core.IXmlSerializer<AuthorGroup>, Solridex.Core.IXmlSerializer<CDASection>, Solridex.Core.IXmlSerializer<CompanySupportInformation>, Solridex.Core.IXmlSerializer<PoolCounts>, Solridex.Core.IXmlSerializer<Ticket>, Solridex.Core.IXmlSerializer<EncounterSearch>, Solridex.Core.IXmlSerializer<LocationResource>, Solridex.Core.IXmlSerializer<ProgramVersion>, Solridex.Core.IXmlSerializer<CorrectionItem>, Solridex.Core.IXmlSerializer<CompanyClientRelationship>, Solridex.Core.IXmlSerializer<CompanyUserSettings>, Solridex.Core.IXmlSerializer<Company>, Solridex.Core.IXmlSerializer<ClientSettings>, Solridex.Core.IXmlSerializer<ClientUserSettings>, Solridex.Core.IXmlSerializer<Encounter>, Solridex.Core.IXmlSerializer<EncounterTarget>, Solridex.Core.IXmlSerializer<PatientLetter>, Solridex.Core.IXmlSerializer<FeedbackCounts>, Solridex.Core.IXmlSerializer<AccountLink>, Solridex.Core.IXmlSerializer<TranscriptionCounts>, Solridex.Core.IXmlSerializer<TranscriptionReportSearch>, Solridex.Core.IXmlSerializer<TranscriptionReportEntry>, Solridex.Core.IXmlSerializer<TranscriptionLogSearch>, Solridex.Core.IXmlSerializer<TranscriptionLogEntry>, Solridex.Core.IXmlSerializer<DocumentTypeGroup>, Solridex.Core.IXmlSerializer<DocumentTypeSettings>, Solridex.Core.IXmlSerializer<ProblemListCategory>, Solridex.Core.IXmlSerializer<Authentication>, Solridex.Core.IXmlSerializer<Attestation>, Solridex.Core.IXmlSerializer<TranscriptionAppends>, Solridex.Core.IXmlSerializer<DictationTemplateInfo>, Solridex.Core.IXmlSerializer<DocumentTemplateInfo>, Solridex.Core.IXmlSerializer<QARatingSettings>, Solridex.Core.IXmlSerializer<QAFeedbackRating>, Solridex.Core.IXmlSerializer<QACategory>, Solridex.Core.IXmlSerializer<OptionalVariable>, Solridex.Core.IXmlSerializer<PoolSettings>, Solridex.Core.IXmlSerializer<QAProgram>, Solridex.Core.IXmlSerializer<QARating>, Solridex.Core.IXmlSerializer<Resource>, Solridex.Core.IXmlSerializer<UserFieldsConstruct>, Solridex.Core.IXmlSerializer<NameConstruct>, Solridex.Core.IXmlSerializer<Appointment>, Solridex.Core.IXmlSerializer<AppointmentSearch>, Solridex.Core.IXmlSerializer<Checkout>, Solridex.Core.IXmlSerializer<ClientLabels>, Solridex.Core.IXmlSerializer<Patient>, Solridex.Core.IXmlSerializer<PasswordComplexitySettings>, Solridex.Core.IXmlSerializer<Transcription>, Solridex.Core.IXmlSerializer<TranscriptionSearch>, Solridex.Core.IXmlSerializer<TranscriptionTag>, Solridex.Core.IXmlSerializer<CDAOptions>, Solridex.Core.IXmlSerializer<WorkflowFolder>, Solridex.Core.IXmlSerializer<WorkItemLogEntry>, Solridex.Core.IXmlSerializer<WorkItem>, Solridex.Core.IXmlSerializer<Client>, Solridex.Core.IXmlSerializer<ClientUser>, Solridex.Core.IXmlSerializer<CompanyUser>, Solridex.Core.IXmlSerializer<CompanyUserContactInfo>, Solridex.Core.IXmlSerializer<DocumentType>, Solridex.Core.IXmlSerializer<Location>, Solridex.Core.IXmlSerializer<Emulation>, Solridex.Core.IXmlSerializer<EmulationPrompt>, Solridex.Core.IXmlSerializer<PatientVisit>, Solridex.Core.IXmlSerializer<PatientVisit_WITHPATIENT>, Solridex.Core.IXmlSerializer<PatientOrder>, Solridex.Core.IXmlSerializer<DictationInfo>, Solridex.Core.IXmlSerializer<DictationOrderInfo>, Solridex.Core.IXmlSerializer<Program>, Solridex.Core.IXmlSerializer<TicketAttachment>, Solridex.Core.IXmlSerializer<DocumentServiceJob>, Solridex.Core.IXmlSerializer<Device>, Solridex.Core.IXmlSerializer<DeviceFolder>, Solridex.Core.IXmlSerializer<DeviceFolderConfigurationOption>, Solridex.Core.IXmlSerializer<Notification>, Solridex.Core.IXmlSerializer<ClientSupportInformation>, Solridex.Core.IXmlSerializer<WorkflowSearch>, Solridex.Core.IXmlSerializer<UserAppointmentSearch>, Solridex.Core.IXmlSerializer<AddressConfiguration>, Solridex.Core.IXmlSerializer<ClientUserContactInfo> {
		
		// Nothing here is awaited, so all writing happens synchronously and the task is already
		// complete on return. The method writes an attribute first and ends with WriteEndElement,
		// so the caller must have just called WriteStartElement for the wrapper and written no
		// content yet. The caller chooses the wrapper's name; only the child names are fixed here.
		async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<QACategory>.SerializeAsync(QACategory element, System.Xml.XmlWriter xmlWriter) {
			// LookupPrefix returns null only when no enclosing element has bound the namespace. A
			// nested call under a parent that already declared it therefore adds no second xmlns
			// attribute, and a binding under another prefix is reused. This step has to come
			// before any child element, because attributes cannot follow content.
			if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			
			// Null properties are left out rather than written as empty elements, so on reading
			// they are simply not assigned. Strings pass through RemoveInvalidXmlCharacters, so
			// what reads back is that returned text, not necessarily the original string.
			if(null != element.Name) {
				xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
			}
			
			if(element.MaxErrorCount != null) {
				xmlWriter.WriteElementString("MaxErrorCount", NAMESPACE_ShadowSync, element.MaxErrorCount.Value.ToString());
			}
			
			if(element.MaxErrorDeduction != null) {
				// The decimal is formatted with the invariant culture, so a deduction of 2.5 is
				// written as "2.5" with a dot, whatever the current culture is.
				xmlWriter.WriteElementString("MaxErrorDeduction", NAMESPACE_ShadowSync, element.MaxErrorDeduction.Value.ToString(CultureInfo.InvariantCulture));
			}
			
			if(element.SortOrder != null) {
				xmlWriter.WriteElementString("SortOrder", NAMESPACE_ShadowSync, element.SortOrder.Value.ToString());
			}
			
			if(element.IsActive != null) {
				xmlWriter.WriteElementString("IsActive", NAMESPACE_ShadowSync, element.IsActive.Value.ToString());
			}
			
			
			
			
			
			
			
			
			
			// Closes the element the caller opened. If every property is null and the namespace is
			// already in scope, the writer emits a self-closing wrapper, which DeserializeAsync
			// handles in its empty-element branch.
			xmlWriter.WriteEndElement();
		}
		
		// The reader must be on the wrapper's start tag, or before it with only whitespace,
		// comments or processing instructions in between. The wrapper's name is not checked; only
		// its children are. Synchronous ReadElementContentAs calls are mixed with SkipAsync, so
		// whenever a node must be skipped the reader needs async support enabled in its settings,
		// or XmlReader's async methods throw InvalidOperationException.
		async System.Threading.Tasks.Task<QACategory> Solridex.Core.IXmlSerializer<QACategory>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
			var data = new Solridex.ShadowSync.Model.QACategory();
		
			// IsStartElement first moves past whitespace, comments and processing instructions. If
			// it then lands on text or an end tag, the call was made at the wrong position and
			// this throws.
			if (xmlReader.IsStartElement() == false) {
				throw new InvalidOperationException();
			}
	
			// The flag must be captured before Read, because Read moves off this node and
			// IsEmptyElement would then describe the next node.
			var isEmptyElement = xmlReader.IsEmptyElement;
	
			// For a self-closing wrapper there is no end tag to consume: Read has already stepped
			// past it, so returning here leaves the reader correctly placed and the instance with
			// no fields assigned. Read also returns false when the input ends right after the
			// start tag.
			if (xmlReader.Read() == false || isEmptyElement) {
				return data;
			}
			
			// Each pass handles one node at child level. Trace with Name "A", an unknown Extra
			// element and stray text: the Name case reads "A" and moves on to Extra, the default
			// case skips Extra and then the text, and the EndElement case returns. Field readers
			// and SkipAsync each consume a whole child, so the EndElement reached here is the
			// wrapper's own.
			while (true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						// Children match only in the ShadowSync namespace. An element with a
						// matching local name but another namespace, or none, is skipped together
						// with its subtree.
						switch(xmlReader.NamespaceURI) 
						{
							case NAMESPACE_ShadowSync:
								switch(xmlReader.LocalName) {
									case "Name": {// urn:QACategory#Name
										
			// If a child appears more than once, the later value overwrites the earlier one;
			// children may come in any order.
			data.Name = xmlReader.ReadElementContentAsString();
									}; break;
									case "MaxErrorCount": {// urn:QACategory#MaxErrorCount
										
			data.MaxErrorCount = xmlReader.ReadElementContentAsNullableInt32();
									}; break;
									case "MaxErrorDeduction": {// urn:QACategory#MaxErrorDeduction
										
			data.MaxErrorDeduction = xmlReader.ReadElementContentAsNullableDecimal();
									}; break;
									case "SortOrder": {// urn:QACategory#SortOrder
										
			data.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
									}; break;
									case "IsActive": {// urn:QACategory#IsActive
										
			data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									// Unknown child names in the ShadowSync namespace are skipped
									// whole, so input that carries extra fields still loads.
									default: await xmlReader.SkipAsync(); break;
								};
								break;
							default: await xmlReader.SkipAsync(); break;
						}; break;
					// ReadEndElement consumes the wrapper's end tag, which leaves the reader on
					// the following node, ready for the caller's next read.
					case XmlNodeType.EndElement: xmlReader.ReadEndElement(); return data;
					// Text, whitespace, comments and other non-element nodes between children are
					// passed over.
					default: await xmlReader.SkipAsync(); break;
				}
			}
	
		}
		
		// This uses the same write pattern for two string fields. An empty string still produces a
		// self-closing child element and reads back as empty, while null writes nothing, so the
		// two cases stay distinct after a round trip.
		async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<OptionalVariable>.SerializeAsync(OptionalVariable element, System.Xml.XmlWriter xmlWriter) {
			if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			
			if(null != element.Name) {
				xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
			}
			
			if(null != element.Value) {
				xmlWriter.WriteElementString("Value", NAMESPACE_ShadowSync, element.Value.RemoveInvalidXmlCharacters());
			}
			
			
			
			
			
			
			
			
			
			xmlWriter.WriteEndElement();
		}
		
		// This is the same reading loop as the QACategory reader. An empty Value element yields an
		// empty string, whereas a missing one leaves Value as the new instance holds it.
		async System.Threading.Tasks.Task<OptionalVariable> Solridex.Core.IXmlSerializer<OptionalVariable>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
			var data = new Solridex.ShadowSync.Model.OptionalVariable();
		
			if (xmlReader.IsStartElement() == false) {
				throw new InvalidOperationException();
			}
	
			var isEmptyElement = xmlReader.IsEmptyElement;
	
			if (xmlReader.Read() == false || isEmptyElement) {
				return data;
			}
			
			while (true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch(xmlReader.NamespaceURI) 
						{
							case NAMESPACE_ShadowSync:
								switch(xmlReader.LocalName) {
									case "Name": {// urn:OptionalVariable#Name
										
			data.Name = xmlReader.ReadElementContentAsString();
									}; break;
									case "Value": {// urn:OptionalVariable#Value
										
			data.Value = xmlReader.ReadElementContentAsString();
									}; break;
									default: await xmlReader.SkipAsync(); break;
								};
								break;
							default: await xmlReader.SkipAsync(); break;
						}; break;
					case XmlNodeType.EndElement: xmlReader.ReadEndElement(); return data;
					default: await xmlReader.SkipAsync(); break;
				}
			}
	
		}
		
		// Writes fifteen optional settings: thirteen nullable booleans, the integer QAPercent and
		// the Uri DefaultWorkflowOverride. Each is written only when set, in the order of the
		// statements below, although the reader accepts any order or subset.
		async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<PoolSettings>.SerializeAsync(PoolSettings element, System.Xml.XmlWriter xmlWriter) {
			if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			
			if(element.QAIsOptional != null) {
				// Booleans are written with bool.ToString, which gives "True" or "False".
				xmlWriter.WriteElementString("QAIsOptional", NAMESPACE_ShadowSync, element.QAIsOptional.Value.ToString());
			}
			
			if(element.QAPercent != null) {
				// QAPercent is written as plain digits, so 25 becomes "25". No range check is made
				// when writing or reading, so values outside 0 to 100 pass through unchanged.
				xmlWriter.WriteElementString("QAPercent", NAMESPACE_ShadowSync, element.QAPercent.Value.ToString());
			}
			
			if(element.CanCorrect != null) {
				xmlWriter.WriteElementString("CanCorrect", NAMESPACE_ShadowSync, element.CanCorrect.Value.ToString());
			}
			
			if(element.CanChooseQALevel != null) {
				xmlWriter.WriteElementString("CanChooseQALevel", NAMESPACE_ShadowSync, element.CanChooseQALevel.Value.ToString());
			}
			
			if(element.CanDeliverToClient != null) {
				xmlWriter.WriteElementString("CanDeliverToClient", NAMESPACE_ShadowSync, element.CanDeliverToClient.Value.ToString());
			}
			
			if(element.CanViewPrior != null) {
				xmlWriter.WriteElementString("CanViewPrior", NAMESPACE_ShadowSync, element.CanViewPrior.Value.ToString());
			}
			
			if(element.CanPrint != null) {
				xmlWriter.WriteElementString("CanPrint", NAMESPACE_ShadowSync, element.CanPrint.Value.ToString());
			}
			
			if(element.MarkPriorAsQT != null) {
				xmlWriter.WriteElementString("MarkPriorAsQT", NAMESPACE_ShadowSync, element.MarkPriorAsQT.Value.ToString());
			}
			
			if(element.CanInvalidate != null) {
				xmlWriter.WriteElementString("CanInvalidate", NAMESPACE_ShadowSync, element.CanInvalidate.Value.ToString());
			}
			
			// DefaultWorkflowOverride is a reference type, so it is tested as an object rather
			// than through Value. Its ToString text is written here and parsed back with
			// ReadElementContentAsUri.
			if(null != element.DefaultWorkflowOverride) {
				xmlWriter.WriteElementString("DefaultWorkflowOverride", NAMESPACE_ShadowSync, element.DefaultWorkflowOverride.ToString().RemoveInvalidXmlCharacters());
			}
			
			if(element.AlwaysSearchForPatientRelatedArtifactsOnLoad != null) {
				xmlWriter.WriteElementString("AlwaysSearchForPatientRelatedArtifactsOnLoad", NAMESPACE_ShadowSync, element.AlwaysSearchForPatientRelatedArtifactsOnLoad.Value.ToString());
			}
			
			if(element.AlwaysShowSinglePatientArtifact != null) {
				xmlWriter.WriteElementString("AlwaysShowSinglePatientArtifact", NAMESPACE_ShadowSync, element.AlwaysShowSinglePatientArtifact.Value.ToString());
			}
			
			if(element.AlwaysShowSinglePatientRelatedArtifact != null) {
				xmlWriter.WriteElementString("AlwaysShowSinglePatientRelatedArtifact", NAMESPACE_ShadowSync, element.AlwaysShowSinglePatientRelatedArtifact.Value.ToString());
			}
			
			if(element.AlwaysLoadFirstPatientVisitArtifact != null) {
				xmlWriter.WriteElementString("AlwaysLoadFirstPatientVisitArtifact", NAMESPACE_ShadowSync, element.AlwaysLoadFirstPatientVisitArtifact.Value.ToString());
			}
			
			if(element.AlwaysShowSinglePatientArtifactFromAuthorListing != null) {
				xmlWriter.WriteElementString("AlwaysShowSinglePatientArtifactFromAuthorListing", NAMESPACE_ShadowSync, element.AlwaysShowSinglePatientArtifactFromAuthorListing.Value.ToString());
			}
			
			
			
			
			
			
			
			
			
			xmlWriter.WriteEndElement();
		}
		
		// Any subset of the fifteen children can be present. Settings whose elements are missing
		// are not assigned, so a partial document touches only the settings it names.
		async System.Threading.Tasks.Task<PoolSettings> Solridex.Core.IXmlSerializer<PoolSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
			var data = new Solridex.ShadowSync.Model.PoolSettings();
		
			if (xmlReader.IsStartElement() == false) {
				throw new InvalidOperationException();
			}
	
			var isEmptyElement = xmlReader.IsEmptyElement;
	
			if (xmlReader.Read() == false || isEmptyElement) {
				return data;
			}
			
			while (true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch(xmlReader.NamespaceURI) 
						{
							case NAMESPACE_ShadowSync:
								switch(xmlReader.LocalName) {
									case "QAIsOptional": {// urn:PoolSettings#QAIsOptional
										
			data.QAIsOptional = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "QAPercent": {// urn:PoolSettings#QAPercent
										
			data.QAPercent = xmlReader.ReadElementContentAsNullableInt32();
									}; break;
									case "CanCorrect": {// urn:PoolSettings#CanCorrect
										
			data.CanCorrect = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "CanChooseQALevel": {// urn:PoolSettings#CanChooseQALevel
										
			data.CanChooseQALevel = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "CanDeliverToClient": {// urn:PoolSettings#CanDeliverToClient
										
			data.CanDeliverToClient = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "CanViewPrior": {// urn:PoolSettings#CanViewPrior
										
			data.CanViewPrior = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "CanPrint": {// urn:PoolSettings#CanPrint
										
			data.CanPrint = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "MarkPriorAsQT": {// urn:PoolSettings#MarkPriorAsQT
										
			data.MarkPriorAsQT = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "CanInvalidate": {// urn:PoolSettings#CanInvalidate
										
			data.CanInvalidate = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "DefaultWorkflowOverride": {// urn:PoolSettings#DefaultWorkflowOverride
										
			// Unlike the boolean and integer cases, this assigns a Uri object built from the
			// element text.
			data.DefaultWorkflowOverride = xmlReader.ReadElementContentAsUri();
									}; break;
									case "AlwaysSearchForPatientRelatedArtifactsOnLoad": {// urn:PoolSettings#AlwaysSearchForPatientRelatedArtifactsOnLoad
										
			data.AlwaysSearchForPatientRelatedArtifactsOnLoad = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "AlwaysShowSinglePatientArtifact": {// urn:PoolSettings#AlwaysShowSinglePatientArtifact
										
			data.AlwaysShowSinglePatientArtifact = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "AlwaysShowSinglePatientRelatedArtifact": {// urn:PoolSettings#AlwaysShowSinglePatientRelatedArtifact
										
			data.AlwaysShowSinglePatientRelatedArtifact = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "AlwaysLoadFirstPatientVisitArtifact": {// urn:PoolSettings#AlwaysLoadFirstPatientVisitArtifact
										
			data.AlwaysLoadFirstPatientVisitArtifact = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "AlwaysShowSinglePatientArtifactFromAuthorListing": {// urn:PoolSettings#AlwaysShowSinglePatientArtifactFromAuthorListing
										
			data.AlwaysShowSinglePatientArtifactFromAuthorListing = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									default: await xmlReader.SkipAsync(); break;
								};
								break;
							default: await xmlReader.SkipAsync(); break;
						}; break;
					case XmlNodeType.EndElement: xmlReader.ReadEndElement(); return data;
					default: await xmlReader.SkipAsync(); break;
				}
			}
	
		}
		
		// Writes three fields under the same rules: a name and description after
		// RemoveInvalidXmlCharacters, and IsActive as "True" or "False".
		async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<QAProgram>.SerializeAsync(QAProgram element, System.Xml.XmlWriter xmlWriter) {
			if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			
			if(null != element.Name) {
				xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
			}
			
			if(null != element.Description) {
				xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
			}
			
			if(element.IsActive != null) {
				xmlWriter.WriteElementString("IsActive", NAMESPACE_ShadowSync, element.IsActive.Value.ToString());
			}
			
			
			
			
			
			
			
			
			
			xmlWriter.WriteEndElement();
		}
		
		// Reads the three QAProgram fields; any other child is skipped, and absent ones stay
		// unassigned.
		async System.Threading.Tasks.Task<QAProgram> Solridex.Core.IXmlSerializer<QAProgram>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
			var data = new Solridex.ShadowSync.Model.QAProgram();
		
			if (xmlReader.IsStartElement() == false) {
				throw new InvalidOperationException();
			}
	
			var isEmptyElement = xmlReader.IsEmptyElement;
	
			if (xmlReader.Read() == false || isEmptyElement) {
				return data;
			}
			
			while (true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch(xmlReader.NamespaceURI) 
						{
							case NAMESPACE_ShadowSync:
								switch(xmlReader.LocalName) {
									case "Name": {// urn:QAProgram#Name
										
			data.Name = xmlReader.ReadElementContentAsString();
									}; break;
									case "Description": {// urn:QAProgram#Description
										
			data.Description = xmlReader.ReadElementContentAsString();
									}; break;
									case "IsActive": {// urn:QAProgram#IsActive
										
			data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									default: await xmlReader.SkipAsync(); break;
								};
								break;
							default: await xmlReader.SkipAsync(); break;
						}; break;
					case XmlNodeType.EndElement: xmlReader.ReadEndElement(); return data;
					default: await xmlReader.SkipAsync(); break;
				}
			}
	
		}
		
		// Category holds a Uri rather than a nested category object. The link is written in its
		// text form and read back with ReadElementContentAsUri, so no category data is embedded in
		// a rating.
		async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<QARating>.SerializeAsync(QARating element, System.Xml.XmlWriter xmlWriter) {
			if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			
			if(null != element.Category) {
				xmlWriter.WriteElementString("Category", NAMESPACE_ShadowSync, element.Category.ToString().RemoveInvalidXmlCharacters());
			}
			
			if(null != element.Description) {
				xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
			}
			
			if(element.Points != null) {
				// Points is a decimal formatted with the invariant culture, so -0.5 is written as
				// "-0.5". SortOrder below uses the default integer ToString.
				xmlWriter.WriteElementString("Points", NAMESPACE_ShadowSync, element.Points.Value.ToString(CultureInfo.InvariantCulture));
			}
			
			if(element.SortOrder != null) {
				xmlWriter.WriteElementString("SortOrder", NAMESPACE_ShadowSync, element.SortOrder.Value.ToString());
			}
			
			if(element.IsActive != null) {
				xmlWriter.WriteElementString("IsActive", NAMESPACE_ShadowSync, element.IsActive.Value.ToString());
			}
			
			// Shortcut is written after the other fields, but that order does not matter to the
			// reader.
			if(null != element.Shortcut) {
				xmlWriter.WriteElementString("Shortcut", NAMESPACE_ShadowSync, element.Shortcut.RemoveInvalidXmlCharacters());
			}
			
			
			
			
			
			
			
			
			
			xmlWriter.WriteEndElement();
		}
		
		// Reads the six QARating fields. Category and Points are parsed into a Uri and a nullable
		// decimal; the rest are strings, an integer and a boolean.
		async System.Threading.Tasks.Task<QARating> Solridex.Core.IXmlSerializer<QARating>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
			var data = new Solridex.ShadowSync.Model.QARating();
		
			if (xmlReader.IsStartElement() == false) {
				throw new InvalidOperationException();
			}
	
			var isEmptyElement = xmlReader.IsEmptyElement;
	
			if (xmlReader.Read() == false || isEmptyElement) {
				return data;
			}
			
			while (true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch(xmlReader.NamespaceURI) 
						{
							case NAMESPACE_ShadowSync:
								switch(xmlReader.LocalName) {
									case "Category": {// urn:QARating#Category
										
			data.Category = xmlReader.ReadElementContentAsUri();
									}; break;
									case "Description": {// urn:QARating#Description
										
			data.Description = xmlReader.ReadElementContentAsString();
									}; break;
									case "Points": {// urn:QARating#Points
										
			data.Points = xmlReader.ReadElementContentAsNullableDecimal();
									}; break;
									case "SortOrder": {// urn:QARating#SortOrder
										
			data.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
									}; break;
									case "IsActive": {// urn:QARating#IsActive
										
			data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
									}; break;
									case "Shortcut": {// urn:QARating#Shortcut
										
			data.Shortcut = xmlReader.ReadElementContentAsString();
									}; break;
									default: await xmlReader.SkipAsync(); break;
								};
								break;
							default: await xmlReader.SkipAsync(); break;
						}; break;
					case XmlNodeType.EndElement: xmlReader.ReadEndElement(); return data;
					default: await xmlReader.SkipAsync(); break;
				}
			}
	
		}
		
		// Id is a Uri, so it is tested for null as an object and written through ToString. Code
		// and Name are plain strings.
		async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Resource>.SerializeAsync(Resource element, System.Xml.XmlWriter xmlWriter) {
			if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			
			if(null != element.Id) {
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
			}
			
			if(null != element.Code) {
				xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
			}
			
			if(null != element.Name) {
				xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
			}
			
			
			
			
			
			
			
			
			
			xmlWriter.WriteEndElement();
		}
		
		// Reads Id back as a Uri and Code and Name as strings; unmatched children are skipped.
		async System.Threading.Tasks.Task<Resource> Solridex.Core.IXmlSerializer<Resource>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
			var data = new Solridex.ShadowSync.Model.Resource();
		
			if (xmlReader.IsStartElement() == false) {
				throw new InvalidOperationException();
			}
	
			var isEmptyElement = xmlReader.IsEmptyElement;
	
			if (xmlReader.Read() == false || isEmptyElement) {
				return data;
			}
			
			while (true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch(xmlReader.NamespaceURI) 
						{
							case NAMESPACE_ShadowSync:
								switch(xmlReader.LocalName) {
									case "Id": {// urn:Resource#Id
										
			data.Id = xmlReader.ReadElementContentAsUri();
									}; break;
									case "Code": {// urn:Resource#Code
										
			data.Code = xmlReader.ReadElementContentAsString();
									}; break;
									case "Name": {// urn:Resource#Name
										
			data.Name = xmlReader.ReadElementContentAsString();
									}; break;
									default: await xmlReader.SkipAsync(); break;
								};
								break;
							default: await xmlReader.SkipAsync(); break;
						}; break;
					case XmlNodeType.EndElement: xmlReader.ReadEndElement(); return data;
					default: await xmlReader.SkipAsync(); break;
				}
			}
	
		}
		
		// Unlike the other types here, these six fields live in the UserFields namespace. That
		// namespace is declared under the prefix UserFields when it is not in scope; this method
		// does not declare the ShadowSync namespace.
		async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<UserFieldsConstruct>.SerializeAsync(UserFieldsConstruct element, System.Xml.XmlWriter xmlWriter) {
			if(xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null) {
				xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
			}
			
			if(null != element.UserField1) {
				xmlWriter.WriteElementString("UserField1", NAMESPACE_UserFields, element.UserField1.RemoveInvalidXmlCharacters());
			}
			
			if(null != element.UserField2) {
				xmlWriter.WriteElementString("UserField2", NAMESPACE_UserFields, element.UserField2.RemoveInvalidXmlCharacters());
			}
			
			if(null != element.UserField3) {
				xmlWriter.WriteElementString("UserField3", NAMESPACE_UserFields, element.UserField3.RemoveInvalidXmlCharacters());
			}
			
			if(null != element.UserField4) {
				xmlWriter.WriteElementString("UserField4", NAMESPACE_UserFields, element.UserField4.RemoveInvalidXmlCharacters());
			}
			
			if(null != element.UserField5) {
				xmlWriter.WriteElementString("UserField5", NAMESPACE_UserFields, element.UserField5.RemoveInvalidXmlCharacters());
			}
			
			if(null != element.OrderNumber) {
				xmlWriter.WriteElementString("OrderNumber", NAMESPACE_UserFields, element.OrderNumber.RemoveInvalidXmlCharacters());
			}
			
			
			
			xmlWriter.WriteEndElement();
		}
		
		// Children match only in the UserFields namespace, so for example a UserField1 element in
		// the ShadowSync namespace is skipped rather than read.
		async System.Threading.Tasks.Task<UserFieldsConstruct> Solridex.Core.IXmlSerializer<UserFieldsConstruct>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
			var data = new Solridex.ShadowSync.Model.UserFieldsConstruct();
		
			if (xmlReader.IsStartElement() == false) {
				throw new InvalidOperationException();
			}
	
			var isEmptyElement = xmlReader.IsEmptyElement;
	
			if (xmlReader.Read() == false || isEmptyElement) {
				return data;
			}
			
			while (true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch(xmlReader.NamespaceURI) 
						{
							case NAMESPACE_UserFields:
								switch(xmlReader.LocalName) {
									case "UserField1": {// urn:UserFieldsConstruct#UserField1
										
			data.UserField1 = xmlReader.ReadElementContentAsString();
									}; break;
									case "UserField2": {// urn:UserFieldsConstruct#UserField2
										
			data.UserField2 = xmlReader.ReadElementContentAsString();
									}; break;
									case "UserField3": {// urn:UserFieldsConstruct#UserField3
										
			data.UserField3 = xmlReader.ReadElementContentAsString();
									}; break;
									case "UserField4": {// urn:UserFieldsConstruct#UserField4
										
			data.UserField4 = xmlReader.ReadElementContentAsString();
									}; break;
									case "UserField5": {// urn:UserFieldsConstruct#UserField5
										
			data.UserField5 = xmlReader.ReadElementContentAsString();
									}; break;
									case "OrderNumber": {// urn:UserFieldsConstruct#OrderNumber
										
			// OrderNumber is read as text, so leading zeros or other formatting in the number
			// survive unchanged.
			data.OrderNumber = xmlReader.ReadElementContentAsString();
									}; break;
									default: await xmlReader.SkipAsync(); break;
								};
								break;
							default: await xmlReader.SkipAsync(); break;
						}; break;
					// As in the other readers, reaching the end tag consumes it and returns the
					// filled instance.
					case XmlNodeType.EndElement: xmlReader.ReadEndElement(); return data;
					default: await xmlReader.SkipAsync(); break;
				}
			}
	
		}
	}
}
#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 1591
