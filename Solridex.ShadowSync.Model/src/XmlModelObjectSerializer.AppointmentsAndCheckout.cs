/*
 * Writes and reads the XML form of name parts, appointments, appointment searches, checkouts and
 * client labels as explicit interface implementations on one shared serializer object. Each
 * SerializeAsync expects the caller to have already opened the element that stands for the object.
 * It then declares any missing namespace prefix on that open element, writes one child element per
 * non-null property, and closes the element with WriteEndElement. Each DeserializeAsync expects
 * the reader on that object's start element and fills a new instance from its children until the
 * matching end tag. It leaves the reader just past that end tag, so nested objects pass through
 * the same pair of calls, with the parent's loop carrying on afterwards.
 */
using System;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers
{
	public partial class XmlModelObjectSerializer :
			IXmlSerializer<AddressConfiguration>, IXmlSerializer<NameConstruct>, IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<Appointment>, 
			IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>
	{
	}
	
	//NameConstruct (NEW) --------------------------------------------------
	public partial class XmlModelObjectSerializer
	{
		/// <summary>
		/// A null property produces no element at all, so reading the output back leaves that
		/// property at the value a new instance starts with. Strings are written after
		/// RemoveInvalidXmlCharacters, so what is read back is that filtered text, not necessarily
		/// the original value.
		/// </summary>
		async Task IXmlSerializer<NameConstruct>.SerializeAsync(NameConstruct element, XmlWriter xmlWriter)
		{
			// This must run before any child is written, because an xmlns attribute can only go on
			// the open element before its content. If an enclosing element already bound the
			// namespace, LookupPrefix finds it and no second declaration is added.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);

			if (element.FullName != null)
				xmlWriter.WriteElementString("FullName", NAMESPACE_ShadowSync, element.FullName.RemoveInvalidXmlCharacters());

			if (element.First != null)
				xmlWriter.WriteElementString("First", NAMESPACE_ShadowSync, element.First.RemoveInvalidXmlCharacters());

			if (element.Middle != null)
				xmlWriter.WriteElementString("Middle", NAMESPACE_ShadowSync, element.Middle.RemoveInvalidXmlCharacters());

			if (element.Last != null)
				xmlWriter.WriteElementString("Last", NAMESPACE_ShadowSync, element.Last.RemoveInvalidXmlCharacters());

			if (element.Prefix != null)
				xmlWriter.WriteElementString("Prefix", NAMESPACE_ShadowSync, element.Prefix.RemoveInvalidXmlCharacters());

			if (element.Suffix != null)
				xmlWriter.WriteElementString("Suffix", NAMESPACE_ShadowSync, element.Suffix.RemoveInvalidXmlCharacters());

			// The flag is written with bool.ToString, giving "True" or "False". It skips the
			// character filter because it never holds free text.
			if (element.UseCommaBeforeSuffix != null)
				xmlWriter.WriteElementString("UseCommaBeforeSuffix", NAMESPACE_ShadowSync, element.UseCommaBeforeSuffix.Value.ToString());

			// Closes the element the caller opened. The caller must not close it again, or the
			// writer would end the enclosing element instead.
			xmlWriter.WriteEndElement();
		}


		/// <summary>
		/// The reader must sit on this object's own start element. On return it sits on the node
		/// after the matching end tag, which is the position every caller's loop in this file
		/// expects.
		/// </summary>
		async Task<NameConstruct> IXmlSerializer<NameConstruct>.DeserializeAsync(XmlReader xmlReader)
		{
			NameConstruct data = new NameConstruct();

			// IsStartElement first moves past whitespace, comments and processing instructions to
			// content. A reader left on an end tag or on text is rejected with an exception rather
			// than read from the wrong place.
			if (xmlReader.IsStartElement() == false)
				throw new InvalidOperationException();
			// This flag must be captured before Read, because after Read the reader describes the
			// next node. For <NameConstruct/> the flag is true, Read steps past the tag, and an
			// instance with every property null is returned.
			bool isEmptyElement = xmlReader.IsEmptyElement;
			// A false Read means the input ended, and the instance is returned as it stands.
			if (!xmlReader.Read() || isEmptyElement)
				return data;

			// Each pass either consumes a whole child element or moves forward by one node, so the
			// loop ends when it reaches this object's end tag.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						// Elements in any namespace other than ShadowSync are skipped together
						// with their descendants, even when their local name matches a known
						// property.
						switch (xmlReader.NamespaceURI)
						{
							case NAMESPACE_ShadowSync:
								switch (xmlReader.LocalName)
								{
									// If a name appears twice, the later value overwrites the
									// earlier one.
									case "FullName":
										data.FullName = xmlReader.ReadElementContentAsString();
										break;
									case "First":
										data.First = xmlReader.ReadElementContentAsString();
										break;
									case "Middle":
										data.Middle = xmlReader.ReadElementContentAsString();
										break;
									case "Last":
										data.Last = xmlReader.ReadElementContentAsString();
										break;
									case "Prefix":
										data.Prefix = xmlReader.ReadElementContentAsString();
										break;
									case "Suffix":
										data.Suffix = xmlReader.ReadElementContentAsString();
										break;
									case "UseCommaBeforeSuffix":
										data.UseCommaBeforeSuffix = xmlReader.ReadElementContentAsNullableBoolean();
										break;
									// An unknown element is passed over with its whole subtree
									// instead of causing a failure.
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
						// Consumes this object's closing tag, leaving the reader at the following
						// sibling in the parent.
						xmlReader.ReadEndElement();
						return data;
					// Text, whitespace and comments between children land here. SkipAsync on a
					// node that is not an element just advances one node.
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}
	}
	
	//Appointment (NEW) --------------------------------------------------
	public partial class XmlModelObjectSerializer
	{
		/// <summary>
		/// Two namespaces are needed because the Data child is written in UserFields while every
		/// other child uses ShadowSync.
		/// </summary>
		async Task IXmlSerializer<Appointment>.SerializeAsync(Appointment element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)		
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);		
			if (xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)		
				xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);		

			if (element.Date != null)
			    {
			    // Date is opened and left open. externalSerializer0 receives the writer positioned
			    // inside it, following the same open-here, close-there pattern as the nested calls
			    // below.
			    xmlWriter.WriteStartElement("Date", NAMESPACE_ShadowSync);
			    await externalSerializer0.SerializeAsync(element.Date, xmlWriter);
			    }

			if (element.Patient != null)
			    {
			    xmlWriter.WriteStartElement("Patient", NAMESPACE_ShadowSync);
			    // Casting this to the interface selects the Patient implementation on this same
			    // object. Explicit interface implementations cannot be called through this
			    // directly.
			    await ((IXmlSerializer<Patient>)this).SerializeAsync(element.Patient, xmlWriter);
			    }

			if (element.Description != null)
				xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());

			if (element.Data != null)
			    {
			    // Data goes in the UserFields namespace, and the reader only accepts it there.
			    xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
			    await ((IXmlSerializer<UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
			    }

			if (element.Location != null)
			    {
			    xmlWriter.WriteStartElement("Location", NAMESPACE_ShadowSync);
			    await ((IXmlSerializer<Location>)this).SerializeAsync(element.Location, xmlWriter);
			    }

			if (element.HasDictation != null)
				xmlWriter.WriteElementString("HasDictation", NAMESPACE_ShadowSync, element.HasDictation.Value.ToString());

			if (element.Resource != null)
			    {
			    xmlWriter.WriteStartElement("Resource", NAMESPACE_ShadowSync);
			    await ((IXmlSerializer<Resource>)this).SerializeAsync(element.Resource, xmlWriter);
			    }

			// Children are written in this fixed order, but the reader matches by name, so input
			// in any order is accepted.
			if (element.AccountNumber != null)
				xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());

			// This closes the Appointment element itself. Each nested child above has already been
			// closed by its own serializer.
			xmlWriter.WriteEndElement();
		}


		/// <summary>
		/// The reader mirrors the writer's two namespaces with two inner switches. A name is
		/// matched only in the namespace the writer uses for it.
		/// </summary>
		async Task<Appointment> IXmlSerializer<Appointment>.DeserializeAsync(XmlReader xmlReader)
		{
			Appointment data = new Appointment();

			if (!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			bool isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement)
				return data;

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
									case "Date":
										// The nested call consumes the whole Date element, end tag
										// included, so the loop must not Read again before the
										// next pass.
										data.Date = await externalSerializer0.DeserializeAsync(xmlReader);
										break;
									case "Patient":
										// The nested Patient reader returns with the reader after
										// </Patient>, so the next pass starts at the following
										// sibling.
										data.Patient = await ((IXmlSerializer<Patient>)this).DeserializeAsync(xmlReader);
										break;
									case "Description":
										data.Description = xmlReader.ReadElementContentAsString();
										break;
									case "Location":
										data.Location = await ((IXmlSerializer<Location>)this).DeserializeAsync(xmlReader);
										break;
									case "HasDictation":
										data.HasDictation = xmlReader.ReadElementContentAsNullableBoolean();
										break;
									case "Resource":
										data.Resource = await ((IXmlSerializer<Resource>)this).DeserializeAsync(xmlReader);
										break;
									case "AccountNumber":
										data.AccountNumber = xmlReader.ReadElementContentAsString();
										break;
									default:
										await xmlReader.SkipAsync();
										break;
								}
								break;
							// Data is recognised only here. A Data element in the ShadowSync
							// namespace falls to the default skip and leaves data.Data null.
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
							default:
								await xmlReader.SkipAsync();
								break;
						}
						break;
					// Only an end tag at this level can reach here, because every child element is
					// fully consumed above, so this is always the Appointment element's own close.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}
	}
	
	//AppointmentSearch (NEW) --------------------------------------------------
	public partial class XmlModelObjectSerializer
	{		
		/// <summary>
		/// The search wraps one Appointment as its Criteria child, together with a flag that is
		/// written only when set.
		/// </summary>
		async Task IXmlSerializer<AppointmentSearch>.SerializeAsync(AppointmentSearch element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)		
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);		

			if (element.MatchAnyCriteria != null)
				xmlWriter.WriteElementString("MatchAnyCriteria", NAMESPACE_ShadowSync, element.MatchAnyCriteria.Value.ToString());

			if (element.Criteria != null)
			    {
			    xmlWriter.WriteStartElement("Criteria", NAMESPACE_ShadowSync);
			    // ShadowSync is already bound on the enclosing search element, so the nested
			    // Appointment serializer finds that prefix and adds at most a UserFields
			    // declaration on the Criteria element.
			    await ((IXmlSerializer<Appointment>)this).SerializeAsync(element.Criteria, xmlWriter);
			    }

			xmlWriter.WriteEndElement();
		}


		/// <summary>
		/// The Criteria child is read through the full Appointment reader, so all of its nested
		/// parts, including Patient, Location, Resource and Data, come back as well.
		/// </summary>
		async Task<AppointmentSearch> IXmlSerializer<AppointmentSearch>.DeserializeAsync(XmlReader xmlReader)
		{
			AppointmentSearch data = new AppointmentSearch();

			if (!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			bool isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement)
				return data;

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
									case "MatchAnyCriteria":
										data.MatchAnyCriteria = xmlReader.ReadElementContentAsNullableBoolean();
										break;
									case "Criteria":
										// Criteria is recognised only in the ShadowSync namespace,
										// the same namespace the writer uses.
										data.Criteria = await ((IXmlSerializer<Appointment>)this).DeserializeAsync(xmlReader);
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
	}
	
	//Checkout (NEW) --------------------------------------------------
	public partial class XmlModelObjectSerializer
	{
		/// <summary>
		/// The two work-item children are handed to internalSerializer21 and internalSerializer22.
		/// The reader uses the same fields for the same element names, and the two sides must stay
		/// paired like this.
		/// </summary>
		async Task IXmlSerializer<Checkout>.SerializeAsync(Checkout element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)		
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);		

			if (element.WorkItemTypes != null)
			    {
			    xmlWriter.WriteStartElement("WorkItemTypes", NAMESPACE_ShadowSync);
			    // The start element is left open for internalSerializer21, as with the nested
			    // calls in this file.
			    await internalSerializer21.SerializeAsync(element.WorkItemTypes, xmlWriter);
			    }

			if (element.LocalWorkItems != null)
			    {
			    xmlWriter.WriteStartElement("LocalWorkItems", NAMESPACE_ShadowSync);
			    await internalSerializer22.SerializeAsync(element.LocalWorkItems, xmlWriter);
			    }

			if (element.CorrectionItem != null)
			    {
			    xmlWriter.WriteStartElement("CorrectionItem", NAMESPACE_ShadowSync);
			    // CorrectionItem goes through its own implementation on this object, which is
			    // expected to close the element opened here.
			    await ((IXmlSerializer<CorrectionItem>)this).SerializeAsync(element.CorrectionItem, xmlWriter);
			    }

			xmlWriter.WriteEndElement();
		}


		async Task<Checkout> IXmlSerializer<Checkout>.DeserializeAsync(XmlReader xmlReader)
		{
			Checkout data = new Checkout();

			if (!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			bool isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement)
				return data;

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
									case "WorkItemTypes":
										// The same field that wrote WorkItemTypes reads it back,
										// consuming the whole element so the loop continues at the
										// next sibling.
										data.WorkItemTypes = await internalSerializer21.DeserializeAsync(xmlReader);
										break;
									case "LocalWorkItems":
										data.LocalWorkItems = await internalSerializer22.DeserializeAsync(xmlReader);
										break;
									case "CorrectionItem":
										// CorrectionItem is read back through the matching
										// implementation on this same object.
										data.CorrectionItem = await ((IXmlSerializer<CorrectionItem>)this).DeserializeAsync(xmlReader);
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
						// Consumes the Checkout closing tag and hands the filled object back to
						// its caller.
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}
	}

	//ClientLabels (NEW) --------------------------------------------------
	public partial class XmlModelObjectSerializer
	{		
		/// <summary>
		/// Every property of ClientLabels is a string, and each is written as a plain text element.
		/// Here Patient and Appointment are text elements, not nested objects as in the Appointment
		/// serializer.
		/// </summary>
		async Task IXmlSerializer<ClientLabels>.SerializeAsync(ClientLabels element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)		
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);		

			if (element.Encounter != null)
				xmlWriter.WriteElementString("Encounter", NAMESPACE_ShadowSync, element.Encounter.RemoveInvalidXmlCharacters());

			if (element.AppointmentDate != null)
				xmlWriter.WriteElementString("AppointmentDate", NAMESPACE_ShadowSync, element.AppointmentDate.RemoveInvalidXmlCharacters());

			if (element.Birthdate != null)
				xmlWriter.WriteElementString("Birthdate", NAMESPACE_ShadowSync, element.Birthdate.RemoveInvalidXmlCharacters());

			if (element.Dictator != null)
				xmlWriter.WriteElementString("Dictator", NAMESPACE_ShadowSync, element.Dictator.RemoveInvalidXmlCharacters());

			if (element.Gender != null)
				xmlWriter.WriteElementString("Gender", NAMESPACE_ShadowSync, element.Gender.RemoveInvalidXmlCharacters());

			if (element.OrderNumber != null)
				xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, element.OrderNumber.RemoveInvalidXmlCharacters());

			if (element.PatientId != null)
				xmlWriter.WriteElementString("PatientId", NAMESPACE_ShadowSync, element.PatientId.RemoveInvalidXmlCharacters());

			if (element.PatientName != null)
				xmlWriter.WriteElementString("PatientName", NAMESPACE_ShadowSync, element.PatientName.RemoveInvalidXmlCharacters());

			if (element.UserField1 != null)
				xmlWriter.WriteElementString("UserField1", NAMESPACE_ShadowSync, element.UserField1.RemoveInvalidXmlCharacters());

			if (element.UserField2 != null)
				xmlWriter.WriteElementString("UserField2", NAMESPACE_ShadowSync, element.UserField2.RemoveInvalidXmlCharacters());

			if (element.UserField3 != null)
				xmlWriter.WriteElementString("UserField3", NAMESPACE_ShadowSync, element.UserField3.RemoveInvalidXmlCharacters());

			if (element.UserField4 != null)
				xmlWriter.WriteElementString("UserField4", NAMESPACE_ShadowSync, element.UserField4.RemoveInvalidXmlCharacters());

			if (element.UserField5 != null)
				xmlWriter.WriteElementString("UserField5", NAMESPACE_ShadowSync, element.UserField5.RemoveInvalidXmlCharacters());

			if (element.PatientLetter != null)
				xmlWriter.WriteElementString("PatientLetter", NAMESPACE_ShadowSync, element.PatientLetter.RemoveInvalidXmlCharacters());

			// Unlike Appointment.Patient, this Patient is plain text, so the same element name
			// carries text here and a nested object there.
			if (element.Patient != null)
				xmlWriter.WriteElementString("Patient", NAMESPACE_ShadowSync, element.Patient.RemoveInvalidXmlCharacters());

			if (element.Patients != null)
				xmlWriter.WriteElementString("Patients", NAMESPACE_ShadowSync, element.Patients.RemoveInvalidXmlCharacters());

			if (element.AccountNumber != null)
				xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());

			if (element.AdmitDate != null)
				xmlWriter.WriteElementString("AdmitDate", NAMESPACE_ShadowSync, element.AdmitDate.RemoveInvalidXmlCharacters());

			if (element.DischargeDate != null)
				xmlWriter.WriteElementString("DischargeDate", NAMESPACE_ShadowSync, element.DischargeDate.RemoveInvalidXmlCharacters());

			if (element.PatientClass != null)
				xmlWriter.WriteElementString("PatientClass", NAMESPACE_ShadowSync, element.PatientClass.RemoveInvalidXmlCharacters());

			if (element.PatientType != null)
				xmlWriter.WriteElementString("PatientType", NAMESPACE_ShadowSync, element.PatientType.RemoveInvalidXmlCharacters());

			if (element.Floor != null)
				xmlWriter.WriteElementString("Floor", NAMESPACE_ShadowSync, element.Floor.RemoveInvalidXmlCharacters());

			if (element.Bed != null)
				xmlWriter.WriteElementString("Bed", NAMESPACE_ShadowSync, element.Bed.RemoveInvalidXmlCharacters());

			if (element.Orders != null)
				xmlWriter.WriteElementString("Orders", NAMESPACE_ShadowSync, element.Orders.RemoveInvalidXmlCharacters());

			if (element.OrdersOrderNumber != null)
				xmlWriter.WriteElementString("OrdersOrderNumber", NAMESPACE_ShadowSync, element.OrdersOrderNumber.RemoveInvalidXmlCharacters());

			if (element.OrderDescription != null)
				xmlWriter.WriteElementString("OrderDescription", NAMESPACE_ShadowSync, element.OrderDescription.RemoveInvalidXmlCharacters());

			if (element.Appointments != null)
				xmlWriter.WriteElementString("Appointments", NAMESPACE_ShadowSync, element.Appointments.RemoveInvalidXmlCharacters());

			if (element.Appointment != null)
				xmlWriter.WriteElementString("Appointment", NAMESPACE_ShadowSync, element.Appointment.RemoveInvalidXmlCharacters());

			if (element.Order != null)
				xmlWriter.WriteElementString("Order", NAMESPACE_ShadowSync, element.Order.RemoveInvalidXmlCharacters());

			// Closes the ClientLabels element the caller opened.
			xmlWriter.WriteEndElement();
		}


		/// <summary>
		/// Like the other readers, this matches children by name in any order. For example, Bed
		/// before Encounter gives the same result as the writer's own order.
		/// </summary>
		async Task<ClientLabels> IXmlSerializer<ClientLabels>.DeserializeAsync(XmlReader xmlReader)
		{
			ClientLabels data = new ClientLabels();

			if (!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			bool isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement)
				return data;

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
									case "Encounter":
										data.Encounter = xmlReader.ReadElementContentAsString();
										break;
									case "AppointmentDate":
										data.AppointmentDate = xmlReader.ReadElementContentAsString();
										break;
									case "Birthdate":
										data.Birthdate = xmlReader.ReadElementContentAsString();
										break;
									case "Dictator":
										data.Dictator = xmlReader.ReadElementContentAsString();
										break;
									case "Gender":
										data.Gender = xmlReader.ReadElementContentAsString();
										break;
									case "OrderNumber":
										data.OrderNumber = xmlReader.ReadElementContentAsString();
										break;
									case "PatientId":
										data.PatientId = xmlReader.ReadElementContentAsString();
										break;
									case "PatientName":
										data.PatientName = xmlReader.ReadElementContentAsString();
										break;
									case "UserField1":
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
									case "PatientLetter":
										data.PatientLetter = xmlReader.ReadElementContentAsString();
										break;
									// ReadElementContentAsString only accepts text content. An
									// element named Patient that holds child elements, as the
									// Appointment serializer writes, makes this call fail.
									case "Patient":
										data.Patient = xmlReader.ReadElementContentAsString();
										break;
									case "Patients":
										data.Patients = xmlReader.ReadElementContentAsString();
										break;
									case "AccountNumber":
										data.AccountNumber = xmlReader.ReadElementContentAsString();
										break;
									case "AdmitDate":
										data.AdmitDate = xmlReader.ReadElementContentAsString();
										break;
									case "DischargeDate":
										data.DischargeDate = xmlReader.ReadElementContentAsString();
										break;
									case "PatientClass":
										data.PatientClass = xmlReader.ReadElementContentAsString();
										break;
									case "PatientType":
										data.PatientType = xmlReader.ReadElementContentAsString();
										break;
									case "Floor":
										data.Floor = xmlReader.ReadElementContentAsString();
										break;
									case "Bed":
										data.Bed = xmlReader.ReadElementContentAsString();
										break;
									case "Orders":
										data.Orders = xmlReader.ReadElementContentAsString();
										break;
									case "OrdersOrderNumber":
										data.OrdersOrderNumber = xmlReader.ReadElementContentAsString();
										break;
									case "OrderDescription":
										data.OrderDescription = xmlReader.ReadElementContentAsString();
										break;
									case "Appointments":
										data.Appointments = xmlReader.ReadElementContentAsString();
										break;
									case "Appointment":
										data.Appointment = xmlReader.ReadElementContentAsString();
										break;
									case "Order":
										data.Order = xmlReader.ReadElementContentAsString();
										break;
									default:
										// An unknown ShadowSync element is skipped along with its
										// subtree, leaving the string properties that were already
										// read untouched.
										await xmlReader.SkipAsync();
										break;
								}
								break;
							default:
								await xmlReader.SkipAsync();
								break;
						}
						break;
					// Consumes the ClientLabels end tag. Any string never present in the input
					// stays null.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}
	}
}
