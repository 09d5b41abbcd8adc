/*
 * Implements the Solridex.Core IXmlSerializer contract for several ShadowSync model types, turning
 * each object into child elements in the ShadowSync namespace and reading such elements back. Each
 * SerializeAsync expects the caller to have already opened the wrapper element: it writes the
 * non-null properties as children and then closes that element. Each DeserializeAsync expects the
 * reader on the wrapper's start tag, fills a new object from recognized children in any order, and
 * leaves the reader just past the wrapper's end tag. Date-like properties are not written inline;
 * they go through externalSerializer0 under the same open-then-close contract.
 */
using System;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers
{
	public partial class XmlModelObjectSerializer : Solridex.Core.IXmlSerializer<AdditionalAuthenticator>, Solridex.Core.IXmlSerializer<AuthorGroup>, Solridex.Core.IXmlSerializer<CDASection>, Solridex.Core.IXmlSerializer<CompanySupportInformation>, Solridex.Core.IXmlSerializer<PoolCounts>, Solridex.Core.IXmlSerializer<Ticket>, Solridex.Core.IXmlSerializer<EncounterSearch>, Solridex.Core.IXmlSerializer<LocationResource>, Solridex.Core.IXmlSerializer<ProgramVersion>
	{
		/// <summary>
		/// Reads Id as a Uri and Name as a string. Any element that is not a start tag after
		/// MoveToContent throws, and absent children leave the new object's properties at their
		/// defaults.
		/// </summary>
		async Task<Solridex.ShadowSync.Model.AdditionalAuthenticator> Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.AdditionalAuthenticator>.DeserializeAsync(XmlReader xmlReader)
		{
			// Created before any checks so that an empty or childless element still yields an
			// object rather than null.
			AdditionalAuthenticator data = new AdditionalAuthenticator();

			// IsStartElement moves to content first, so leading whitespace or comments are passed
			// over; a text node or end tag at this point throws InvalidOperationException.
			if (xmlReader.IsStartElement() == false)
				throw new InvalidOperationException();

			// Captured before Read because Read moves off the start tag, after which
			// IsEmptyElement describes the next node instead. For a self-closing wrapper there is
			// no end tag to consume, so returning here keeps the loop from reading the parent's
			// end tag as its own.
			bool isEmpty = xmlReader.IsEmptyElement;

			// Read returning false means the stream ended right after the start tag; the object is
			// returned with defaults.
			if ((xmlReader.Read() == false) || isEmpty)
				return data;

			// Leaves only through the EndElement case, since every other branch either consumes a
			// whole child element or skips a node and loops again.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						// Children from any other namespace are skipped together with their
						// descendants, so foreign elements between known ones do not disturb the
						// parse.
						switch (xmlReader.NamespaceURI)
						{
							case NAMESPACE_ShadowSync:
								switch (xmlReader.LocalName)
								{
									case "Id":
										// The ReadElementContentAs helpers read the element's text
										// and move past its end tag, so the loop resumes at the
										// next sibling.
										data.Id = xmlReader.ReadElementContentAsUri();
										break;
									case "Name":
										data.Name = xmlReader.ReadElementContentAsString();
										break;
									// An unrecognized local name in the ShadowSync namespace is
									// skipped with its whole subtree rather than rejected.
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
					// Because each child is consumed whole, the first end tag seen at this depth
					// belongs to the wrapper; ReadEndElement consumes it so the caller continues
					// at the wrapper's next sibling.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					// Text, whitespace and comments between children land here and are skipped one
					// node at a time.
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}
	
		/// <summary>
		/// Writes Id, Name and Description as children of an element the caller has already
		/// started, then closes that element.
		/// </summary>
		async Task Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.AuthorGroup>.SerializeAsync(Solridex.ShadowSync.Model.AuthorGroup element, XmlWriter xmlWriter)
		{
			// Declares the ShadowSync prefix only when it is not already in scope, so nested
			// objects do not repeat the declaration; it must come before any child is written,
			// since an attribute can only follow the start tag.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);

			// A null property produces no element at all, so on reading back that property keeps
			// its default; the Uri is written as its ToString text.
			if (element.Id != null)
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
		
			if (element.Name != null)
				xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
		
			if (element.Description != null)
				xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());

			// Ends the element the caller opened; callers therefore must not write their own end
			// tag after this call.
			xmlWriter.WriteEndElement();
		}
	
		/// <summary>
		/// Same read loop as the other deserializers, mapping Id to a Uri and Name and Description
		/// to strings.
		/// </summary>
		async Task<Solridex.ShadowSync.Model.AuthorGroup> Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.AuthorGroup>.DeserializeAsync(XmlReader xmlReader)
		{
			AuthorGroup data = new AuthorGroup();

			if (xmlReader.IsStartElement() == false)
				throw new InvalidOperationException();

			bool isEmpty = xmlReader.IsEmptyElement;

			if ((xmlReader.Read() == false) || isEmpty)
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
									case "Id":
										data.Id = xmlReader.ReadElementContentAsUri();
										break;
									case "Name":
										data.Name = xmlReader.ReadElementContentAsString();
										break;
									case "Description":
										data.Description = xmlReader.ReadElementContentAsString();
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
	
		/// <summary>
		/// Writes the four text fields through RemoveInvalidXmlCharacters and the two nullable
		/// integer ids as plain number text.
		/// </summary>
		async Task Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.CDASection>.SerializeAsync(Solridex.ShadowSync.Model.CDASection element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);

			if (element.Title != null)
				xmlWriter.WriteElementString("Title", NAMESPACE_ShadowSync, element.Title.RemoveInvalidXmlCharacters());
		
			if (element.Code != null)
				xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
		
			if (element.CodeSystem != null)
				xmlWriter.WriteElementString("CodeSystem", NAMESPACE_ShadowSync, element.CodeSystem.RemoveInvalidXmlCharacters());
		
			if (element.CodeSystemName != null)
				xmlWriter.WriteElementString("CodeSystemName", NAMESPACE_ShadowSync, element.CodeSystemName.RemoveInvalidXmlCharacters());
		
			// The nullable ids are written from Value.ToString without character filtering; for
			// example SectionId 12 becomes a SectionId element with text 12, while null omits the
			// element.
			if (element.SectionId != null)
				xmlWriter.WriteElementString("SectionId", NAMESPACE_ShadowSync, element.SectionId.Value.ToString());
		
			if (element.ParentSectionId != null)
				xmlWriter.WriteElementString("ParentSectionId", NAMESPACE_ShadowSync, element.ParentSectionId.Value.ToString());

			// Closes the section element opened by the caller.
			xmlWriter.WriteEndElement();
		}
	
		/// <summary>
		/// Reads the four text fields as strings and the two ids as nullable Int32.
		/// </summary>
		async Task<Solridex.ShadowSync.Model.CDASection> Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.CDASection>.DeserializeAsync(XmlReader xmlReader)
		{
			CDASection data = new CDASection();

			if (xmlReader.IsStartElement() == false)
				throw new InvalidOperationException();

			bool isEmpty = xmlReader.IsEmptyElement;

			if ((xmlReader.Read() == false) || isEmpty)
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
									case "Title":
										data.Title = xmlReader.ReadElementContentAsString();
										break;
									case "Code":
										data.Code = xmlReader.ReadElementContentAsString();
										break;
									case "CodeSystem":
										data.CodeSystem = xmlReader.ReadElementContentAsString();
										break;
									case "CodeSystemName":
										data.CodeSystemName = xmlReader.ReadElementContentAsString();
										break;
									case "SectionId":
										// SectionId and ParentSectionId are read with
										// ReadElementContentAsNullableInt32 and so land in
										// nullable properties; an absent element leaves the
										// property at its default.
										data.SectionId = xmlReader.ReadElementContentAsNullableInt32();
										break;
									case "ParentSectionId":
										data.ParentSectionId = xmlReader.ReadElementContentAsNullableInt32();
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
	
		/// <summary>
		/// Writes LicenseDescription and SystemName, each only when non-null, then closes the
		/// caller's element.
		/// </summary>
		async Task Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.CompanySupportInformation>.SerializeAsync(Solridex.ShadowSync.Model.CompanySupportInformation element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);

			if (element.LicenseDescription != null)
				xmlWriter.WriteElementString("LicenseDescription", NAMESPACE_ShadowSync, element.LicenseDescription.RemoveInvalidXmlCharacters());
		
			if (element.SystemName != null)
				xmlWriter.WriteElementString("SystemName", NAMESPACE_ShadowSync, element.SystemName.RemoveInvalidXmlCharacters());

			xmlWriter.WriteEndElement();
		}
	
		/// <summary>
		/// Reads LicenseDescription and SystemName as strings; other children are skipped.
		/// </summary>
		async Task<Solridex.ShadowSync.Model.CompanySupportInformation> Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.CompanySupportInformation>.DeserializeAsync(XmlReader xmlReader)
		{
			CompanySupportInformation data = new CompanySupportInformation();

			if (xmlReader.IsStartElement() == false)
				throw new InvalidOperationException();

			bool isEmpty = xmlReader.IsEmptyElement;

			if ((xmlReader.Read() == false) || isEmpty)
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
									case "LicenseDescription":
										data.LicenseDescription = xmlReader.ReadElementContentAsString();
										break;
									case "SystemName":
										data.SystemName = xmlReader.ReadElementContentAsString();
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
	
		/// <summary>
		/// Writes LastChecked through the shared external serializer and PoolCount as number text.
		/// </summary>
		async Task Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.PoolCounts>.SerializeAsync(Solridex.ShadowSync.Model.PoolCounts element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);

			// The LastChecked element is opened here and handed to externalSerializer0 with no
			// matching WriteEndElement in this method, so that serializer writes the content and
			// the closing tag, the same contract the methods here follow. Without that close,
			// PoolCount would end up nested inside LastChecked.
			if (element.LastChecked != null)
			{
				xmlWriter.WriteStartElement("LastChecked", NAMESPACE_ShadowSync);
				await this.externalSerializer0.SerializeAsync(element.LastChecked, xmlWriter);
			}
		
			// Written after LastChecked has been closed, so PoolCount is its sibling; null omits
			// it.
			if (element.PoolCount != null)
				xmlWriter.WriteElementString("PoolCount", NAMESPACE_ShadowSync, element.PoolCount.Value.ToString());

			xmlWriter.WriteEndElement();
		}
	
		/// <summary>
		/// Reads LastChecked through externalSerializer0 and PoolCount as a nullable Int32.
		/// </summary>
		async Task<Solridex.ShadowSync.Model.PoolCounts> Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.PoolCounts>.DeserializeAsync(XmlReader xmlReader)
		{
			PoolCounts data = new PoolCounts();

			if (xmlReader.IsStartElement() == false)
				throw new InvalidOperationException();

			bool isEmpty = xmlReader.IsEmptyElement;

			if ((xmlReader.Read() == false) || isEmpty)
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
									case "LastChecked":
										// The reader is still on the LastChecked start tag here;
										// the external deserializer consumes the whole element
										// including its end tag, as this method's own loop relies
										// on for every child.
										data.LastChecked = await this.externalSerializer0.DeserializeAsync(xmlReader);
										break;
									case "PoolCount":
										data.PoolCount = xmlReader.ReadElementContentAsNullableInt32();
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
	
		/// <summary>
		/// Writes up to fourteen optional Ticket fields in a fixed order; the reader matches by
		/// name, so the order does not matter when reading back.
		/// </summary>
		async Task Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.Ticket>.SerializeAsync(Solridex.ShadowSync.Model.Ticket element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);

			if (element.Number != null)
				xmlWriter.WriteElementString("Number", NAMESPACE_ShadowSync, element.Number.Value.ToString());
		
			// User, Application and Assignee are Uris written as their ToString text.
			if (element.User != null)
				xmlWriter.WriteElementString("User", NAMESPACE_ShadowSync, element.User.ToString().RemoveInvalidXmlCharacters());
		
			if (element.Application != null)
				xmlWriter.WriteElementString("Application", NAMESPACE_ShadowSync, element.Application.ToString().RemoveInvalidXmlCharacters());
		
			if (element.Assignee != null)
				xmlWriter.WriteElementString("Assignee", NAMESPACE_ShadowSync, element.Assignee.ToString().RemoveInvalidXmlCharacters());
		
			// Caller, PhoneNumber, EmailAddress and Message are plain strings passed through
			// RemoveInvalidXmlCharacters before writing.
			if (element.Caller != null)
				xmlWriter.WriteElementString("Caller", NAMESPACE_ShadowSync, element.Caller.RemoveInvalidXmlCharacters());
		
			if (element.PhoneNumber != null)
				xmlWriter.WriteElementString("PhoneNumber", NAMESPACE_ShadowSync, element.PhoneNumber.RemoveInvalidXmlCharacters());
		
			if (element.EmailAddress != null)
				xmlWriter.WriteElementString("EmailAddress", NAMESPACE_ShadowSync, element.EmailAddress.RemoveInvalidXmlCharacters());
		
			if (element.Message != null)
				xmlWriter.WriteElementString("Message", NAMESPACE_ShadowSync, element.Message.RemoveInvalidXmlCharacters());
		
			// DateOpened and DateClosed each open their element and let externalSerializer0 fill
			// and close it, as with LastChecked above.
			if (element.DateOpened != null)
			{
				xmlWriter.WriteStartElement("DateOpened", NAMESPACE_ShadowSync);
				await this.externalSerializer0.SerializeAsync(element.DateOpened, xmlWriter);
			}
		
			if (element.DateClosed != null)
			{
				xmlWriter.WriteStartElement("DateClosed", NAMESPACE_ShadowSync);
				await this.externalSerializer0.SerializeAsync(element.DateClosed, xmlWriter);
			}
		
			// Submitter, Priority and Status are also written from ToString; the deserializer
			// reads all three back as Uris.
			if (element.Submitter != null)
				xmlWriter.WriteElementString("Submitter", NAMESPACE_ShadowSync, element.Submitter.ToString().RemoveInvalidXmlCharacters());
		
			if (element.Priority != null)
				xmlWriter.WriteElementString("Priority", NAMESPACE_ShadowSync, element.Priority.ToString().RemoveInvalidXmlCharacters());
		
			if (element.Status != null)
				xmlWriter.WriteElementString("Status", NAMESPACE_ShadowSync, element.Status.ToString().RemoveInvalidXmlCharacters());
		
			// TranscriptionID is a nullable integer written from Value.ToString, like Number.
			if (element.TranscriptionID != null)
				xmlWriter.WriteElementString("TranscriptionID", NAMESPACE_ShadowSync, element.TranscriptionID.Value.ToString());

			// Closes the ticket element opened by the caller.
			xmlWriter.WriteEndElement();
		}
	
		/// <summary>
		/// Fills a Ticket from children in any order; if a child name appears twice, the later
		/// value overwrites the earlier one.
		/// </summary>
		async Task<Solridex.ShadowSync.Model.Ticket> Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.Ticket>.DeserializeAsync(XmlReader xmlReader)
		{
			Ticket data = new Ticket();

			if (xmlReader.IsStartElement() == false)
				throw new InvalidOperationException();

			bool isEmpty = xmlReader.IsEmptyElement;

			if ((xmlReader.Read() == false) || isEmpty)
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
									case "Number":
										// Number and TranscriptionID are the two nullable Int32
										// fields; the rest are Uris, strings or dates.
										data.Number = xmlReader.ReadElementContentAsNullableInt32();
										break;
									case "User":
										data.User = xmlReader.ReadElementContentAsUri();
										break;
									case "Application":
										data.Application = xmlReader.ReadElementContentAsUri();
										break;
									case "Assignee":
										data.Assignee = xmlReader.ReadElementContentAsUri();
										break;
									case "Caller":
										data.Caller = xmlReader.ReadElementContentAsString();
										break;
									case "PhoneNumber":
										data.PhoneNumber = xmlReader.ReadElementContentAsString();
										break;
									case "EmailAddress":
										data.EmailAddress = xmlReader.ReadElementContentAsString();
										break;
									case "Message":
										data.Message = xmlReader.ReadElementContentAsString();
										break;
									case "DateOpened":
										// Both date children go through the same
										// externalSerializer0 instance, which leaves the reader
										// past each date element's end tag.
										data.DateOpened = await this.externalSerializer0.DeserializeAsync(xmlReader);
										break;
									case "DateClosed":
										data.DateClosed = await this.externalSerializer0.DeserializeAsync(xmlReader);
										break;
									case "Submitter":
										// Submitter, Priority and Status are parsed as Uris,
										// matching the ToString text the serializer writes for
										// them.
										data.Submitter = xmlReader.ReadElementContentAsUri();
										break;
									case "Priority":
										data.Priority = xmlReader.ReadElementContentAsUri();
										break;
									case "Status":
										data.Status = xmlReader.ReadElementContentAsUri();
										break;
									case "TranscriptionID":
										data.TranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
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
	
		/// <summary>
		/// Writes PatientId, PatientName and OrderNumber as filtered strings, skipping nulls, then
		/// closes the caller's element.
		/// </summary>
		async Task Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.EncounterSearch>.SerializeAsync(Solridex.ShadowSync.Model.EncounterSearch element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);

			if (element.PatientId != null)
				xmlWriter.WriteElementString("PatientId", NAMESPACE_ShadowSync, element.PatientId.RemoveInvalidXmlCharacters());
		
			if (element.PatientName != null)
				xmlWriter.WriteElementString("PatientName", NAMESPACE_ShadowSync, element.PatientName.RemoveInvalidXmlCharacters());
		
			if (element.OrderNumber != null)
				xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, element.OrderNumber.RemoveInvalidXmlCharacters());

			xmlWriter.WriteEndElement();
		}
	
		/// <summary>
		/// Reads the three search fields as strings; an empty wrapper yields an object with all
		/// three at their defaults.
		/// </summary>
		async Task<Solridex.ShadowSync.Model.EncounterSearch> Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.EncounterSearch>.DeserializeAsync(XmlReader xmlReader)
		{
			EncounterSearch data = new EncounterSearch();

			if (xmlReader.IsStartElement() == false)
				throw new InvalidOperationException();

			bool isEmpty = xmlReader.IsEmptyElement;

			if ((xmlReader.Read() == false) || isEmpty)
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
									case "PatientId":
										data.PatientId = xmlReader.ReadElementContentAsString();
										break;
									case "PatientName":
										data.PatientName = xmlReader.ReadElementContentAsString();
										break;
									case "OrderNumber":
										data.OrderNumber = xmlReader.ReadElementContentAsString();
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
	
		/// <summary>
		/// Writes Code, Name and Description, each only when non-null.
		/// </summary>
		async Task Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.LocationResource>.SerializeAsync(Solridex.ShadowSync.Model.LocationResource element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);

			if (element.Code != null)
				xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
		
			if (element.Name != null)
				xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
		
			if (element.Description != null)
				xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());

			xmlWriter.WriteEndElement();
		}
	
		/// <summary>
		/// Reads Code, Name and Description as strings, skipping anything else.
		/// </summary>
		async Task<Solridex.ShadowSync.Model.LocationResource> Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.LocationResource>.DeserializeAsync(XmlReader xmlReader)
		{
			LocationResource data = new LocationResource();

			if (xmlReader.IsStartElement() == false)
				throw new InvalidOperationException();

			bool isEmpty = xmlReader.IsEmptyElement;

			if ((xmlReader.Read() == false) || isEmpty)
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
									case "Code":
										data.Code = xmlReader.ReadElementContentAsString();
										break;
									case "Name":
										data.Name = xmlReader.ReadElementContentAsString();
										break;
									case "Description":
										data.Description = xmlReader.ReadElementContentAsString();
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
	
		/// <summary>
		/// Writes the two upgrade flags and the Info and VersionNumber strings, then closes the
		/// caller's element.
		/// </summary>
		async Task Solridex.Core.IXmlSerializer<Solridex.ShadowSync.Model.ProgramVersion>.SerializeAsync(Solridex.ShadowSync.Model.ProgramVersion element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);

			// The nullable booleans are written from Value.ToString, which gives the text True or
			// False; a null flag omits its element.
			if (element.IsUpgradeRequired != null)
				xmlWriter.WriteElementString("IsUpgradeRequired", NAMESPACE_ShadowSync, element.IsUpgradeRequired.Value.ToString());
		
			if (element.IsUpgradeAvailable != null)
				xmlWriter.WriteElementString("IsUpgradeAvailable", NAMESPACE_ShadowSync, element.IsUpgradeAvailable.Value.ToString());
		
			// Info and VersionNumber are plain strings passed through RemoveInvalidXmlCharacters.
			if (element.Info != null)
				xmlWriter.WriteElementString("Info", NAMESPACE_ShadowSync, element.Info.RemoveInvalidXmlCharacters());
		
			if (element.VersionNumber != null)
				xmlWriter.WriteElementString("VersionNumber", NAMESPACE_ShadowSync, element.VersionNumber.RemoveInvalidXmlCharacters());

			// Closes the element opened by the caller, matching every other serializer here.
			xmlWriter.WriteEndElement();
		}
	}
}
