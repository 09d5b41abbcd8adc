/*
 * Reads and writes lists of training entities and of Uri values as XML, with one nested class per
 * kind of list. Each serializer works inside a wrapper element that its caller has already opened.
 * Writing declares the Training namespace prefix when none is in scope, writes one child per
 * non-null item, and closes the wrapper. Reading starts on the wrapper, collects matching children
 * in document order, and consumes the wrapper's end tag. Entity items go through the outer
 * serializer's IXmlSerializer<T> implementations, reached through each nested class's parent
 * reference, while Uri items are written as element text.
 */
using System;
using System.Collections.Generic;
using Solridex.Core;
using Solridex.InScribe.TrainingProxy;
using Solridex.InScribe.TrainingProxy.Entities;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProgramXmlObjectSerializer: IXmlSerializer<Program>, 
            IXmlSerializer<Lesson>, 
            IXmlSerializer<Client>, 
            IXmlSerializer<DocumentType>, 
            IXmlSerializer<Location>, 
            IXmlSerializer<Author>, 
            IXmlSerializer<HeaderConfigurationContainer>, 
            IXmlSerializer<ClientLabels>, 
            IXmlSerializer<ClientSettings>, 
            IXmlSerializer<CompanyClientRelationship>, 
            IXmlSerializer<AuthorSettings>, 
            IXmlSerializer<DocumentTypeSettings>, 
            IXmlSerializer<Company>, 
            IXmlSerializer<CompanySupportInformation>, 
            IXmlSerializer<CompanyUser>, 
            IXmlSerializer<CompanyUserSettings>, 
            IXmlSerializer<ClientDocumentTypeGroup>, 
            IXmlSerializer<ClientUserDictationTemplate>, 
            IXmlSerializer<ClientUserDocumentTemplate>, 
            IXmlSerializer<ClientTemplateContent>, 
            IXmlSerializer<CompanyPasswordComplexitySettings>, 
            IXmlSerializer<CDAOptions>, 
            IXmlSerializer<CDASection>, 
            IXmlSerializer<ClientPatient>, 
            IXmlSerializer<ClientPatientVisit>, 
            IXmlSerializer<ClientPatientOrder>, 
            IXmlSerializer<ClientAssociate>, 
            IXmlSerializer<ClientAssociateType>, 
            IXmlSerializer<TranscriptionTag>, 
            IXmlSerializer<WorkItem>, 
            IXmlSerializer<AddressConfiguration>, 
            IXmlSerializer<CompanyUserContactInfo>
    {
        private partial class __InternalSerializer26: IXmlSerializer<List<Lesson>>
        {
            /// <summary>
            /// Reads a wrapper element into a list of Lesson items. For example,
            /// &lt;Lessons&gt;&lt;Lesson/&gt;text&lt;Other/&gt;&lt;Lesson/&gt;&lt;/Lessons&gt;
            /// yields two items: the text node and Other are skipped, and the items keep document
            /// order, duplicates included.
            /// </summary>
            async Task<List<Lesson>> IXmlSerializer<List<Lesson>>.DeserializeAsync(XmlReader xmlReader) 
            {
        		// Created before any checks so that an empty wrapper still returns an empty list
        		// rather than null.
        		List<Lesson> data = new List<Lesson>();
        		// IsStartElement moves past whitespace and comments to the next content node and
        		// tests for an element, so the caller must leave the reader on the wrapper's start
        		// tag or this throws.
        		if (!xmlReader.IsStartElement())
                	throw new InvalidOperationException();
            	// Captured before Read because, once Read moves on, IsEmptyElement describes the
            	// next node instead of the wrapper. For <Lessons/> the value is true, the loop is
            	// skipped, and no ReadEndElement is attempted, since no end tag exists.
            	bool readNode = xmlReader.IsEmptyElement;
            	if (xmlReader.Read() && !readNode)
            		while (true)
            			switch (xmlReader.NodeType)
            			{
            				case XmlNodeType.Element:
            					// Both the namespace and the local name must match, so a Lesson
            					// element in another namespace is skipped, not read.
            					if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "Lesson")
        						{
            						// The item deserializer must leave the reader past the whole
            						// Lesson element, or this loop would meet the same element
            						// again.
            						Lesson dataItem = (await ((IXmlSerializer<Lesson>)this.parent).DeserializeAsync(xmlReader));
            						data.Add(dataItem);
        						}
        						else 
            						await xmlReader.SkipAsync();
            					break;
            				// Because matching children are consumed whole and others are skipped
            				// whole, the first end tag met here is the wrapper's own.
            				case XmlNodeType.EndElement:
            					// Moves past the wrapper's end tag so that the caller resumes at
            					// the wrapper's next sibling.
            					xmlReader.ReadEndElement();
            					return data;
            				default:
            					// Text, whitespace and comments between children are passed over.
            					// Skip on a non-element node advances one node.
            					await xmlReader.SkipAsync();
            					break;
            			}
        		// Reached only when the wrapper was empty or Read found no node after it, because
        		// the loop itself leaves only through the return above.
        		return data;
    		}
        }
        // Serializes a list of Location items to and from a wrapper element, delegating each item
        // to the outer serializer.
        private class __InternalSerializer27: IXmlSerializer<List<Location>>
        {
            /// <summary>
            /// Outer serializer whose IXmlSerializer&lt;Location&gt; implementation handles single
            /// items. It is set once by the constructor.
            /// </summary>
            TrainingProgramXmlObjectSerializer parent;
            public __InternalSerializer27(TrainingProgramXmlObjectSerializer parent) 
            {
                this.parent = parent;
            }
            /// <summary>
            /// The caller must have written the wrapper's start tag, which this method closes. A
            /// null list throws at the foreach. A list [a, null, b] writes two Location children.
            /// </summary>
            async Task IXmlSerializer<List<Location>>.SerializeAsync(List<Location> element, XmlWriter xmlWriter) 
            {
        		// LookupPrefix returns null when no prefix is bound to the Training namespace in
        		// the current scope, so the declaration is added only once per scope.
        		if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) 
        		{
        			// Writes xmlns:Training on the wrapper. This must happen before any child is
        			// written, while the wrapper's start tag is still open to attributes.
        			xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
                }
        		foreach (var item in element) 
        		{
        			// Null items are dropped, so a list read back can be shorter than the list
        			// written.
        			if (item != null) 
        			{
        				// Opens the item element without closing it. The item serializer receives
        				// the open element, just as this method receives the open wrapper that it
        				// later closes.
        				xmlWriter.WriteStartElement("Location", NAMESPACE_Training);
        				await ((IXmlSerializer<Location>)this.parent).SerializeAsync(item, xmlWriter);
        			}
        		}
        		// Closes the wrapper opened by the caller. For an empty list, the wrapper holds at
        		// most the namespace declaration.
        		xmlWriter.WriteEndElement();
       		}
            /// <summary>
            /// Follows the same reading steps as the Lesson list: the reader starts on the wrapper
            /// and ends after the wrapper's end tag.
            /// </summary>
            async Task<List<Location>> IXmlSerializer<List<Location>>.DeserializeAsync(XmlReader xmlReader) 
            {
        		List<Location> data = new List<Location>();
        		if (!xmlReader.IsStartElement())
                	throw new InvalidOperationException();
            	// Read before Read() moves on, so an empty <Locations/>-style wrapper returns an
            	// empty list without looking for an end tag.
            	bool readNode = xmlReader.IsEmptyElement;
            	if (xmlReader.Read() && !readNode)
            		while (true)
            			switch (xmlReader.NodeType)
            			{
            				case XmlNodeType.Element:
            					if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "Location")
        						{
            						// The outer serializer must consume the whole Location
            						// element, or the loop would see it again.
            						Location dataItem = (await ((IXmlSerializer<Location>)this.parent).DeserializeAsync(xmlReader));
            						data.Add(dataItem);
        						}
        						else 
            						await xmlReader.SkipAsync();
            					break;
            				case XmlNodeType.EndElement:
            					// Consumes the wrapper's end tag and hands the reader back
            					// positioned after it.
            					xmlReader.ReadEndElement();
            					return data;
            				default:
            					await xmlReader.SkipAsync();
            					break;
            			}
        		return data;
    		}
        }
        // Serializes a list of TranscriptionTag items the same way, one TranscriptionTag child per
        // non-null entry.
        private class __InternalSerializer28: IXmlSerializer<List<TranscriptionTag>>
        {
            TrainingProgramXmlObjectSerializer parent;
            public __InternalSerializer28(TrainingProgramXmlObjectSerializer parent) 
            {
                this.parent = parent;
            }
            async Task IXmlSerializer<List<TranscriptionTag>>.SerializeAsync(List<TranscriptionTag> element, XmlWriter xmlWriter) 
            {
        		// Adds the Training prefix declaration only when the writer has none bound in
        		// scope.
        		if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) 
        		{
        			xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
                }
        		foreach (var item in element) 
        		{
        			// Null entries are left out of the output entirely.
        			if (item != null) 
        			{
        				// The element is left open for the TranscriptionTag item serializer,
        				// following the same rule that this method keeps for its wrapper.
        				xmlWriter.WriteStartElement("TranscriptionTag", NAMESPACE_Training);
        				await ((IXmlSerializer<TranscriptionTag>)this.parent).SerializeAsync(item, xmlWriter);
        			}
        		}
        		// Ends the wrapper started by the caller, so callers must not close it themselves.
        		xmlWriter.WriteEndElement();
       		}
            async Task<List<TranscriptionTag>> IXmlSerializer<List<TranscriptionTag>>.DeserializeAsync(XmlReader xmlReader) 
            {
        		List<TranscriptionTag> data = new List<TranscriptionTag>();
        		if (!xmlReader.IsStartElement())
                	throw new InvalidOperationException();
            	// Records emptiness of the wrapper before the reader advances past it.
            	bool readNode = xmlReader.IsEmptyElement;
            	if (xmlReader.Read() && !readNode)
            		while (true)
            			switch (xmlReader.NodeType)
            			{
            				case XmlNodeType.Element:
            					// Children with other names or namespaces fall to the else branch
            					// and are skipped whole.
            					if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "TranscriptionTag")
        						{
            						TranscriptionTag dataItem = (await ((IXmlSerializer<TranscriptionTag>)this.parent).DeserializeAsync(xmlReader));
            						data.Add(dataItem);
        						}
        						else 
            						await xmlReader.SkipAsync();
            					break;
            				case XmlNodeType.EndElement:
            					// The end tag reached here belongs to the wrapper and is consumed
            					// before the list is returned.
            					xmlReader.ReadEndElement();
            					return data;
            				default:
            					await xmlReader.SkipAsync();
            					break;
            			}
        		return data;
    		}
        }
        // Serializes a list of WorkItem entries. On the wire, each entry is a PoolItem element,
        // not a WorkItem element.
        private class __InternalSerializer29: IXmlSerializer<List<WorkItem>>
        {
            TrainingProgramXmlObjectSerializer parent;
            public __InternalSerializer29(TrainingProgramXmlObjectSerializer parent) 
            {
                this.parent = parent;
            }
            async Task IXmlSerializer<List<WorkItem>>.SerializeAsync(List<WorkItem> element, XmlWriter xmlWriter) 
            {
        		if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) 
        		{
        			// Declares the Training prefix on the open wrapper when it is not already in
        			// scope.
        			xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
                }
        		foreach (var item in element) 
        		{
        			if (item != null) 
        			{
        				// The element name PoolItem must match the name tested in DeserializeAsync
        				// below. Changing one side alone would make written items be skipped on
        				// read.
        				xmlWriter.WriteStartElement("PoolItem", NAMESPACE_Training);
        				// The WorkItem item serializer is handed the open PoolItem element.
        				await ((IXmlSerializer<WorkItem>)this.parent).SerializeAsync(item, xmlWriter);
        			}
        		}
        		// Closes the wrapper the caller opened.
        		xmlWriter.WriteEndElement();
       		}
            async Task<List<WorkItem>> IXmlSerializer<List<WorkItem>>.DeserializeAsync(XmlReader xmlReader) 
            {
        		List<WorkItem> data = new List<WorkItem>();
        		if (!xmlReader.IsStartElement())
                	throw new InvalidOperationException();
            	// For an empty wrapper, this flag is true and the method returns an empty list.
            	bool readNode = xmlReader.IsEmptyElement;
            	if (xmlReader.Read() && !readNode)
            		while (true)
            			switch (xmlReader.NodeType)
            			{
            				case XmlNodeType.Element:
            					// Only PoolItem children in the Training namespace become WorkItem
            					// entries, and everything else is skipped.
            					if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "PoolItem")
        						{
            						// The item deserializer must move past the PoolItem element
            						// for the loop to progress.
            						WorkItem dataItem = (await ((IXmlSerializer<WorkItem>)this.parent).DeserializeAsync(xmlReader));
            						data.Add(dataItem);
        						}
        						else 
            						await xmlReader.SkipAsync();
            					break;
            				case XmlNodeType.EndElement:
            					// Consumes the wrapper end tag and returns the collected entries.
            					xmlReader.ReadEndElement();
            					return data;
            				default:
            					await xmlReader.SkipAsync();
            					break;
            			}
        		return data;
    		}
        }
        // Writes and reads a list of Uri values as DocumentType child elements that hold text,
        // without calling into the outer serializer.
        private class __InternalSerializer30: IXmlSerializer<List<Uri>>
        {
            TrainingProgramXmlObjectSerializer parent;
            public __InternalSerializer30(TrainingProgramXmlObjectSerializer parent) 
            {
                this.parent = parent;
            }
            async Task IXmlSerializer<List<Uri>>.SerializeAsync(List<Uri> element, XmlWriter xmlWriter) 
            {
        		if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) 
        		{
        			// Declares the Training prefix on the wrapper when none is bound.
        			xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
                }
        		foreach (var item in element) 
        		{
        			if (item != null) 
        			{
        				// WriteElementString writes start tag, text and end tag in one call, so
        				// each Uri forms a complete child. Its string form passes through
        				// RemoveInvalidXmlCharacters first.
        				xmlWriter.WriteElementString("DocumentType", NAMESPACE_Training, item.ToString().RemoveInvalidXmlCharacters());
        			}
        		}
        		// Closes the wrapper the caller opened.
        		xmlWriter.WriteEndElement();
       		}
            async Task<List<Uri>> IXmlSerializer<List<Uri>>.DeserializeAsync(XmlReader xmlReader) 
            {
        		List<Uri> data = new List<Uri>();
        		if (!xmlReader.IsStartElement())
                	throw new InvalidOperationException();
            	bool readNode = xmlReader.IsEmptyElement;
            	if (xmlReader.Read() && !readNode)
            		while (true)
            			switch (xmlReader.NodeType)
            			{
            				case XmlNodeType.Element:
            					// Only DocumentType children in the Training namespace are read as
            					// Uri values.
            					if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "DocumentType")
        						{
            						// The element's content is converted by
            						// ReadElementContentAsUri. For each matching child, the list
            						// gains one entry.
            						Uri dataItem = (xmlReader.ReadElementContentAsUri());
            						data.Add(dataItem);
        						}
        						else 
            						await xmlReader.SkipAsync();
            					break;
            				case XmlNodeType.EndElement:
            					// Consumes the wrapper's end tag and returns the values in
            					// document order.
            					xmlReader.ReadEndElement();
            					return data;
            				default:
            					await xmlReader.SkipAsync();
            					break;
            			}
        		return data;
    		}
        }
        // Uri list whose items are written and read as Author elements. In every other respect it
        // matches the DocumentType list above.
        private class __InternalSerializer31: IXmlSerializer<List<Uri>>
        {
            TrainingProgramXmlObjectSerializer parent;
            public __InternalSerializer31(TrainingProgramXmlObjectSerializer parent) 
            {
                this.parent = parent;
            }
            async Task IXmlSerializer<List<Uri>>.SerializeAsync(List<Uri> element, XmlWriter xmlWriter) 
            {
        		if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) 
        		{
        			xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
                }
        		foreach (var item in element) 
        		{
        			if (item != null) 
        			{
        				// Each non-null Uri becomes one Author element holding its string form
        				// after RemoveInvalidXmlCharacters.
        				xmlWriter.WriteElementString("Author", NAMESPACE_Training, item.ToString().RemoveInvalidXmlCharacters());
        			}
        		}
        		xmlWriter.WriteEndElement();
       		}
            async Task<List<Uri>> IXmlSerializer<List<Uri>>.DeserializeAsync(XmlReader xmlReader) 
            {
        		List<Uri> data = new List<Uri>();
        		if (!xmlReader.IsStartElement())
                	throw new InvalidOperationException();
            	bool readNode = xmlReader.IsEmptyElement;
            	if (xmlReader.Read() && !readNode)
            		while (true)
            			switch (xmlReader.NodeType)
            			{
            				case XmlNodeType.Element:
            					// The name tested here must stay equal to the one written in
            					// SerializeAsync, or values written would be skipped on read.
            					if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "Author")
        						{
            						Uri dataItem = (xmlReader.ReadElementContentAsUri());
            						data.Add(dataItem);
        						}
        						else 
            						await xmlReader.SkipAsync();
            					break;
            				case XmlNodeType.EndElement:
            					xmlReader.ReadEndElement();
            					return data;
            				default:
            					await xmlReader.SkipAsync();
            					break;
            			}
        		return data;
    		}
        }
        // Uri list whose items use the User element name, with the same wrapper handling as the
        // other Uri lists.
        private class __InternalSerializer32: IXmlSerializer<List<Uri>>
        {
            TrainingProgramXmlObjectSerializer parent;
            public __InternalSerializer32(TrainingProgramXmlObjectSerializer parent) 
            {
                this.parent = parent;
            }
            async Task IXmlSerializer<List<Uri>>.SerializeAsync(List<Uri> element, XmlWriter xmlWriter) 
            {
        		if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) 
        		{
        			xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
                }
        		foreach (var item in element) 
        		{
        			if (item != null) 
        			{
        				// Writes a complete User element per non-null Uri, so nothing is left open
        				// for another serializer.
        				xmlWriter.WriteElementString("User", NAMESPACE_Training, item.ToString().RemoveInvalidXmlCharacters());
        			}
        		}
        		xmlWriter.WriteEndElement();
       		}
            async Task<List<Uri>> IXmlSerializer<List<Uri>>.DeserializeAsync(XmlReader xmlReader) 
            {
        		List<Uri> data = new List<Uri>();
        		if (!xmlReader.IsStartElement())
                	throw new InvalidOperationException();
            	// An empty wrapper returns an empty list here without any end tag to read.
            	bool readNode = xmlReader.IsEmptyElement;
            	if (xmlReader.Read() && !readNode)
            		while (true)
            			switch (xmlReader.NodeType)
            			{
            				case XmlNodeType.Element:
            					if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "User")
        						{
            						Uri dataItem = (xmlReader.ReadElementContentAsUri());
            						data.Add(dataItem);
        						}
        						else 
            						await xmlReader.SkipAsync();
            					break;
            				case XmlNodeType.EndElement:
            					xmlReader.ReadEndElement();
            					return data;
            				default:
            					await xmlReader.SkipAsync();
            					break;
            			}
        		return data;
    		}
        }
        // Uri list whose items use the AssociateType element name.
        private class __InternalSerializer33: IXmlSerializer<List<Uri>>
        {
            TrainingProgramXmlObjectSerializer parent;
            public __InternalSerializer33(TrainingProgramXmlObjectSerializer parent) 
            {
                this.parent = parent;
            }
            async Task IXmlSerializer<List<Uri>>.SerializeAsync(List<Uri> element, XmlWriter xmlWriter) 
            {
        		if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) 
        		{
        			xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
                }
        		foreach (var item in element) 
        		{
        			if (item != null) 
        			{
        				// Null Uri values are not written, so they are absent after a round trip.
        				xmlWriter.WriteElementString("AssociateType", NAMESPACE_Training, item.ToString().RemoveInvalidXmlCharacters());
        			}
        		}
        		xmlWriter.WriteEndElement();
       		}
            async Task<List<Uri>> IXmlSerializer<List<Uri>>.DeserializeAsync(XmlReader xmlReader) 
            {
        		List<Uri> data = new List<Uri>();
        		if (!xmlReader.IsStartElement())
                	throw new InvalidOperationException();
            	bool readNode = xmlReader.IsEmptyElement;
            	if (xmlReader.Read() && !readNode)
            		while (true)
            			switch (xmlReader.NodeType)
            			{
            				case XmlNodeType.Element:
            					// Other elements between AssociateType children are skipped rather
            					// than causing an error.
            					if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "AssociateType")
        						{
            						Uri dataItem = (xmlReader.ReadElementContentAsUri());
            						data.Add(dataItem);
        						}
        						else 
            						await xmlReader.SkipAsync();
            					break;
            				case XmlNodeType.EndElement:
            					xmlReader.ReadEndElement();
            					return data;
            				default:
            					await xmlReader.SkipAsync();
            					break;
            			}
        		return data;
    		}
        }
        // Uri list whose items use the Client element name.
        private class __InternalSerializer34: IXmlSerializer<List<Uri>>
        {
            TrainingProgramXmlObjectSerializer parent;
            public __InternalSerializer34(TrainingProgramXmlObjectSerializer parent) 
            {
                this.parent = parent;
            }
            async Task IXmlSerializer<List<Uri>>.SerializeAsync(List<Uri> element, XmlWriter xmlWriter) 
            {
        		if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) 
        		{
        			xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
                }
        		foreach (var item in element) 
        		{
        			if (item != null) 
        			{
        				// Writes one Client element per non-null Uri. The wrapper's end tag is
        				// written after the loop.
        				xmlWriter.WriteElementString("Client", NAMESPACE_Training, item.ToString().RemoveInvalidXmlCharacters());
        			}
        		}
        		xmlWriter.WriteEndElement();
       		}
            async Task<List<Uri>> IXmlSerializer<List<Uri>>.DeserializeAsync(XmlReader xmlReader) 
            {
        		List<Uri> data = new List<Uri>();
        		if (!xmlReader.IsStartElement())
                	throw new InvalidOperationException();
            	bool readNode = xmlReader.IsEmptyElement;
            	if (xmlReader.Read() && !readNode)
            		while (true)
            			switch (xmlReader.NodeType)
            			{
            				case XmlNodeType.Element:
            					// Only Client elements in the Training namespace are turned into
            					// Uri values.
            					if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "Client")
        						{
            						Uri dataItem = (xmlReader.ReadElementContentAsUri());
            						data.Add(dataItem);
        						}
        						else 
            						await xmlReader.SkipAsync();
            					break;
            				case XmlNodeType.EndElement:
            					// The wrapper's end tag is consumed so that the caller continues
            					// after the list.
            					xmlReader.ReadEndElement();
            					return data;
            				default:
            					await xmlReader.SkipAsync();
            					break;
            			}
        		return data;
    		}
        }
    }
}
