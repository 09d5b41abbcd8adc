/*
 * Converts three model types (patients, password-complexity settings and transcriptions) to and
 * from XML, as part of one class that implements IXmlSerializer<T> for many model types. Each
 * SerializeAsync expects its caller to have already opened the element for the object. It writes
 * any missing namespace declarations, then one child element per property that is set, then closes
 * that element. A nested object is written by opening its element and handing off to the matching
 * serializer, which closes it. Each DeserializeAsync starts on the object's start tag, dispatches
 * children by namespace and local name, skips anything unknown, and consumes the end tag so the
 * caller resumes at the next sibling.
 */
using System;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.Model.Serializers
{
	public partial class
	XmlModelObjectSerializer
	:
		Solridex.Core.IXmlSerializer<Model.AddressConstruct>,
		Solridex.Core.IXmlSerializer<Model.UriKeyValueConstruct>,
		Solridex.Core.IXmlSerializer<Model.DateRangeConstruct>,
		Solridex.Core.IXmlSerializer<Model.Associate>,
		Solridex.Core.IXmlSerializer<Model.AssociateType>,
		Solridex.Core.IXmlSerializer<Model.AdditionalAuthenticator>,
		Solridex.Core.IXmlSerializer<Model.AuthorGroup>,
		Solridex.Core.IXmlSerializer<Model.CDASection>,
		Solridex.Core.IXmlSerializer<Model.CompanySupportInformation>,
		Solridex.Core.IXmlSerializer<Model.PoolCounts>,
		Solridex.Core.IXmlSerializer<Model.Ticket>,
		Solridex.Core.IXmlSerializer<Model.EncounterSearch>,
		Solridex.Core.IXmlSerializer<Model.LocationResource>,
		Solridex.Core.IXmlSerializer<Model.ProgramVersion>,
		Solridex.Core.IXmlSerializer<Model.CorrectionItem>,
		Solridex.Core.IXmlSerializer<Model.CompanyClientRelationship>,
		Solridex.Core.IXmlSerializer<Model.CompanyUserSettings>,
		Solridex.Core.IXmlSerializer<Model.Company>,
		Solridex.Core.IXmlSerializer<Model.ClientSettings>,
		Solridex.Core.IXmlSerializer<Model.ClientUserSettings>,
		Solridex.Core.IXmlSerializer<Model.Encounter>,
		Solridex.Core.IXmlSerializer<Model.EncounterTarget>,
		Solridex.Core.IXmlSerializer<Model.PatientLetter>,
		Solridex.Core.IXmlSerializer<Model.FeedbackCounts>,
		Solridex.Core.IXmlSerializer<Model.AccountLink>,
		Solridex.Core.IXmlSerializer<Model.TranscriptionCounts>,
		Solridex.Core.IXmlSerializer<Model.TranscriptionReportSearch>,
		Solridex.Core.IXmlSerializer<Model.TranscriptionReportEntry>,
		Solridex.Core.IXmlSerializer<Model.TranscriptionLogSearch>,
		Solridex.Core.IXmlSerializer<Model.TranscriptionLogEntry>,
		Solridex.Core.IXmlSerializer<Model.DocumentTypeGroup>,
		Solridex.Core.IXmlSerializer<Model.DocumentTypeSettings>,
		Solridex.Core.IXmlSerializer<Model.ProblemListCategory>,
		Solridex.Core.IXmlSerializer<Model.Authentication>,
		Solridex.Core.IXmlSerializer<Model.Attestation>,
		Solridex.Core.IXmlSerializer<Model.TranscriptionAppends>,
		Solridex.Core.IXmlSerializer<Model.DictationTemplateInfo>,
		Solridex.Core.IXmlSerializer<Model.DocumentTemplateInfo>,
		Solridex.Core.IXmlSerializer<Model.QARatingSettings>,
		Solridex.Core.IXmlSerializer<Model.QAFeedbackRating>,
		Solridex.Core.IXmlSerializer<Model.QACategory>,
		Solridex.Core.IXmlSerializer<Model.OptionalVariable>,
		Solridex.Core.IXmlSerializer<Model.PoolSettings>,
		Solridex.Core.IXmlSerializer<Model.QAProgram>,
		Solridex.Core.IXmlSerializer<Model.QARating>,
		Solridex.Core.IXmlSerializer<Model.Resource>,
		Solridex.Core.IXmlSerializer<Model.UserFieldsConstruct>,
		Solridex.Core.IXmlSerializer<Model.NameConstruct>,
		Solridex.Core.IXmlSerializer<Model.Appointment>,
		Solridex.Core.IXmlSerializer<Model.AppointmentSearch>,
		Solridex.Core.IXmlSerializer<Model.Checkout>,
		Solridex.Core.IXmlSerializer<Model.ClientLabels>,
		Solridex.Core.IXmlSerializer<Model.Patient>,
		Solridex.Core.IXmlSerializer<Model.PasswordComplexitySettings>,
		Solridex.Core.IXmlSerializer<Model.Transcription>,
		Solridex.Core.IXmlSerializer<Model.TranscriptionSearch>,
		Solridex.Core.IXmlSerializer<Model.TranscriptionTag>,
		Solridex.Core.IXmlSerializer<Model.CDAOptions>,
		Solridex.Core.IXmlSerializer<Model.WorkflowFolder>,
		Solridex.Core.IXmlSerializer<Model.WorkItemLogEntry>,
		Solridex.Core.IXmlSerializer<Model.WorkItem>,
		Solridex.Core.IXmlSerializer<Model.Client>,
		Solridex.Core.IXmlSerializer<Model.ClientUser>,
		Solridex.Core.IXmlSerializer<Model.CompanyUser>,
		Solridex.Core.IXmlSerializer<Model.CompanyUserContactInfo>,
		Solridex.Core.IXmlSerializer<Model.DocumentType>,
		Solridex.Core.IXmlSerializer<Model.Location>,
		Solridex.Core.IXmlSerializer<Model.Emulation>,
		Solridex.Core.IXmlSerializer<Model.EmulationPrompt>,
		Solridex.Core.IXmlSerializer<Model.PatientVisit>,
		Solridex.Core.IXmlSerializer<Model.PatientVisit_WITHPATIENT>,
		Solridex.Core.IXmlSerializer<Model.PatientOrder>,
		Solridex.Core.IXmlSerializer<Model.DictationInfo>,
		Solridex.Core.IXmlSerializer<Model.DictationOrderInfo>,
		Solridex.Core.IXmlSerializer<Model.Program>,
		Solridex.Core.IXmlSerializer<Model.TicketAttachment>,
		Solridex.Core.IXmlSerializer<Model.DocumentServiceJob>,
		Solridex.Core.IXmlSerializer<Model.Device>,
		Solridex.Core.IXmlSerializer<Model.DeviceFolder>,
		Solridex.Core.IXmlSerializer<Model.DeviceFolderConfigurationOption>,
		Solridex.Core.IXmlSerializer<Model.Notification>,
		Solridex.Core.IXmlSerializer<Model.ClientSupportInformation>,
		Solridex.Core.IXmlSerializer<Model.WorkflowSearch>,
		Solridex.Core.IXmlSerializer<Model.UserAppointmentSearch>,
		Solridex.Core.IXmlSerializer<Model.AddressConfiguration>,
		Solridex.Core.IXmlSerializer<Model.ClientUserContactInfo>
	{
		// Writes a patient's properties as children of an element the caller has already opened,
		// then closes that element with the final WriteEndElement. Properties that are null
		// produce no element at all, so the output carries only what is set.
		async Task Solridex.Core.IXmlSerializer<Model.Patient>.SerializeAsync(Model.Patient element, System.Xml.XmlWriter xmlWriter)
		{
			// Namespace declarations are attributes, so they must be written before any child
			// element; XmlWriter rejects attributes once content has started. LookupPrefix returns
			// null only when no enclosing element already declares the namespace, so a patient
			// nested inside a transcription reuses the transcription's declarations instead of
			// repeating them.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			if (xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
			}
			// Id is a Uri here. default(Uri) is null, so this is a plain null check, and the Uri
			// is written in its ToString form.
			if (default(global::System.Uri) != element.Id)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
			}
			if (element.Code != null)
			{
				xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Code));
			}
			if (element.Name != null)
			{
				// Only the start tag is written here. The NameConstruct serializer writes the
				// children and is relied on to close this element, as the serializers in this file
				// do with their own closing WriteEndElement; otherwise the final WriteEndElement
				// below would close the wrong element.
				xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);
				await
				((Solridex.Core.IXmlSerializer<Model.NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
			}
			if (element.Birthdate != null)
			{
				// Date values are delegated to externalSerializer2 with the same open-here,
				// close-there pattern. Its reader counterpart is used for the same names in
				// DeserializeAsync.
				xmlWriter.WriteStartElement("Birthdate", NAMESPACE_ShadowSync);
				await
				externalSerializer2.SerializeAsync(element.Birthdate, xmlWriter);
			}
			if (element.Gender != null)
			{
				xmlWriter.WriteElementString("Gender", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Gender));
			}
			if (element.HomePhone != null)
			{
				xmlWriter.WriteElementString("HomePhone", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.HomePhone));
			}
			if (element.WorkPhone != null)
			{
				xmlWriter.WriteElementString("WorkPhone", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.WorkPhone));
			}
			if (element.Company != null)
			{
				xmlWriter.WriteElementString("Company", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Company));
			}
			if (element.AppointmentDate != null)
			{
				xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
				await
				externalSerializer2.SerializeAsync(element.AppointmentDate, xmlWriter);
			}
			if (element.Address != null)
			{
				xmlWriter.WriteStartElement("Address", NAMESPACE_ShadowSync);
				await
				((Solridex.Core.IXmlSerializer<Model.AddressConstruct>)this).SerializeAsync(element.Address, xmlWriter);
			}
			if (element.Location != null)
			{
				xmlWriter.WriteStartElement("Location", NAMESPACE_ShadowSync);
				await
				((Solridex.Core.IXmlSerializer<Model.Location>)this).SerializeAsync(element.Location, xmlWriter);
			}
			// Data is the one child placed in the UserFields namespace. The reader looks for it
			// only under that namespace, so a Data element in the ShadowSync namespace would be
			// skipped on reading.
			if (element.Data != null)
			{
				xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
				await
				((Solridex.Core.IXmlSerializer<Model.UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
			}
			// AddToDB is a nullable bool written with bool.ToString, which yields "True" or
			// "False". When the value is null, no element is written and a reader leaves the
			// property unset.
			if (element.AddToDB.HasValue)
			{
				xmlWriter.WriteElementString("AddToDB", NAMESPACE_ShadowSync, element.AddToDB.Value.ToString());
			}
			// Closes the element the caller opened, which keeps the contract that nested
			// serializers end the element they were handed.
			xmlWriter.WriteEndElement();
		}

		// Reads one patient element and leaves the reader just past its end tag. The object is
		// created before any reading, so an empty element such as <Patient/> yields a patient
		// whose properties are all at their constructor defaults.
		async Task<Model.Patient> Solridex.Core.IXmlSerializer<Model.Patient>.DeserializeAsync(System.Xml.XmlReader xmlReader)
		{
			Model.Patient data = new Model.Patient();

			// IsStartElement first skips whitespace, comments and processing instructions, then
			// checks for a start tag. A reader positioned on anything else, such as an end tag or
			// text, is rejected rather than read.
			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}
			// IsEmptyElement must be captured before Read, because after Read the property
			// describes the next node instead of this one.
			bool isEmptyElement = xmlReader.IsEmptyElement;
			// For a self-closing element, Read has already moved past the whole element, so the
			// method returns without looking for an end tag. A false result means the input ended
			// and nothing more can be read.
			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}
			// The loop has no exit of its own. It ends only at the EndElement case, and every
			// other branch consumes at least one node, so each pass makes progress.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
				case System.Xml.XmlNodeType.Element:
				{
					// Children are matched on namespace URI and then on local name, so the prefix
					// used in the document does not matter. Children may arrive in any order. If
					// the same child appears twice, the later value overwrites the earlier one.
					switch (xmlReader.NamespaceURI)
					{
						case NAMESPACE_ShadowSync:
							switch (xmlReader.LocalName)
							{
							case "Id":
								// Reads the text content as a Uri, matching the Uri-typed Id the
								// writer emits with ToString.
								data.Id = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
							break;

							case "Code":
								data.Code = xmlReader.ReadElementContentAsString();
							break;

							case "Name":
								// Nested deserializers consume their child's whole element,
								// including its end tag. That is why this loop never sees an inner
								// EndElement and mistakes it for its own.
								data.Name = await ((Solridex.Core.IXmlSerializer<Model.NameConstruct>)this).DeserializeAsync(xmlReader);
							break;

							case "Birthdate":
								data.Birthdate = await externalSerializer2.DeserializeAsync(xmlReader);
							break;

							case "Gender":
								data.Gender = xmlReader.ReadElementContentAsString();
							break;

							case "HomePhone":
								data.HomePhone = xmlReader.ReadElementContentAsString();
							break;

							case "WorkPhone":
								data.WorkPhone = xmlReader.ReadElementContentAsString();
							break;

							case "Company":
								data.Company = xmlReader.ReadElementContentAsString();
							break;

							case "AppointmentDate":
								data.AppointmentDate = await externalSerializer2.DeserializeAsync(xmlReader);
							break;

							case "Address":
								data.Address = await ((Solridex.Core.IXmlSerializer<Model.AddressConstruct>)this).DeserializeAsync(xmlReader);
							break;

							case "Location":
								data.Location = await ((Solridex.Core.IXmlSerializer<Model.Location>)this).DeserializeAsync(xmlReader);
							break;

							case "AddToDB":
								// Reads the "True"/"False" text the writer produces back into the
								// nullable AddToDB.
								data.AddToDB = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
							break;

							// Unknown ShadowSync children are skipped with their whole subtree, so
							// elements added by newer writers do not break older readers.
							default:
								await xmlReader.SkipAsync();
							break;
							}
						break;

						// Only Data is recognised in the UserFields namespace. This mirrors the
						// writer, which places only Data there.
						case NAMESPACE_UserFields:
							switch (xmlReader.LocalName)
							{
							case "Data":
								data.Data = await ((Solridex.Core.IXmlSerializer<Model.UserFieldsConstruct>)this).DeserializeAsync(xmlReader);
							break;

							default:
								await xmlReader.SkipAsync();
							break;
							}
						break;

						// Elements from any other namespace are skipped whole.
						default:
							await xmlReader.SkipAsync();
						break;
					}
				}
				break;

				// By reading to the end element, we will always reach an ending node,
				// and stop reading.
				case System.Xml.XmlNodeType.EndElement:
				{
					// The first EndElement at this level is the patient's own closing tag.
					// Consuming it leaves the reader on the next sibling, where a parent such as
					// the transcription reader continues its own loop.
					xmlReader.ReadEndElement();
					return data;
				}

				// Text, whitespace and comments between children carry no data and are stepped
				// over.
				default:
					await xmlReader.SkipAsync();
				break;
				}
			}
		}

		// Writes only nullable numeric and boolean settings, so just the ShadowSync namespace is
		// needed and there are no nested objects. Comparing a Nullable to null is the same test as
		// HasValue.
		async Task Solridex.Core.IXmlSerializer<Model.PasswordComplexitySettings>.SerializeAsync(Model.PasswordComplexitySettings element, System.Xml.XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			if (element.MinimumLength != null)
			{
				// Numbers are written with ToString; a minimum length of 8 becomes
				// <MinimumLength>8</MinimumLength>. No text cleanup is applied here, unlike the
				// string properties elsewhere in this file.
				xmlWriter.WriteElementString("MinimumLength", NAMESPACE_ShadowSync, element.MinimumLength.Value.ToString());
			}
			if (element.HistoryCount != null)
			{
				xmlWriter.WriteElementString("HistoryCount", NAMESPACE_ShadowSync, element.HistoryCount.Value.ToString());
			}
			if (element.PatternLength != null)
			{
				xmlWriter.WriteElementString("PatternLength", NAMESPACE_ShadowSync, element.PatternLength.Value.ToString());
			}
			if (element.IsCaseSensitive != null)
			{
				xmlWriter.WriteElementString("IsCaseSensitive", NAMESPACE_ShadowSync, element.IsCaseSensitive.Value.ToString());
			}
			if (element.RequireUpperCase != null)
			{
				xmlWriter.WriteElementString("RequireUpperCase", NAMESPACE_ShadowSync, element.RequireUpperCase.Value.ToString());
			}
			if (element.RequireLowerCase != null)
			{
				xmlWriter.WriteElementString("RequireLowerCase", NAMESPACE_ShadowSync, element.RequireLowerCase.Value.ToString());
			}
			if (element.RequireNumerical != null)
			{
				xmlWriter.WriteElementString("RequireNumerical", NAMESPACE_ShadowSync, element.RequireNumerical.Value.ToString());
			}
			if (element.RequireSpecial != null)
			{
				xmlWriter.WriteElementString("RequireSpecial", NAMESPACE_ShadowSync, element.RequireSpecial.Value.ToString());
			}
			if (element.UsernamePatternLength != null)
			{
				xmlWriter.WriteElementString("UsernamePatternLength", NAMESPACE_ShadowSync, element.UsernamePatternLength.Value.ToString());
			}
			// Closes the element the caller opened, as every serializer here does.
			xmlWriter.WriteEndElement();
		}

		// Reads password-complexity settings with the same structure as the patient reader:
		// start-tag check, empty-element shortcut, dispatch by name, and consuming its own end
		// tag. Settings whose elements are absent stay null.
		async Task<Model.PasswordComplexitySettings> Solridex.Core.IXmlSerializer<Model.PasswordComplexitySettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
		{
			Model.PasswordComplexitySettings data = new Model.PasswordComplexitySettings();

			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}
			bool isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}
			while (true)
			{
				switch (xmlReader.NodeType)
				{
				case System.Xml.XmlNodeType.Element:
				{
					switch (xmlReader.NamespaceURI)
					{
						case NAMESPACE_ShadowSync:
							switch (xmlReader.LocalName)
							{
							case "MinimumLength":
								// Integer settings go through the nullable Int32 reader, and
								// boolean flags go through the nullable Boolean reader below,
								// matching the ToString output of the writer.
								data.MinimumLength = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
							break;

							case "HistoryCount":
								data.HistoryCount = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
							break;

							case "PatternLength":
								data.PatternLength = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
							break;

							case "IsCaseSensitive":
								data.IsCaseSensitive = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
							break;

							case "RequireUpperCase":
								data.RequireUpperCase = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
							break;

							case "RequireLowerCase":
								data.RequireLowerCase = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
							break;

							case "RequireNumerical":
								data.RequireNumerical = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
							break;

							case "RequireSpecial":
								data.RequireSpecial = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
							break;

							case "UsernamePatternLength":
								data.UsernamePatternLength = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
							break;

							default:
								await xmlReader.SkipAsync();
							break;
							}
						break;

						// This type declares nothing outside ShadowSync, so every
						// foreign-namespace element is skipped.
						default:
							await xmlReader.SkipAsync();
						break;
					}
				}
				break;

				// By reading to the end element, we will always reach an ending node,
				// and stop reading.
				case System.Xml.XmlNodeType.EndElement:
				{
					xmlReader.ReadEndElement();
					return data;
				}

				default:
					await xmlReader.SkipAsync();
				break;
				}
			}
		}

		// Writes a transcription, nesting full user, patient, location, document-type, signature
		// and appends objects through the matching serializers of this class.
		async Task Solridex.Core.IXmlSerializer<Model.Transcription>.SerializeAsync(Model.Transcription element, System.Xml.XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			// Declaring UserFields here as well as ShadowSync means nested objects, such as the
			// patient, find both prefixes already in scope and emit no duplicate declarations.
			if (xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
			}
			// Unlike the patient's Uri Id, this Id is a nullable number written with ToString.
			if (element.Id != null)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.Value.ToString());
			}
			if (element.DateDictated != null)
			{
				xmlWriter.WriteStartElement("DateDictated", NAMESPACE_ShadowSync);
				await
				externalSerializer2.SerializeAsync(element.DateDictated, xmlWriter);
			}
			if (element.AppointmentDate != null)
			{
				xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
				await
				externalSerializer2.SerializeAsync(element.AppointmentDate, xmlWriter);
			}
			// The user is written with the ClientUser serializer. The reader uses the same type
			// for the User element, so the two sides must change together.
			if (element.User != null)
			{
				xmlWriter.WriteStartElement("User", NAMESPACE_ShadowSync);
				await
				((Solridex.Core.IXmlSerializer<Model.ClientUser>)this).SerializeAsync(element.User, xmlWriter);
			}
			// The nested patient follows the same contract as any other nested object: its element
			// is opened here and closed by the patient serializer.
			if (element.Patient != null)
			{
				xmlWriter.WriteStartElement("Patient", NAMESPACE_ShadowSync);
				await
				((Solridex.Core.IXmlSerializer<Model.Patient>)this).SerializeAsync(element.Patient, xmlWriter);
			}
			if (element.Location != null)
			{
				xmlWriter.WriteStartElement("Location", NAMESPACE_ShadowSync);
				await
				((Solridex.Core.IXmlSerializer<Model.Location>)this).SerializeAsync(element.Location, xmlWriter);
			}
			if (element.Data != null)
			{
				xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
				await
				((Solridex.Core.IXmlSerializer<Model.UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
			}
			if (element.Comment != null)
			{
				xmlWriter.WriteElementString("Comment", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Comment));
			}
			// The WorkType element holds a whole DocumentType object. The separate DocumentType
			// element below is a plain string, so the two names are not interchangeable.
			if (element.WorkType != null)
			{
				xmlWriter.WriteStartElement("WorkType", NAMESPACE_ShadowSync);
				await
				((Solridex.Core.IXmlSerializer<Model.DocumentType>)this).SerializeAsync(element.WorkType, xmlWriter);
			}
			if (element.ReceiptCode != null)
			{
				xmlWriter.WriteElementString("ReceiptCode", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.ReceiptCode));
			}
			if (element.DocumentType != null)
			{
				xmlWriter.WriteElementString("DocumentType", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DocumentType));
			}
			// Folder and Status are Uri values. As with the patient Id, default(Uri) is null, so
			// these lines skip null and otherwise write the ToString form.
			if (default(global::System.Uri) != element.Folder)
			{
				xmlWriter.WriteElementString("Folder", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Folder.ToString()));
			}
			if (default(global::System.Uri) != element.Status)
			{
				xmlWriter.WriteElementString("Status", NAMESPACE_ShadowSync, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Status.ToString()));
			}
			// Actions, Tags and Authorizers are written by the serializer fields
			// internalSerializer15, 16 and 17 rather than by this class's own interface
			// implementations. Each reader case below uses the same field, so the pairs must stay
			// matched.
			if (element.Actions != null)
			{
				xmlWriter.WriteStartElement("Actions", NAMESPACE_ShadowSync);
				await
				internalSerializer15.SerializeAsync(element.Actions, xmlWriter);
			}
			if (element.Tags != null)
			{
				xmlWriter.WriteStartElement("Tags", NAMESPACE_ShadowSync);
				await
				internalSerializer16.SerializeAsync(element.Tags, xmlWriter);
			}
			if (element.Authorizers != null)
			{
				xmlWriter.WriteStartElement("Authorizers", NAMESPACE_ShadowSync);
				await
				internalSerializer17.SerializeAsync(element.Authorizers, xmlWriter);
			}
			if (element.CurrentSignature != null)
			{
				xmlWriter.WriteStartElement("CurrentSignature", NAMESPACE_ShadowSync);
				await
				((Solridex.Core.IXmlSerializer<Model.Authentication>)this).SerializeAsync(element.CurrentSignature, xmlWriter);
			}
			if (element.Appends != null)
			{
				xmlWriter.WriteStartElement("Appends", NAMESPACE_ShadowSync);
				await
				((Solridex.Core.IXmlSerializer<Model.TranscriptionAppends>)this).SerializeAsync(element.Appends, xmlWriter);
			}
			// IsStat is a nullable bool written as "True" or "False" only when set.
			if (element.IsStat.HasValue)
			{
				xmlWriter.WriteElementString("IsStat", NAMESPACE_ShadowSync, element.IsStat.Value.ToString());
			}
			if (element.DateArchived != null)
			{
				xmlWriter.WriteStartElement("DateArchived", NAMESPACE_ShadowSync);
				await
				externalSerializer2.SerializeAsync(element.DateArchived, xmlWriter);
			}
			// Closes the transcription element the caller opened.
			xmlWriter.WriteEndElement();
		}

		// Reads a transcription and every nested object it carries. Each nested reader consumes
		// its child's element, so this loop only ever sees its direct children and finally its own
		// end tag.
		async Task<Model.Transcription> Solridex.Core.IXmlSerializer<Model.Transcription>.DeserializeAsync(System.Xml.XmlReader xmlReader)
		{
			Model.Transcription data = new Model.Transcription();

			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}
			bool isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}
			while (true)
			{
				switch (xmlReader.NodeType)
				{
				case System.Xml.XmlNodeType.Element:
				{
					switch (xmlReader.NamespaceURI)
					{
						case NAMESPACE_ShadowSync:
							switch (xmlReader.LocalName)
							{
							case "Id":
								// The Id is read as a nullable Int32, matching the numeric form
								// the writer produces.
								data.Id = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
							break;

							case "DateDictated":
								data.DateDictated = await externalSerializer2.DeserializeAsync(xmlReader);
							break;

							case "AppointmentDate":
								data.AppointmentDate = await externalSerializer2.DeserializeAsync(xmlReader);
							break;

							case "User":
								data.User = await ((Solridex.Core.IXmlSerializer<Model.ClientUser>)this).DeserializeAsync(xmlReader);
							break;

							case "Patient":
								data.Patient = await ((Solridex.Core.IXmlSerializer<Model.Patient>)this).DeserializeAsync(xmlReader);
							break;

							case "Location":
								data.Location = await ((Solridex.Core.IXmlSerializer<Model.Location>)this).DeserializeAsync(xmlReader);
							break;

							case "Comment":
								data.Comment = xmlReader.ReadElementContentAsString();
							break;

							case "WorkType":
								// The WorkType element is read as a DocumentType object, while the
								// DocumentType element two cases below is read as a string,
								// mirroring the writer.
								data.WorkType = await ((Solridex.Core.IXmlSerializer<Model.DocumentType>)this).DeserializeAsync(xmlReader);
							break;

							case "ReceiptCode":
								data.ReceiptCode = xmlReader.ReadElementContentAsString();
							break;

							case "DocumentType":
								data.DocumentType = xmlReader.ReadElementContentAsString();
							break;

							case "Folder":
								data.Folder = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
							break;

							case "Status":
								data.Status = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
							break;

							case "Actions":
								// These three properties use the same serializer fields as the
								// writer, 15 for Actions, 16 for Tags and 17 for Authorizers.
								data.Actions = await internalSerializer15.DeserializeAsync(xmlReader);
							break;

							case "Tags":
								data.Tags = await internalSerializer16.DeserializeAsync(xmlReader);
							break;

							case "Authorizers":
								data.Authorizers = await internalSerializer17.DeserializeAsync(xmlReader);
							break;

							case "CurrentSignature":
								data.CurrentSignature = await ((Solridex.Core.IXmlSerializer<Model.Authentication>)this).DeserializeAsync(xmlReader);
							break;

							case "Appends":
								data.Appends = await ((Solridex.Core.IXmlSerializer<Model.TranscriptionAppends>)this).DeserializeAsync(xmlReader);
							break;

							case "IsStat":
								data.IsStat = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
							break;

							case "DateArchived":
								data.DateArchived = await externalSerializer2.DeserializeAsync(xmlReader);
							break;

							default:
								await xmlReader.SkipAsync();
							break;
							}
						break;

						// As in the patient reader, Data is accepted only under UserFields, and
						// every other name in that namespace is skipped.
						case NAMESPACE_UserFields:
							switch (xmlReader.LocalName)
							{
							case "Data":
								data.Data = await ((Solridex.Core.IXmlSerializer<Model.UserFieldsConstruct>)this).DeserializeAsync(xmlReader);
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
				}
				break;

				// By reading to the end element, we will always reach an ending node,
				// and stop reading.
				case System.Xml.XmlNodeType.EndElement:
				{
					// Consuming the transcription's own end tag hands the reader back to the
					// caller positioned after this element.
					xmlReader.ReadEndElement();
					return data;
				}

				default:
					await xmlReader.SkipAsync();
				break;
				}
			}
		}
	}
}
