/*
 * Turns model objects into XML and back through explicit IXmlSerializer<T> implementations on one
 * partial class. Writing splits ownership of each element: the caller opens it with
 * WriteStartElement, and the serializer declares any missing namespace prefix, writes each
 * non-null member as a child, and closes that same element. Nested objects and lists repeat this
 * split through calls back into the class or into its serializer fields. Reading mirrors it: each
 * reader starts on a start tag, dispatches children by namespace and local name, skips everything
 * else and consumes the end tag, so the readers here accept children in any order.
 */
using Solridex.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.ShadowSync.Model.Serializers
{
	// The members no other part of this class provides: the WorkItem writer, the readers and
	// writers of the types the WorkItem holds (DictationInfo, PatientOrder), those of the types
	// with no known members, and the list serializers the constructor creates.
	public partial class XmlModelObjectSerializer
	{
		// Writes the elements the WorkItem reader (XmlModelObjectSerializer.WorkItemReaderAndUsers.cs) takes, in the
		// same namespaces: Data in the user-fields namespace, all others in ShadowSync. Null values
		// are left out and read back as null.
		async Task IXmlSerializer<WorkItem>.SerializeAsync(WorkItem element, XmlWriter xmlWriter)
		{
			// The ShadowSync prefix is declared only when none is in scope, so it lands once on
			// the outermost element; nested calls make the same check, find the prefix and add
			// nothing. The declaration has to come before any child, because an attribute can only
			// follow the caller's still-open start tag.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			// UserFields is declared here, ahead of all children, because Data is written in that
			// namespace near the end, and by then the start tag no longer accepts attributes.
			if (xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
			}
			// Value types are written as the text their ToString gives, and Value is read only
			// after HasValue has been checked.
			if (element.IsCompleted.HasValue)
			{
				xmlWriter.WriteElementString("IsCompleted", NAMESPACE_ShadowSync, element.IsCompleted.Value.ToString());
			}
			if (element.IsInvalidated.HasValue)
			{
				xmlWriter.WriteElementString("IsInvalidated", NAMESPACE_ShadowSync, element.IsInvalidated.Value.ToString());
			}
			if (element.IsRepooled.HasValue)
			{
				xmlWriter.WriteElementString("IsRepooled", NAMESPACE_ShadowSync, element.IsRepooled.Value.ToString());
			}
			if (element.IsModified.HasValue)
			{
				xmlWriter.WriteElementString("IsModified", NAMESPACE_ShadowSync, element.IsModified.Value.ToString());
			}
			if (element.Client != null)
			{
				// Reference-typed members are turned into text with ToString and passed through
				// RemoveInvalidXmlCharacters. WriteElementString then opens, fills and closes the
				// child in one call.
				xmlWriter.WriteElementString("Client", NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.Author != null)
			{
				xmlWriter.WriteElementString("Author", NAMESPACE_ShadowSync, element.Author.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.Location != null)
			{
				xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.DocumentType != null)
			{
				xmlWriter.WriteElementString("DocumentType", NAMESPACE_ShadowSync, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.PatientLetter != null)
			{
				xmlWriter.WriteElementString("PatientLetter", NAMESPACE_ShadowSync, element.PatientLetter.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.HeaderConfiguration != null)
			{
				xmlWriter.WriteElementString("HeaderConfiguration", NAMESPACE_ShadowSync, element.HeaderConfiguration.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.DateDictated.HasValue)
			{
				// Nested values use the split form: this method opens DateDictated, and
				// externalSerializer0 writes the value and is expected to close the element, as
				// every serializer in this file does with the element it is handed. Without that
				// close, later siblings would end up nested inside DateDictated.
				xmlWriter.WriteStartElement("DateDictated", NAMESPACE_ShadowSync);
				await externalSerializer0.SerializeAsync(element.DateDictated, xmlWriter);
			}
			if (element.AppointmentDate.HasValue)
			{
				xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
				await externalSerializer0.SerializeAsync(element.AppointmentDate, xmlWriter);
			}
			if (element.Patient != null)
			{
				xmlWriter.WriteStartElement("Patient", NAMESPACE_ShadowSync);
				// The cast is needed because the Patient members are explicit interface
				// implementations, reachable only through the interface type. The Patient
				// serializer closes the element opened just above.
				await ((IXmlSerializer<Patient>)this).SerializeAsync(element.Patient, xmlWriter);
			}
			if (element.Comments != null)
			{
				// Plain string members need no ToString and go straight through
				// RemoveInvalidXmlCharacters.
				xmlWriter.WriteElementString("Comments", NAMESPACE_ShadowSync, element.Comments.RemoveInvalidXmlCharacters());
			}
			if (element.TranscriptionID.HasValue)
			{
				xmlWriter.WriteElementString("TranscriptionID", NAMESPACE_ShadowSync, element.TranscriptionID.Value.ToString());
			}
			if (element.OriginalTranscriptionID.HasValue)
			{
				xmlWriter.WriteElementString("OriginalTranscriptionID", NAMESPACE_ShadowSync, element.OriginalTranscriptionID.Value.ToString());
			}
			if (element.AppendTranscriptionID.HasValue)
			{
				xmlWriter.WriteElementString("AppendTranscriptionID", NAMESPACE_ShadowSync, element.AppendTranscriptionID.Value.ToString());
			}
			if (element.CorrectionTranscriptionID.HasValue)
			{
				xmlWriter.WriteElementString("CorrectionTranscriptionID", NAMESPACE_ShadowSync, element.CorrectionTranscriptionID.Value.ToString());
			}
			if (element.Priority.HasValue)
			{
				xmlWriter.WriteElementString("Priority", NAMESPACE_ShadowSync, element.Priority.Value.ToString());
			}
			if (element.DateDictationReceived.HasValue)
			{
				xmlWriter.WriteStartElement("DateDictationReceived", NAMESPACE_ShadowSync);
				await externalSerializer0.SerializeAsync(element.DateDictationReceived, xmlWriter);
			}
			if (element.DueDate.HasValue)
			{
				xmlWriter.WriteStartElement("DueDate", NAMESPACE_ShadowSync);
				await externalSerializer0.SerializeAsync(element.DueDate, xmlWriter);
			}
			if (element.DictationLength.HasValue)
			{
				xmlWriter.WriteStartElement("DictationLength", NAMESPACE_ShadowSync);
				// DictationLength and the later TotalIdleTime, InitialIdleTime, TotalActiveTime
				// and DictationIndex share externalSerializer1, while the date members share
				// externalSerializer0.
				await externalSerializer1.SerializeAsync(element.DictationLength, xmlWriter);
			}
			if (element.ReceiptCode != null)
			{
				xmlWriter.WriteElementString("ReceiptCode", NAMESPACE_ShadowSync, element.ReceiptCode.RemoveInvalidXmlCharacters());
			}
			if (element.WorkflowOverride != null)
			{
				xmlWriter.WriteElementString("WorkflowOverride", NAMESPACE_ShadowSync, element.WorkflowOverride.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.IsMarkedForClientReview.HasValue)
			{
				xmlWriter.WriteElementString("IsMarkedForClientReview", NAMESPACE_ShadowSync, element.IsMarkedForClientReview.Value.ToString());
			}
			if (element.IsMarkedForQA.HasValue)
			{
				xmlWriter.WriteElementString("IsMarkedForQA", NAMESPACE_ShadowSync, element.IsMarkedForQA.Value.ToString());
			}
			if (element.QARatingsAreFeedbackOnly.HasValue)
			{
				xmlWriter.WriteElementString("QARatingsAreFeedbackOnly", NAMESPACE_ShadowSync, element.QARatingsAreFeedbackOnly.Value.ToString());
			}
			if (element.WasSplit.HasValue)
			{
				xmlWriter.WriteElementString("WasSplit", NAMESPACE_ShadowSync, element.WasSplit.Value.ToString());
			}
			if (element.ContentType != null)
			{
				xmlWriter.WriteElementString("ContentType", NAMESPACE_ShadowSync, element.ContentType.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.TotalIdleTime.HasValue)
			{
				xmlWriter.WriteStartElement("TotalIdleTime", NAMESPACE_ShadowSync);
				await externalSerializer1.SerializeAsync(element.TotalIdleTime, xmlWriter);
			}
			if (element.InitialIdleTime.HasValue)
			{
				xmlWriter.WriteStartElement("InitialIdleTime", NAMESPACE_ShadowSync);
				await externalSerializer1.SerializeAsync(element.InitialIdleTime, xmlWriter);
			}
			if (element.TotalActiveTime.HasValue)
			{
				xmlWriter.WriteStartElement("TotalActiveTime", NAMESPACE_ShadowSync);
				await externalSerializer1.SerializeAsync(element.TotalActiveTime, xmlWriter);
			}
			if (element.AutoTextCharacters.HasValue)
			{
				xmlWriter.WriteElementString("AutoTextCharacters", NAMESPACE_ShadowSync, element.AutoTextCharacters.Value.ToString());
			}
			if (element.TemplateQTVisibleCharacters.HasValue)
			{
				xmlWriter.WriteElementString("TemplateQTVisibleCharacters", NAMESPACE_ShadowSync, element.TemplateQTVisibleCharacters.Value.ToString());
			}
			if (element.TemplateQTNonVisibleCharacters.HasValue)
			{
				xmlWriter.WriteElementString("TemplateQTNonVisibleCharacters", NAMESPACE_ShadowSync, element.TemplateQTNonVisibleCharacters.Value.ToString());
			}
			if (element.DictationIndex.HasValue)
			{
				xmlWriter.WriteStartElement("DictationIndex", NAMESPACE_ShadowSync);
				await externalSerializer1.SerializeAsync(element.DictationIndex, xmlWriter);
			}
			if (element.Description != null)
			{
				xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
			}
			if (element.AdmitDate.HasValue)
			{
				xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_ShadowSync);
				await externalSerializer0.SerializeAsync(element.AdmitDate, xmlWriter);
			}
			if (element.DischargeDate.HasValue)
			{
				xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_ShadowSync);
				await externalSerializer0.SerializeAsync(element.DischargeDate, xmlWriter);
			}
			if (element.AccountNumber != null)
			{
				xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
			}
			if (element.Bed != null)
			{
				xmlWriter.WriteElementString("Bed", NAMESPACE_ShadowSync, element.Bed.RemoveInvalidXmlCharacters());
			}
			if (element.Floor != null)
			{
				xmlWriter.WriteElementString("Floor", NAMESPACE_ShadowSync, element.Floor.RemoveInvalidXmlCharacters());
			}
			if (element.PatientLocation != null)
			{
				xmlWriter.WriteElementString("PatientLocation", NAMESPACE_ShadowSync, element.PatientLocation.RemoveInvalidXmlCharacters());
			}
			if (element.Tags != null)
			{
				xmlWriter.WriteStartElement("Tags", NAMESPACE_ShadowSync);
				// A non-null list always produces its Tags element, even when it holds no items.
				// The list serializer field then writes the items inside it and closes Tags.
				await internalSerializer23.SerializeAsync(element.Tags, xmlWriter);
			}
			if (element.AdditionalAuthenticators != null)
			{
				xmlWriter.WriteStartElement("AdditionalAuthenticators", NAMESPACE_ShadowSync);
				await internalSerializer7.SerializeAsync(element.AdditionalAuthenticators, xmlWriter);
			}
			if (element.Associates != null)
			{
				xmlWriter.WriteStartElement("Associates", NAMESPACE_ShadowSync);
				await internalSerializer6.SerializeAsync(element.Associates, xmlWriter);
			}
			if (element.OptionalVariables != null)
			{
				xmlWriter.WriteStartElement("OptionalVariables", NAMESPACE_ShadowSync);
				await internalSerializer12.SerializeAsync(element.OptionalVariables, xmlWriter);
			}
			if (element.QAFeedbackRatings != null)
			{
				xmlWriter.WriteStartElement("QAFeedbackRatings", NAMESPACE_ShadowSync);
				await internalSerializer14.SerializeAsync(element.QAFeedbackRatings, xmlWriter);
			}
			if (element.PoolSettings != null)
			{
				xmlWriter.WriteStartElement("PoolSettings", NAMESPACE_ShadowSync);
				// PoolSettings, QARatingSettings and PatientVisit are nested objects written by
				// this class's own explicit implementations, and each of them closes the element
				// opened here.
				await ((IXmlSerializer<PoolSettings>)this).SerializeAsync(element.PoolSettings, xmlWriter);
			}
			if (element.QARatingSettings != null)
			{
				xmlWriter.WriteStartElement("QARatingSettings", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<QARatingSettings>)this).SerializeAsync(element.QARatingSettings, xmlWriter);
			}
			if (element.Initials != null)
			{
				xmlWriter.WriteElementString("Initials", NAMESPACE_ShadowSync, element.Initials.RemoveInvalidXmlCharacters());
			}
			if (element.PatientVisit != null)
			{
				xmlWriter.WriteStartElement("PatientVisit", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<PatientVisit>)this).SerializeAsync(element.PatientVisit, xmlWriter);
			}
			if (element.PatientOrders != null)
			{
				xmlWriter.WriteStartElement("PatientOrders", NAMESPACE_ShadowSync);
				await internalSerializer13.SerializeAsync(element.PatientOrders, xmlWriter);
			}
			if (element.Dictation != null)
			{
				xmlWriter.WriteStartElement("Dictation", NAMESPACE_ShadowSync);
				// Dictation is written by the DictationInfo member below, which also writes its
				// own Data child in the UserFields namespace.
				await ((IXmlSerializer<DictationInfo>)this).SerializeAsync(element.Dictation, xmlWriter);
			}
			if (element.AudioPlayed.HasValue)
			{
				xmlWriter.WriteElementString("AudioPlayed", NAMESPACE_ShadowSync, element.AudioPlayed.Value.ToString());
			}
			if (element.AudioPlayedFully.HasValue)
			{
				xmlWriter.WriteElementString("AudioPlayedFully", NAMESPACE_ShadowSync, element.AudioPlayedFully.Value.ToString());
			}
			if (element.Data != null)
			{
				// Data is the only WorkItem child outside ShadowSync, and it relies on the
				// UserFields prefix declared at the top.
				xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
				await ((IXmlSerializer<UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
			}
			// Closes the element the caller opened for this WorkItem. The method never opens one
			// itself, so it must be called right after the caller's WriteStartElement, before
			// anything else is written into that element.
			xmlWriter.WriteEndElement();
		}

		// Writes WorkItem.Dictation; read back by the member below.
		async Task IXmlSerializer<DictationInfo>.SerializeAsync(DictationInfo element, XmlWriter xmlWriter)
		{
			// Same prefix checks as the WorkItem writer; when called from it, both namespaces are
			// already in scope and nothing is added.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			if (xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
			}
			if (element.AccountNumber != null)
			{
				xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
			}
			if (element.AppointmentDate.HasValue)
			{
				xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
				await externalSerializer0.SerializeAsync(element.AppointmentDate, xmlWriter);
			}
			if (element.Client != null)
			{
				xmlWriter.WriteElementString("Client", NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.Comment != null)
			{
				xmlWriter.WriteElementString("Comment", NAMESPACE_ShadowSync, element.Comment.RemoveInvalidXmlCharacters());
			}
			if (element.Data != null)
			{
				// Data is opened in the UserFields namespace, which is the only namespace where
				// the reader below looks for it.
				xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
				await ((IXmlSerializer<UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
			}
			if (element.DictationSource != null)
			{
				xmlWriter.WriteElementString("DictationSource", NAMESPACE_ShadowSync, element.DictationSource.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.DocumentType != null)
			{
				xmlWriter.WriteElementString("DocumentType", NAMESPACE_ShadowSync, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.IsStat.HasValue)
			{
				xmlWriter.WriteElementString("IsStat", NAMESPACE_ShadowSync, element.IsStat.Value.ToString());
			}
			if (element.Location != null)
			{
				xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.Patient != null)
			{
				// Here Patient is plain text, unlike the WorkItem's Patient, which is written as a
				// nested object.
				xmlWriter.WriteElementString("Patient", NAMESPACE_ShadowSync, element.Patient.RemoveInvalidXmlCharacters());
			}
			if (element.User != null)
			{
				xmlWriter.WriteElementString("User", NAMESPACE_ShadowSync, element.User.ToString().RemoveInvalidXmlCharacters());
			}
			xmlWriter.WriteEndElement();
		}

		// Reads DictationInfo. Unknown children and children in other namespaces are
		// skipped, as in the other readers.
		async Task<DictationInfo> IXmlSerializer<DictationInfo>.DeserializeAsync(XmlReader xmlReader)
		{
			// Any member whose child never appears in the input keeps the value the new object was
			// constructed with.
			DictationInfo data = new DictationInfo();
			// IsStartElement moves past whitespace and comments to the next content node. Anything
			// other than a start tag there means the caller passed a misplaced reader, and the
			// method throws InvalidOperationException.
			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}
			// This must be captured before Read, because once the reader moves on, IsEmptyElement
			// describes the next node instead of this one.
			bool isEmptyElement = xmlReader.IsEmptyElement;
			// For a self-closing element, Read already steps past the whole element, so the empty
			// object is returned with the reader on the next sibling. A false Read means the input
			// has ended.
			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}
			// The loop exits only through the EndElement branch. Every other branch must advance
			// the reader; otherwise the same node would be seen again forever.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI)
						{
							// Children are dispatched first by namespace, then by local name, so a
							// name counts only in the namespace it is expected in.
							case NAMESPACE_ShadowSync:
								switch (xmlReader.LocalName)
								{
									case "AccountNumber":
										// ReadElementContentAsString consumes the child's start
										// tag, text and end tag. If a child name repeats, the
										// later value overwrites the earlier one.
										data.AccountNumber = xmlReader.ReadElementContentAsString();
										break;
									case "AppointmentDate":
										// externalSerializer0 receives the reader on the
										// AppointmentDate start tag and has to consume the whole
										// element; otherwise the loop would meet the leftover
										// nodes as children of DictationInfo.
										data.AppointmentDate = await externalSerializer0.DeserializeAsync(xmlReader);
										break;
									case "Client":
										data.Client = xmlReader.ReadElementContentAsUri();
										break;
									case "Comment":
										data.Comment = xmlReader.ReadElementContentAsString();
										break;
									case "DictationSource":
										data.DictationSource = xmlReader.ReadElementContentAsUri();
										break;
									case "DocumentType":
										data.DocumentType = xmlReader.ReadElementContentAsUri();
										break;
									case "IsStat":
										data.IsStat = xmlReader.ReadElementContentAsNullableBoolean();
										break;
									case "Location":
										data.Location = xmlReader.ReadElementContentAsUri();
										break;
									case "Patient":
										data.Patient = xmlReader.ReadElementContentAsString();
										break;
									case "User":
										data.User = xmlReader.ReadElementContentAsUri();
										break;
									// Unknown ShadowSync names are skipped together with their
									// whole subtree. A Data element in the ShadowSync namespace
									// also lands here, because Data is recognized only in
									// UserFields.
									default:
										await xmlReader.SkipAsync();
										break;
								}
								break;
							case NAMESPACE_UserFields:
								if (xmlReader.LocalName == "Data")
								{
									// This class's UserFieldsConstruct reader is handed the reader
									// while it is positioned on the Data start tag.
									data.Data = await ((IXmlSerializer<UserFieldsConstruct>)this).DeserializeAsync(xmlReader);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
								break;
							default:
								await xmlReader.SkipAsync();
								break;
						}
						break;
					case XmlNodeType.EndElement:
						// Consumes DictationInfo's own end tag, so the caller continues with the
						// next sibling.
						xmlReader.ReadEndElement();
						return data;
					default:
						// Text, whitespace and comment nodes between children are skipped one node
						// at a time.
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		// Writes each item of WorkItem.PatientOrders; read back by the member below.
		async Task IXmlSerializer<PatientOrder>.SerializeAsync(PatientOrder element, XmlWriter xmlWriter)
		{
			// Only ShadowSync is declared, because every PatientOrder child, including UserField1
			// to UserField5, is written in that namespace.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			if (element.Id != null)
			{
				// Id, Patient and Appointment are written through ToString and read back with
				// ReadElementContentAsUri.
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.Patient != null)
			{
				xmlWriter.WriteElementString("Patient", NAMESPACE_ShadowSync, element.Patient.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.Appointment != null)
			{
				xmlWriter.WriteElementString("Appointment", NAMESPACE_ShadowSync, element.Appointment.ToString().RemoveInvalidXmlCharacters());
			}
			if (element.AccountNumber != null)
			{
				xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
			}
			if (element.OrderNumber != null)
			{
				xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, element.OrderNumber.RemoveInvalidXmlCharacters());
			}
			if (element.AccessionNumber != null)
			{
				xmlWriter.WriteElementString("AccessionNumber", NAMESPACE_ShadowSync, element.AccessionNumber.RemoveInvalidXmlCharacters());
			}
			if (element.OrderStatusCode != null)
			{
				xmlWriter.WriteElementString("OrderStatusCode", NAMESPACE_ShadowSync, element.OrderStatusCode.RemoveInvalidXmlCharacters());
			}
			// Both dates follow the nested pattern: the element is opened here and
			// externalSerializer0 closes it.
			if (element.DateObserved.HasValue)
			{
				xmlWriter.WriteStartElement("DateObserved", NAMESPACE_ShadowSync);
				await externalSerializer0.SerializeAsync(element.DateObserved, xmlWriter);
			}
			if (element.DateRequested.HasValue)
			{
				xmlWriter.WriteStartElement("DateRequested", NAMESPACE_ShadowSync);
				await externalSerializer0.SerializeAsync(element.DateRequested, xmlWriter);
			}
			if (element.ItemCode != null)
			{
				xmlWriter.WriteElementString("ItemCode", NAMESPACE_ShadowSync, element.ItemCode.RemoveInvalidXmlCharacters());
			}
			if (element.Description != null)
			{
				xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
			}
			if (element.Notes != null)
			{
				xmlWriter.WriteElementString("Notes", NAMESPACE_ShadowSync, element.Notes.RemoveInvalidXmlCharacters());
			}
			if (element.OrderingPhysician != null)
			{
				xmlWriter.WriteElementString("OrderingPhysician", NAMESPACE_ShadowSync, element.OrderingPhysician.RemoveInvalidXmlCharacters());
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
			// Closes the item element the list serializer opened for this order.
			xmlWriter.WriteEndElement();
		}

		// Reads PatientOrder. Unknown children and children in other namespaces are
		// skipped, as in the other readers.
		async Task<PatientOrder> IXmlSerializer<PatientOrder>.DeserializeAsync(XmlReader xmlReader)
		{
			PatientOrder data = new PatientOrder();
			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}
			bool isEmptyElement = xmlReader.IsEmptyElement;
			// A self-closing <PatientOrder/> yields an order whose members are all as constructed,
			// and the list reader still counts it as one item.
			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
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
										data.Id = xmlReader.ReadElementContentAsUri();
										break;
									case "Patient":
										data.Patient = xmlReader.ReadElementContentAsUri();
										break;
									case "Appointment":
										data.Appointment = xmlReader.ReadElementContentAsUri();
										break;
									case "AccountNumber":
										data.AccountNumber = xmlReader.ReadElementContentAsString();
										break;
									case "OrderNumber":
										data.OrderNumber = xmlReader.ReadElementContentAsString();
										break;
									case "AccessionNumber":
										data.AccessionNumber = xmlReader.ReadElementContentAsString();
										break;
									case "OrderStatusCode":
										data.OrderStatusCode = xmlReader.ReadElementContentAsString();
										break;
									case "DateObserved":
										data.DateObserved = await externalSerializer0.DeserializeAsync(xmlReader);
										break;
									case "DateRequested":
										data.DateRequested = await externalSerializer0.DeserializeAsync(xmlReader);
										break;
									case "ItemCode":
										data.ItemCode = xmlReader.ReadElementContentAsString();
										break;
									case "Description":
										data.Description = xmlReader.ReadElementContentAsString();
										break;
									case "Notes":
										data.Notes = xmlReader.ReadElementContentAsString();
										break;
									case "OrderingPhysician":
										data.OrderingPhysician = xmlReader.ReadElementContentAsString();
										break;
									case "UserField1":
										// UserField1 to UserField5 are ordinary ShadowSync
										// children, matched by local name like the others.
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
									default:
										await xmlReader.SkipAsync();
										break;
								}
								break;
							// Any child outside ShadowSync, including one in the UserFields
							// namespace, is skipped with its subtree.
							default:
								await xmlReader.SkipAsync();
								break;
						}
						break;
					case XmlNodeType.EndElement:
						// Leaves the reader just past this order's end tag, which is where the
						// list reader looks for the next item.
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		// Writes a TicketAttachment; its Name is the one member the program sets.
		async Task IXmlSerializer<TicketAttachment>.SerializeAsync(TicketAttachment element, XmlWriter xmlWriter)
		{
			// No UserFields declaration is needed, since Name is the only child.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			// A null Name gives an empty element, which reads back as a TicketAttachment whose
			// Name stays as constructed.
			if (element.Name != null)
			{
				xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
			}
			xmlWriter.WriteEndElement();
		}

		// Reads a TicketAttachment.
		async Task<TicketAttachment> IXmlSerializer<TicketAttachment>.DeserializeAsync(XmlReader xmlReader)
		{
			// Matches only Name; if an element holds several Name children, the last one wins.
			TicketAttachment data = new TicketAttachment();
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
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI)
						{
							case NAMESPACE_ShadowSync:
								switch (xmlReader.LocalName)
								{
									case "Name":
										data.Name = xmlReader.ReadElementContentAsString();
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

		// Writes a client's AddressConfiguration: one caption per address field.
		Task IXmlSerializer<AddressConfiguration>.SerializeAsync(AddressConfiguration element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			if (element.Address1Label != null)
			{
				xmlWriter.WriteElementString("Address1Label", NAMESPACE_ShadowSync, element.Address1Label.RemoveInvalidXmlCharacters());
			}
			if (element.Address2Label != null)
			{
				xmlWriter.WriteElementString("Address2Label", NAMESPACE_ShadowSync, element.Address2Label.RemoveInvalidXmlCharacters());
			}
			if (element.Address3Label != null)
			{
				xmlWriter.WriteElementString("Address3Label", NAMESPACE_ShadowSync, element.Address3Label.RemoveInvalidXmlCharacters());
			}
			if (element.CityLabel != null)
			{
				xmlWriter.WriteElementString("CityLabel", NAMESPACE_ShadowSync, element.CityLabel.RemoveInvalidXmlCharacters());
			}
			if (element.StateLabel != null)
			{
				xmlWriter.WriteElementString("StateLabel", NAMESPACE_ShadowSync, element.StateLabel.RemoveInvalidXmlCharacters());
			}
			if (element.ZipLabel != null)
			{
				xmlWriter.WriteElementString("ZipLabel", NAMESPACE_ShadowSync, element.ZipLabel.RemoveInvalidXmlCharacters());
			}
			if (element.CompanyLabel != null)
			{
				xmlWriter.WriteElementString("CompanyLabel", NAMESPACE_ShadowSync, element.CompanyLabel.RemoveInvalidXmlCharacters());
			}
			if (element.CountryLabel != null)
			{
				xmlWriter.WriteElementString("CountryLabel", NAMESPACE_ShadowSync, element.CountryLabel.RemoveInvalidXmlCharacters());
			}
			// At most eight captions are written; each null caption is left out and reads back
			// unset.
			xmlWriter.WriteEndElement();
			// The method is not async because nothing is awaited, so it returns an already
			// finished task. Any exception thrown earlier reaches the caller directly instead of
			// through the task.
			return Task.CompletedTask;
		}

		// Reads an AddressConfiguration.
		async Task<AddressConfiguration> IXmlSerializer<AddressConfiguration>.DeserializeAsync(XmlReader xmlReader)
		{
			// Reads the eight captions in any order; children with other names or in other
			// namespaces are skipped.
			AddressConfiguration data = new AddressConfiguration();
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
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI)
						{
							case NAMESPACE_ShadowSync:
								switch (xmlReader.LocalName)
								{
									case "Address1Label":
										data.Address1Label = xmlReader.ReadElementContentAsString();
										break;
									case "Address2Label":
										data.Address2Label = xmlReader.ReadElementContentAsString();
										break;
									case "Address3Label":
										data.Address3Label = xmlReader.ReadElementContentAsString();
										break;
									case "CityLabel":
										data.CityLabel = xmlReader.ReadElementContentAsString();
										break;
									case "StateLabel":
										data.StateLabel = xmlReader.ReadElementContentAsString();
										break;
									case "ZipLabel":
										data.ZipLabel = xmlReader.ReadElementContentAsString();
										break;
									case "CompanyLabel":
										data.CompanyLabel = xmlReader.ReadElementContentAsString();
										break;
									case "CountryLabel":
										data.CountryLabel = xmlReader.ReadElementContentAsString();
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

		#region Types with no known members

		// These types are named in the interface list, but no caller reads or sets a member of
		// them yet: each is written as an empty element, and reading one skips its content.

		Task IXmlSerializer<ClientSupportInformation>.SerializeAsync(ClientSupportInformation element, XmlWriter xmlWriter)
		{
			// The element argument is never read, so a null argument also yields an empty element.
			// No namespace is declared, because no child is written.
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<ClientSupportInformation> IXmlSerializer<ClientSupportInformation>.DeserializeAsync(XmlReader xmlReader)
		{
			// Like every reader here, this throws InvalidOperationException when the reader is not
			// on a start tag.
			return SkipElementAsync<ClientSupportInformation>(xmlReader);
		}

		Task IXmlSerializer<ClientUserContactInfo>.SerializeAsync(ClientUserContactInfo element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<ClientUserContactInfo> IXmlSerializer<ClientUserContactInfo>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<ClientUserContactInfo>(xmlReader);
		}

		Task IXmlSerializer<Device>.SerializeAsync(Device element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<Device> IXmlSerializer<Device>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<Device>(xmlReader);
		}

		Task IXmlSerializer<DeviceFolder>.SerializeAsync(DeviceFolder element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<DeviceFolder> IXmlSerializer<DeviceFolder>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<DeviceFolder>(xmlReader);
		}

		Task IXmlSerializer<DeviceFolderConfigurationOption>.SerializeAsync(DeviceFolderConfigurationOption element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<DeviceFolderConfigurationOption> IXmlSerializer<DeviceFolderConfigurationOption>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<DeviceFolderConfigurationOption>(xmlReader);
		}

		Task IXmlSerializer<DictationOrderInfo>.SerializeAsync(DictationOrderInfo element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<DictationOrderInfo> IXmlSerializer<DictationOrderInfo>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<DictationOrderInfo>(xmlReader);
		}

		Task IXmlSerializer<DocumentServiceJob>.SerializeAsync(DocumentServiceJob element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<DocumentServiceJob> IXmlSerializer<DocumentServiceJob>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<DocumentServiceJob>(xmlReader);
		}

		Task IXmlSerializer<Notification>.SerializeAsync(Notification element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<Notification> IXmlSerializer<Notification>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<Notification>(xmlReader);
		}

		Task IXmlSerializer<PatientVisit_WITHPATIENT>.SerializeAsync(PatientVisit_WITHPATIENT element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<PatientVisit_WITHPATIENT> IXmlSerializer<PatientVisit_WITHPATIENT>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<PatientVisit_WITHPATIENT>(xmlReader);
		}

		Task IXmlSerializer<Program>.SerializeAsync(Program element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<Program> IXmlSerializer<Program>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<Program>(xmlReader);
		}

		Task IXmlSerializer<UserAppointmentSearch>.SerializeAsync(UserAppointmentSearch element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<UserAppointmentSearch> IXmlSerializer<UserAppointmentSearch>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<UserAppointmentSearch>(xmlReader);
		}

		Task IXmlSerializer<WorkflowSearch>.SerializeAsync(WorkflowSearch element, XmlWriter xmlWriter)
		{
			xmlWriter.WriteEndElement();
			return Task.CompletedTask;
		}
		Task<WorkflowSearch> IXmlSerializer<WorkflowSearch>.DeserializeAsync(XmlReader xmlReader)
		{
			return SkipElementAsync<WorkflowSearch>(xmlReader);
		}

		// Consumes the element the reader is on, children and end tag included, and returns a new
		// T.
		private static async Task<T> SkipElementAsync<T>(XmlReader xmlReader) where T : new()
		{
			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}
			// SkipAsync on a start tag consumes the whole subtree, end tag included, so input such
			// as <Device><A/>text</Device> is passed over in one step.
			await xmlReader.SkipAsync();
			// The new() constraint lets a default instance be built here; none of the skipped
			// content reaches it.
			return new T();
		}

		#endregion

		#region List serializers

		// A list is written as its items in the ShadowSync namespace, inside the list element the
		// caller opened. Items of a model type take the type's name as element name (Associate,
		// PatientOrder, ...); string and Uri items are written as "Item", the name the older
		// XmlModelSerializer uses for the Transcription lists. Null items are left out.
		private class __ListSerializer<T> : IXmlSerializer<List<T>>
		{
			/// <summary>
			/// Name under which every item is written and matched, always in the ShadowSync
			/// namespace.
			/// </summary>
			private readonly string itemName;
			/// <summary>
			/// Writes and reads one item; for model types this is the enclosing
			/// XmlModelObjectSerializer itself.
			/// </summary>
			private readonly IXmlSerializer<T> itemSerializer;

			/// <summary>
			/// Protected, so only the fixed subclasses below create list serializers, each one
			/// pinning an item name and an item serializer.
			/// </summary>
			protected __ListSerializer(string itemName, IXmlSerializer<T> itemSerializer)
			{
				this.itemName = itemName;
				this.itemSerializer = itemSerializer;
			}

			public async Task SerializeAsync(List<T> element, XmlWriter xmlWriter)
			{
				// The list itself must not be null, because foreach over null throws
				// NullReferenceException; the WorkItem writer checks each list before making this
				// call.
				foreach (T item in element)
				{
					// Example: [a, null, b] writes two item elements and reads back as [a, b], so
					// every index after a null moves down by one.
					if (item != null)
					{
						// Opens the item element; the item serializer writes the content and
						// closes it, which keeps each item a sibling of the next.
						xmlWriter.WriteStartElement(this.itemName, NAMESPACE_ShadowSync);
						await this.itemSerializer.SerializeAsync(item, xmlWriter);
					}
				}
				// Closes the list element the caller opened, including when the list was empty.
				xmlWriter.WriteEndElement();
			}

			// Other children, and items in another namespace, are skipped.
			public async Task<List<T>> DeserializeAsync(XmlReader xmlReader)
			{
				List<T> data = new List<T>();
				if (!xmlReader.IsStartElement())
				{
					throw new InvalidOperationException();
				}
				bool isEmptyElement = xmlReader.IsEmptyElement;
				// A self-closing list element returns an empty list at this point. A list written
				// as <Tags></Tags> also gives an empty list, because the loop below never runs.
				if (!xmlReader.Read() || isEmptyElement)
				{
					return data;
				}
				// Runs until the list's own end tag. Each pass either reads one item or skips one
				// node, so the reader always advances, and items are added in input order.
				while (xmlReader.NodeType != XmlNodeType.EndElement)
				{
					if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.LocalName == this.itemName && xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
					{
						// The item serializer starts on the item's start tag and leaves the reader
						// after its end tag. Example with item name Item:
						// <Item>x</Item><Note/><Item>y</Item> gives [x, y].
						data.Add(await this.itemSerializer.DeserializeAsync(xmlReader));
					}
					else
					{
						// Whitespace, text, comments and elements with a different name or
						// namespace are passed over.
						await xmlReader.SkipAsync();
					}
				}
				// Consumes the list's end tag, so the enclosing reader resumes right after the
				// list.
				xmlReader.ReadEndElement();
				return data;
			}
		}

		/// <summary>
		/// Writes one string as the text of the item element the list serializer opened.
		/// </summary>
		private class __StringItemSerializer : IXmlSerializer<String>
		{
			public Task SerializeAsync(String element, XmlWriter xmlWriter)
			{
				// The item element is open on entry; writing the text and closing the element here
				// completes <Item>text</Item>.
				xmlWriter.WriteString(element.RemoveInvalidXmlCharacters());
				xmlWriter.WriteEndElement();
				return Task.CompletedTask;
			}

			public Task<String> DeserializeAsync(XmlReader xmlReader)
			{
				// Consumes the whole item element; an empty <Item/> gives an empty string, not
				// null.
				return Task.FromResult(xmlReader.ReadElementContentAsString());
			}
		}

		/// <summary>
		/// Same shape as the string item serializer, except the Uri is written through ToString.
		/// </summary>
		private class __UriItemSerializer : IXmlSerializer<Uri>
		{
			public Task SerializeAsync(Uri element, XmlWriter xmlWriter)
			{
				xmlWriter.WriteString(element.ToString().RemoveInvalidXmlCharacters());
				xmlWriter.WriteEndElement();
				return Task.CompletedTask;
			}

			public Task<Uri> DeserializeAsync(XmlReader xmlReader)
			{
				return Task.FromResult(xmlReader.ReadElementContentAsUri());
			}
		}

		/// <summary>
		/// Each subclass below fixes the element name for its items. Passing parent sends every
		/// item through this class's own explicit implementation for that type, so Associate items
		/// use the Associate members.
		/// </summary>
		private class __InternalSerializer6 : __ListSerializer<Associate>
		{
			public __InternalSerializer6(XmlModelObjectSerializer parent) : base("Associate", parent)
			{
			}
		}

		private class __InternalSerializer7 : __ListSerializer<Authentication>
		{
			public __InternalSerializer7(XmlModelObjectSerializer parent) : base("Authentication", parent)
			{
			}
		}

		private class __InternalSerializer8 : __ListSerializer<CDASection>
		{
			public __InternalSerializer8(XmlModelObjectSerializer parent) : base("CDASection", parent)
			{
			}
		}

		/// <summary>
		/// DeviceFolder items go through the empty-type members: a list of three folders writes
		/// three empty DeviceFolder elements and reads back as three newly constructed objects.
		/// </summary>
		private class __InternalSerializer9 : __ListSerializer<DeviceFolder>
		{
			public __InternalSerializer9(XmlModelObjectSerializer parent) : base("DeviceFolder", parent)
			{
			}
		}

		/// <summary>
		/// As with DeviceFolder, only the item count of a DeviceFolderConfigurationOption list is
		/// carried through a write and a read.
		/// </summary>
		private class __InternalSerializer10 : __ListSerializer<DeviceFolderConfigurationOption>
		{
			public __InternalSerializer10(XmlModelObjectSerializer parent) : base("DeviceFolderConfigurationOption", parent)
			{
			}
		}

		/// <summary>
		/// DictationOrderInfo items likewise carry only their count.
		/// </summary>
		private class __InternalSerializer11 : __ListSerializer<DictationOrderInfo>
		{
			public __InternalSerializer11(XmlModelObjectSerializer parent) : base("DictationOrderInfo", parent)
			{
			}
		}

		private class __InternalSerializer12 : __ListSerializer<OptionalVariable>
		{
			public __InternalSerializer12(XmlModelObjectSerializer parent) : base("OptionalVariable", parent)
			{
			}
		}

		/// <summary>
		/// PatientOrder items use the PatientOrder writer and reader in this file, with each item
		/// written as a PatientOrder element.
		/// </summary>
		private class __InternalSerializer13 : __ListSerializer<PatientOrder>
		{
			public __InternalSerializer13(XmlModelObjectSerializer parent) : base("PatientOrder", parent)
			{
			}
		}

		private class __InternalSerializer14 : __ListSerializer<QAFeedbackRating>
		{
			public __InternalSerializer14(XmlModelObjectSerializer parent) : base("QAFeedbackRating", parent)
			{
			}
		}

		/// <summary>
		/// String lists name each item Item and write it through a new __StringItemSerializer
		/// instead of the enclosing class.
		/// </summary>
		private class __InternalSerializer15 : __ListSerializer<String>
		{
			public __InternalSerializer15(XmlModelObjectSerializer parent) : base("Item", new __StringItemSerializer())
			{
			}
		}

		private class __InternalSerializer16 : __ListSerializer<String>
		{
			public __InternalSerializer16(XmlModelObjectSerializer parent) : base("Item", new __StringItemSerializer())
			{
			}
		}

		/// <summary>
		/// Uri lists write each item as an Item element holding the Uri's ToString text, through a
		/// new __UriItemSerializer.
		/// </summary>
		private class __InternalSerializer17 : __ListSerializer<Uri>
		{
			public __InternalSerializer17(XmlModelObjectSerializer parent) : base("Item", new __UriItemSerializer())
			{
			}
		}

		private class __InternalSerializer18 : __ListSerializer<Uri>
		{
			public __InternalSerializer18(XmlModelObjectSerializer parent) : base("Item", new __UriItemSerializer())
			{
			}
		}

		private class __InternalSerializer19 : __ListSerializer<Uri>
		{
			public __InternalSerializer19(XmlModelObjectSerializer parent) : base("Item", new __UriItemSerializer())
			{
			}
		}

		private class __InternalSerializer20 : __ListSerializer<Uri>
		{
			public __InternalSerializer20(XmlModelObjectSerializer parent) : base("Item", new __UriItemSerializer())
			{
			}
		}

		private class __InternalSerializer21 : __ListSerializer<Uri>
		{
			public __InternalSerializer21(XmlModelObjectSerializer parent) : base("Item", new __UriItemSerializer())
			{
			}
		}

		private class __InternalSerializer22 : __ListSerializer<Uri>
		{
			public __InternalSerializer22(XmlModelObjectSerializer parent) : base("Item", new __UriItemSerializer())
			{
			}
		}

		private class __InternalSerializer23 : __ListSerializer<Uri>
		{
			public __InternalSerializer23(XmlModelObjectSerializer parent) : base("Item", new __UriItemSerializer())
			{
			}
		}

		private class __InternalSerializer24 : __ListSerializer<Uri>
		{
			public __InternalSerializer24(XmlModelObjectSerializer parent) : base("Item", new __UriItemSerializer())
			{
			}
		}

		#endregion
	}
}
