/*
 * Converts model objects to and from XML elements in one shared namespace, using pairs of explicit
 * interface methods on a single serializer instance. Each SerializeAsync expects the caller to
 * have already opened the element, declares the namespace prefix if none is in scope, writes one
 * child per non-null property in a fixed order and then closes the element. Each DeserializeAsync
 * starts at that element's start tag and consumes everything through its end tag. Nested objects
 * are handled by casting this instance to the matching interface. Helper serializers for dates,
 * time spans, enums and lists are built once in the constructor. On read, children may come in any
 * order, and unknown or foreign-namespace children are skipped.
 */
using Solridex.Core;
using Solridex.Core.XmlSerializers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using Xmu = System.Xml.XmlNodeType;

namespace Solridex.ShadowSync.Model.Serializers
{
	public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, 
		IXmlSerializer<DateRangeConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, 
		IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>, IXmlSerializer<CDASection>, 
		IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, 
		IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>, 
		IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, 
		IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, 
		IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>, 
		IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, 
		IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, 
		IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, 
		IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>, 
		IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, 
		IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, 
		IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>,
		IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>
		, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, 
		IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>, 
		IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, 
		IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>, 
		IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, 
		IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, 
		IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, 
		IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, 
		IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, 
		IXmlSerializer<EmulationPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, 
		IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, 
		IXmlSerializer<Program>, IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, 
		IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, 
		IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>,
		IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<ClientUserContactInfo>
	{
		// Every element written and matched below uses this namespace. The reader compares
		// NamespaceURI against it as an exact string, so a child with a matching local name but
		// any other namespace is skipped.
		public const String NAMESPACE_ShadowSync = "http://solridex.com/ShadowSync";
		public const String NAMESPACE_UserFields = "http://solridex.com/Transcription/LegacyUserFields";
		public const String NAMESPACE_DevicesV1 = "http://solridex.com/ShadowSync/InSync/Devices/v1";
		// The field types are interfaces, and the class assigned in the constructor decides the
		// text format. externalSerializer0 and externalSerializer2 share the DateTimeOffset? type
		// but are built from different classes, so choosing one field over the other for a
		// property changes which class writes and reads it.
		IXmlSerializer<DateTimeOffset?> externalSerializer0;
		IXmlSerializer<TimeSpan?> externalSerializer1;
		IXmlSerializer<DateTimeOffset?> externalSerializer2;
		IXmlSerializer<EmulationPromptType?> externalSerializer3;
		IXmlSerializer<RecordingMethod> externalSerializer4;
		IXmlSerializer<EmulationPromptType> externalSerializer5;
		// internalSerializer15 and 16 share List<String>, and 17 through 24 share List<Uri>, but
		// each is built from its own class. The field used for a property, such as
		// internalSerializer18 for Associate.AssociateTypes, must be the same on the write side
		// and the read side.
		IXmlSerializer<List<Associate>> internalSerializer6;
		IXmlSerializer<List<Authentication>> internalSerializer7;
		IXmlSerializer<List<CDASection>> internalSerializer8;
		IXmlSerializer<List<DeviceFolder>> internalSerializer9;
		IXmlSerializer<List<DeviceFolderConfigurationOption>> internalSerializer10;
		IXmlSerializer<List<DictationOrderInfo>> internalSerializer11;
		IXmlSerializer<List<OptionalVariable>> internalSerializer12;
		IXmlSerializer<List<PatientOrder>> internalSerializer13;
		IXmlSerializer<List<QAFeedbackRating>> internalSerializer14;
		IXmlSerializer<List<String>> internalSerializer15;
		IXmlSerializer<List<String>> internalSerializer16;
		IXmlSerializer<List<Uri>> internalSerializer17;
		IXmlSerializer<List<Uri>> internalSerializer18;
		IXmlSerializer<List<Uri>> internalSerializer19;
		IXmlSerializer<List<Uri>> internalSerializer20;
		IXmlSerializer<List<Uri>> internalSerializer21;
		IXmlSerializer<List<Uri>> internalSerializer22;
		IXmlSerializer<List<Uri>> internalSerializer23;
		IXmlSerializer<List<Uri>> internalSerializer24;
		// Every helper is created once here and kept for the life of the instance, so no serialize
		// or deserialize call needs a null check. The list helpers are handed this instance while
		// the constructor is still running, before the fields after them are assigned.
		public XmlModelObjectSerializer()
		{
			externalSerializer0 = new RFC3339Serializer();
			externalSerializer1 = new TimeSpanSerializer();
			externalSerializer2 = new LegacyRFC3339Serializer();
			externalSerializer3 = new EnumSerializer<EmulationPromptType>();
			externalSerializer4 = new ValidatingEnumSerializer<RecordingMethod>();
			externalSerializer5 = new ValidatingEnumSerializer<EmulationPromptType>();
			internalSerializer6 = new __InternalSerializer6(this);
			internalSerializer7 = new __InternalSerializer7(this);
			internalSerializer8 = new __InternalSerializer8(this);
			internalSerializer9 = new __InternalSerializer9(this);
			internalSerializer10 = new __InternalSerializer10(this);
			internalSerializer11 = new __InternalSerializer11(this);
			internalSerializer12 = new __InternalSerializer12(this);
			internalSerializer13 = new __InternalSerializer13(this);
			internalSerializer14 = new __InternalSerializer14(this);
			internalSerializer15 = new __InternalSerializer15(this);
			internalSerializer16 = new __InternalSerializer16(this);
			internalSerializer17 = new __InternalSerializer17(this);
			internalSerializer18 = new __InternalSerializer18(this);
			internalSerializer19 = new __InternalSerializer19(this);
			internalSerializer20 = new __InternalSerializer20(this);
			internalSerializer21 = new __InternalSerializer21(this);
			internalSerializer22 = new __InternalSerializer22(this);
			internalSerializer23 = new __InternalSerializer23(this);
			internalSerializer24 = new __InternalSerializer24(this);
		}

		// The caller must already have written the opening tag, because this method only adds
		// children and then closes the element, as Associate does for its Address. A null property
		// writes nothing, so on read it keeps whatever new AddressConstruct() sets.
		async Task IXmlSerializer<AddressConstruct>.SerializeAsync(AddressConstruct element, global::System.Xml.XmlWriter xmlWriter)
		{
			// The prefix declaration is an attribute, so it has to come right after the caller's
			// WriteStartElement and before any child. It is left out when the namespace already
			// has a prefix in scope, which keeps nested objects from repeating it.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			// Only null is filtered out. An empty string still produces an empty Address1 element,
			// which ReadElementContentAsString reads back as an empty string.
			if (element.Address1 != null)
				xmlWriter.WriteElementString("Address1", NAMESPACE_ShadowSync, element.Address1.RemoveInvalidXmlCharacters());
			if (element.Address2 != null)
				xmlWriter.WriteElementString("Address2", NAMESPACE_ShadowSync, element.Address2.RemoveInvalidXmlCharacters());
			if (element.Address3 != null)
				xmlWriter.WriteElementString("Address3", NAMESPACE_ShadowSync, element.Address3.RemoveInvalidXmlCharacters());
			if (element.City != null)
				xmlWriter.WriteElementString("City", NAMESPACE_ShadowSync, element.City.RemoveInvalidXmlCharacters());
			if (element.State != null)
				xmlWriter.WriteElementString("State", NAMESPACE_ShadowSync, element.State.RemoveInvalidXmlCharacters());
			if (element.ZipCode != null)
				xmlWriter.WriteElementString("ZipCode", NAMESPACE_ShadowSync, element.ZipCode.RemoveInvalidXmlCharacters());
			if (element.Country != null)
				xmlWriter.WriteElementString("Country", NAMESPACE_ShadowSync, element.Country.RemoveInvalidXmlCharacters());
			// This closes the element the caller opened. Without it, the caller's next sibling
			// would be written as a child of this object.
			xmlWriter.WriteEndElement();
		}
		// On return the reader sits on the node after this element's end tag, so a parent's loop
		// can carry on with the next sibling without an extra Read.
		async Task<AddressConstruct> IXmlSerializer<AddressConstruct>.DeserializeAsync(global::System.Xml.XmlReader xmlReader)
		{
			AddressConstruct data = new AddressConstruct();
			// IsStartElement first moves past whitespace, comments and processing instructions, so
			// a reader left on one of those is accepted. Anything else, such as an end tag or
			// text, throws.
			if (!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			// IsEmptyElement must be read before Read, because afterwards it describes the next
			// node. For <Address/> it is true, Read steps past the whole element, and the object
			// comes back with only its constructor values.
			System.Boolean isEmptyElement = xmlReader.IsEmptyElement;
			// A Read that returns false at the end of input also returns the defaults, not an
			// error.
			if (!xmlReader.Read() || isEmptyElement)
				return data;
			// Children can arrive in any order, so City before Address1 reads the same. If a name
			// appears twice, the later value overwrites the earlier one.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case Xmu.Element:
						{
							switch (xmlReader.NamespaceURI)
							{
								case NAMESPACE_ShadowSync:
									// Each ReadElementContentAsString consumes the start tag, text
									// and end tag, leaving the reader on the next node. That is
									// why the branches loop again with continue and never call
									// Read themselves.
									switch (xmlReader.LocalName)
									{
										case "Address1":
											data.Address1 = xmlReader.ReadElementContentAsString();
											break;
										case "Address2":
											data.Address2 = xmlReader.ReadElementContentAsString();
											break;
										case "Address3":
											data.Address3 = xmlReader.ReadElementContentAsString();
											break;
										case "City":
											data.City = xmlReader.ReadElementContentAsString();
											break;
										case "State":
											data.State = xmlReader.ReadElementContentAsString();
											break;
										case "ZipCode":
											data.ZipCode = xmlReader.ReadElementContentAsString();
											break;
										case "Country":
											data.Country = xmlReader.ReadElementContentAsString();
											break;
										// A name not listed here is skipped together with all its
										// descendants, so an extra child is ignored instead of
										// failing the read.
										default:
											await xmlReader.SkipAsync();
											break;
									}
									continue;
								// Children in any other namespace, including ones whose local name
								// matches a property, are skipped whole in the same way.
								default:
									await xmlReader.SkipAsync();
									continue;
							}
						}
					// Text, whitespace, comments and every other non-element node between children
					// are stepped over. Loose text directly inside the object is dropped without
					// an error.
					case Xmu.None:
					case Xmu.Attribute:
					case Xmu.Text:
					case Xmu.CDATA:
					case Xmu.EntityReference:
					case Xmu.Entity:
					case Xmu.ProcessingInstruction:
					case Xmu.Comment:
					case Xmu.Document:
					case Xmu.DocumentType:
					case Xmu.DocumentFragment:
					case Xmu.Notation:
					case Xmu.Whitespace:
					case Xmu.SignificantWhitespace:
					default:
						await xmlReader.SkipAsync();
						continue;
					// Every child has been consumed by this point, so the only end tag that can
					// appear is this object's own. ReadEndElement checks it and moves past it,
					// handing the reader back to the caller.
					case Xmu.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
				}
			}
		}
		// Uri has no value-type default, so comparing with default(Uri) is simply a null test.
		// Non-null values are written as their ToString text.
		async Task IXmlSerializer<UriKeyValueConstruct>.SerializeAsync(UriKeyValueConstruct element, global::System.Xml.XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			if (element.Key != default(Uri))
				xmlWriter.WriteElementString("Key", NAMESPACE_ShadowSync, element.Key.ToString().RemoveInvalidXmlCharacters());
			if (element.Value != default(Uri))
				xmlWriter.WriteElementString("Value", NAMESPACE_ShadowSync, element.Value.ToString().RemoveInvalidXmlCharacters());
			xmlWriter.WriteEndElement();
		}
		// This uses the same start-tag check, empty-element shortcut and child loop as the
		// AddressConstruct reader. Only the two child names and their Uri parsing differ.
		async Task<UriKeyValueConstruct> IXmlSerializer<UriKeyValueConstruct>.DeserializeAsync(global::System.Xml.XmlReader xmlReader)
		{
			UriKeyValueConstruct data = new UriKeyValueConstruct();
			if (!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			System.Boolean isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement)
				return data;
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case Xmu.Element:
						{
							switch (xmlReader.NamespaceURI)
							{
								case NAMESPACE_ShadowSync:
									switch (xmlReader.LocalName)
									{
										case "Key":
											data.Key = xmlReader.ReadElementContentAsUri();
											break;
										case "Value":
											data.Value = xmlReader.ReadElementContentAsUri();
											break;
										default:
											await xmlReader.SkipAsync();
											break;
									}
									continue;
								default:
									await xmlReader.SkipAsync();
									continue;
							}
						}
					case Xmu.None:
					case Xmu.Attribute:
					case Xmu.Text:
					case Xmu.CDATA:
					case Xmu.EntityReference:
					case Xmu.Entity:
					case Xmu.ProcessingInstruction:
					case Xmu.Comment:
					case Xmu.Document:
					case Xmu.DocumentType:
					case Xmu.DocumentFragment:
					case Xmu.Notation:
					case Xmu.Whitespace:
					case Xmu.SignificantWhitespace:
					default:
						await xmlReader.SkipAsync();
						continue;
					case Xmu.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
				}
			}
		}
		// Start and End are nullable and are written only when they hold a value. The child
		// element is opened here, and nothing in this method closes it, so externalSerializer0 has
		// to write its end tag before the next sibling starts. This is the same rule the object
		// serializers keep.
		async Task IXmlSerializer<DateRangeConstruct>.SerializeAsync(DateRangeConstruct element, global::System.Xml.XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			if (element.Start.HasValue)
			{
				xmlWriter.WriteStartElement("Start", NAMESPACE_ShadowSync);
				// The nullable itself is passed on, because externalSerializer0 is typed for
				// DateTimeOffset?. HasValue has already been checked, so it always carries a date
				// here.
				await externalSerializer0.SerializeAsync(element.Start, xmlWriter);
			}
			if (element.End.HasValue)
			{
				xmlWriter.WriteStartElement("End", NAMESPACE_ShadowSync);
				await externalSerializer0.SerializeAsync(element.End, xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}
		// An absent Start or End element leaves the property at its constructor value, so a range
		// with one open end round-trips with the other end alone.
		async Task<DateRangeConstruct> IXmlSerializer<DateRangeConstruct>.DeserializeAsync(global::System.Xml.XmlReader xmlReader)
		{
			DateRangeConstruct data = new DateRangeConstruct();
			if (!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			System.Boolean isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement)
				return data;
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case Xmu.Element:
						{
							switch (xmlReader.NamespaceURI)
							{
								case NAMESPACE_ShadowSync:
									switch (xmlReader.LocalName)
									{
										case "Start":
											// The whole Start element is handed to
											// externalSerializer0. It must consume it through the
											// end tag so that this loop resumes on the following
											// sibling.
											data.Start = await externalSerializer0.DeserializeAsync(xmlReader);
											break;
										case "End":
											data.End = await externalSerializer0.DeserializeAsync(xmlReader);
											break;
										default:
											await xmlReader.SkipAsync();
											break;
									}
									continue;
								default:
									await xmlReader.SkipAsync();
									continue;
							}
						}
					case Xmu.None:
					case Xmu.Attribute:
					case Xmu.Text:
					case Xmu.CDATA:
					case Xmu.EntityReference:
					case Xmu.Entity:
					case Xmu.ProcessingInstruction:
					case Xmu.Comment:
					case Xmu.Document:
					case Xmu.DocumentType:
					case Xmu.DocumentFragment:
					case Xmu.Notation:
					case Xmu.Whitespace:
					case Xmu.SignificantWhitespace:
					default:
						await xmlReader.SkipAsync();
						continue;
					case Xmu.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
				}
			}
		}
		// Children are written in a fixed order, though the reader accepts any order. Name and
		// Address go through this same instance, and the cast is needed because those methods are
		// explicit interface implementations that the class type does not expose.
		async Task IXmlSerializer<Associate>.SerializeAsync(Associate element, global::System.Xml.XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			if (element.Id != default(Uri))
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
			if (element.Code != null)
				xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
			if (element.Specialty != null)
				xmlWriter.WriteElementString("Specialty", NAMESPACE_ShadowSync, element.Specialty.RemoveInvalidXmlCharacters());
			if (element.Greeting != null)
				xmlWriter.WriteElementString("Greeting", NAMESPACE_ShadowSync, element.Greeting.RemoveInvalidXmlCharacters());
			if (element.BusinessName != null)
				xmlWriter.WriteElementString("BusinessName", NAMESPACE_ShadowSync, element.BusinessName.RemoveInvalidXmlCharacters());
			if (element.Name != null)
			{
				xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);
				// NameConstruct's writer closes the Name element opened just above, so Address
				// starts as a sibling and not inside Name.
				await ((IXmlSerializer<NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
			}
			if (element.Address != null)
			{
				xmlWriter.WriteStartElement("Address", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<AddressConstruct>)this).SerializeAsync(element.Address, xmlWriter);
			}
			if (element.Phone != null)
				xmlWriter.WriteElementString("Phone", NAMESPACE_ShadowSync, element.Phone.RemoveInvalidXmlCharacters());
			if (element.Fax != null)
				xmlWriter.WriteElementString("Fax", NAMESPACE_ShadowSync, element.Fax.RemoveInvalidXmlCharacters());
			if (element.Email != null)
				xmlWriter.WriteElementString("Email", NAMESPACE_ShadowSync, element.Email.RemoveInvalidXmlCharacters());
			// Nullable flags are written only when set, using Boolean.ToString, which gives the
			// text True or False.
			if (element.AutoFax.HasValue)
				xmlWriter.WriteElementString("AutoFax", NAMESPACE_ShadowSync, element.AutoFax.Value.ToString());
			if (element.DeliveryType != default(Uri))
				xmlWriter.WriteElementString("DeliveryType", NAMESPACE_ShadowSync, element.DeliveryType.ToString().RemoveInvalidXmlCharacters());
			if (element.IsInformal.HasValue)
				xmlWriter.WriteElementString("IsInformal", NAMESPACE_ShadowSync, element.IsInformal.Value.ToString());
			if (element.IsPrimary.HasValue)
				xmlWriter.WriteElementString("IsPrimary", NAMESPACE_ShadowSync, element.IsPrimary.Value.ToString());
			if (element.IsPCP.HasValue)
				xmlWriter.WriteElementString("IsPCP", NAMESPACE_ShadowSync, element.IsPCP.Value.ToString());
			if (element.AddToDB.HasValue)
				xmlWriter.WriteElementString("AddToDB", NAMESPACE_ShadowSync, element.AddToDB.Value.ToString());
			// Only a null list is left out. An empty list still gets its opening tag here, and
			// internalSerializer18 is left to add the items and close the element.
			if (element.AssociateTypes != null)
			{
				xmlWriter.WriteStartElement("AssociateTypes", NAMESPACE_ShadowSync);
				await internalSerializer18.SerializeAsync(element.AssociateTypes, xmlWriter);
			}
			if (element.ReferralLocation != default(Uri))
				xmlWriter.WriteElementString("ReferralLocation", NAMESPACE_ShadowSync, element.ReferralLocation.ToString().RemoveInvalidXmlCharacters());
			if (element.ReferralUser != default(Uri))
				xmlWriter.WriteElementString("ReferralUser", NAMESPACE_ShadowSync, element.ReferralUser.ToString().RemoveInvalidXmlCharacters());
			if (element.Company != null)
				xmlWriter.WriteElementString("Company", NAMESPACE_ShadowSync, element.Company.RemoveInvalidXmlCharacters());
			xmlWriter.WriteEndElement();
		}
		// Nested Name and Address children are read by the matching interface methods on this
		// instance. Each consumes its child through the end tag before control returns to this
		// loop.
		async Task<Associate> IXmlSerializer<Associate>.DeserializeAsync(global::System.Xml.XmlReader xmlReader)
		{
			Associate data = new Associate();
			if (!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			System.Boolean isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement)
				return data;
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case Xmu.Element:
						{
							switch (xmlReader.NamespaceURI)
							{
								case NAMESPACE_ShadowSync:
									switch (xmlReader.LocalName)
									{
										case "Id":
											data.Id = xmlReader.ReadElementContentAsUri();
											break;
										case "Code":
											data.Code = xmlReader.ReadElementContentAsString();
											break;
										case "Specialty":
											data.Specialty = xmlReader.ReadElementContentAsString();
											break;
										case "Greeting":
											data.Greeting = xmlReader.ReadElementContentAsString();
											break;
										case "BusinessName":
											data.BusinessName = xmlReader.ReadElementContentAsString();
											break;
										case "Name":
											data.Name = await ((IXmlSerializer<NameConstruct>)this).DeserializeAsync(xmlReader);
											break;
										case "Address":
											data.Address = await ((IXmlSerializer<AddressConstruct>)this).DeserializeAsync(xmlReader);
											break;
										case "Phone":
											data.Phone = xmlReader.ReadElementContentAsString();
											break;
										case "Fax":
											data.Fax = xmlReader.ReadElementContentAsString();
											break;
										case "Email":
											data.Email = xmlReader.ReadElementContentAsString();
											break;
										case "AutoFax":
											data.AutoFax = xmlReader.ReadElementContentAsNullableBoolean();
											break;
										case "DeliveryType":
											data.DeliveryType = xmlReader.ReadElementContentAsUri();
											break;
										case "IsInformal":
											data.IsInformal = xmlReader.ReadElementContentAsNullableBoolean();
											break;
										case "IsPrimary":
											data.IsPrimary = xmlReader.ReadElementContentAsNullableBoolean();
											break;
										case "IsPCP":
											data.IsPCP = xmlReader.ReadElementContentAsNullableBoolean();
											break;
										case "AddToDB":
											data.AddToDB = xmlReader.ReadElementContentAsNullableBoolean();
											break;
										case "AssociateTypes":
											// This reads with internalSerializer18, the same field
											// the writer uses. Switching to another List<Uri>
											// field would read with a different class than the one
											// that wrote the list.
											data.AssociateTypes = await internalSerializer18.DeserializeAsync(xmlReader);
											break;
										case "ReferralLocation":
											data.ReferralLocation = xmlReader.ReadElementContentAsUri();
											break;
										case "ReferralUser":
											data.ReferralUser = xmlReader.ReadElementContentAsUri();
											break;
										case "Company":
											data.Company = xmlReader.ReadElementContentAsString();
											break;
										default:
											await xmlReader.SkipAsync();
											break;
									}
									continue;
								default:
									await xmlReader.SkipAsync();
									continue;
							}
						}
					case Xmu.None:
					case Xmu.Attribute:
					case Xmu.Text:
					case Xmu.CDATA:
					case Xmu.EntityReference:
					case Xmu.Entity:
					case Xmu.ProcessingInstruction:
					case Xmu.Comment:
					case Xmu.Document:
					case Xmu.DocumentType:
					case Xmu.DocumentFragment:
					case Xmu.Notation:
					case Xmu.Whitespace:
					case Xmu.SignificantWhitespace:
					default:
						await xmlReader.SkipAsync();
						continue;
					case Xmu.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
				}
			}
		}
		// Writes Name and ClientCode when they are non-null and closes the caller's element.
		async Task IXmlSerializer<AssociateType>.SerializeAsync(AssociateType element, global::System.Xml.XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			if (element.Name != null)
				xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
			if (element.ClientCode != null)
				xmlWriter.WriteElementString("ClientCode", NAMESPACE_ShadowSync, element.ClientCode.RemoveInvalidXmlCharacters());
			xmlWriter.WriteEndElement();
		}
		// Reads Name and ClientCode in any order, skipping everything else, and returns after
		// consuming this element's end tag.
		async Task<AssociateType> IXmlSerializer<AssociateType>.DeserializeAsync(global::System.Xml.XmlReader xmlReader)
		{
			AssociateType data = new AssociateType();
			if (!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			System.Boolean isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement)
				return data;
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case Xmu.Element:
						{
							switch (xmlReader.NamespaceURI)
							{
								case NAMESPACE_ShadowSync:
									switch (xmlReader.LocalName)
									{
										case "Name":
											data.Name = xmlReader.ReadElementContentAsString();
											break;
										case "ClientCode":
											data.ClientCode = xmlReader.ReadElementContentAsString();
											break;
										default:
											await xmlReader.SkipAsync();
											break;
									}
									continue;
								default:
									await xmlReader.SkipAsync();
									continue;
							}
						}
					case Xmu.None:
					case Xmu.Attribute:
					case Xmu.Text:
					case Xmu.CDATA:
					case Xmu.EntityReference:
					case Xmu.Entity:
					case Xmu.ProcessingInstruction:
					case Xmu.Comment:
					case Xmu.Document:
					case Xmu.DocumentType:
					case Xmu.DocumentFragment:
					case Xmu.Notation:
					case Xmu.Whitespace:
					case Xmu.SignificantWhitespace:
					default:
						await xmlReader.SkipAsync();
						continue;
					case Xmu.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
				}
			}
		}
		// Writes Id and Name when they are non-null, declares the namespace if needed, and closes
		// the element the caller opened, the same way the other object writers do.
		async Task IXmlSerializer<AdditionalAuthenticator>.SerializeAsync(AdditionalAuthenticator element, global::System.Xml.XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			if (element.Id != default(Uri))
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
			if (element.Name != null)
				xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
			xmlWriter.WriteEndElement();
		}
	}
}
