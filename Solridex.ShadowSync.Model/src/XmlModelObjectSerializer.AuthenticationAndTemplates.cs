/*
 * Converts seven model types to and from XML elements in the ShadowSync namespace, each through an
 * explicit IXmlSerializer<T> implementation on this partial class. Each SerializeAsync expects the
 * caller to have already written the object's start tag. It adds the namespace declaration when
 * needed, writes the set properties, and closes that element itself with WriteEndElement. Nested
 * objects follow the same contract: the parent opens the child's start tag and hands the writer to
 * another serializer, either the Attestation implementation here or the externalSerializer1 and
 * externalSerializer2 fields. Each DeserializeAsync starts on the object's start tag and, in the
 * normal case, returns with the reader just past its end tag, which lets a parent's read loop go
 * on after a nested call.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.ShadowSync.Model;

namespace Solridex.ShadowSync.Model.Serializers
{
    public partial class XmlModelObjectSerializer : 
    IXmlSerializer<Authentication>,
    IXmlSerializer<Attestation>,
    IXmlSerializer<TranscriptionAppends>,
    IXmlSerializer<DictationTemplateInfo>,
    IXmlSerializer<DocumentTemplateInfo>,
    IXmlSerializer<QARatingSettings>,
    IXmlSerializer<QAFeedbackRating>
    {

        /// <summary>
        /// Writes only the contents of an Authentication element whose start tag the caller has
        /// already written. It finishes by closing that element, so the caller must not write the
        /// end tag again.
        /// </summary>
        async Task IXmlSerializer<Authentication>.SerializeAsync(Authentication element, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null when the ShadowSync namespace has no prefix in scope, so
            // the declaration lands only on the outermost element written this way, and nested
            // elements reuse it. This has to come before any child is written, because XmlWriter
            // accepts attributes only directly after a start tag.
            if (xmlWriter.LookupPrefix(XmlModelObjectSerializer.NAMESPACE_ShadowSync) == null)
			{
               xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, XmlModelObjectSerializer.NAMESPACE_ShadowSync);
            }
            
            // A null property is left out entirely rather than written as an empty element, so on
            // reading it back the property simply stays unset.
            if(element.Name != null)
            {
                xmlWriter.WriteElementString("Name", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            }
            // Uri is a reference type, so default(Uri) is null and this is a null check made
            // through Uri's != operator. When a value is present, it is written in its ToString
            // form.
            if(default(Uri) != element.Authorizer)
            {
                xmlWriter.WriteElementString("Authorizer", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Authorizer.ToString().RemoveInvalidXmlCharacters());
            }
            if(default(Uri) != element.Authenticator)
            {
                xmlWriter.WriteElementString("Authenticator", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Authenticator.ToString().RemoveInvalidXmlCharacters());
            }
            if(element.Attestation != null)
            {            
            	// Only the start tag is written here. The Attestation serializer writes the
            	// AttestationType attribute onto this open element and then closes it, so it has
            	// to run before anything else is written.
            	xmlWriter.WriteStartElement("Attestation", XmlModelObjectSerializer.NAMESPACE_ShadowSync);
                await ((IXmlSerializer<Attestation>)this).SerializeAsync(element.Attestation, xmlWriter);
            }
            if(element.DateSigned.HasValue)
            {            
            	// As with Attestation, this method writes no end tag for DateSigned. Closing it is
            	// left to externalSerializer2, which receives the writer positioned inside the
            	// open element.
            	xmlWriter.WriteStartElement("DateSigned", XmlModelObjectSerializer.NAMESPACE_ShadowSync);
                await this.externalSerializer2.SerializeAsync(element.DateSigned, xmlWriter);
            }
            // Closes the Authentication element the caller opened. Every child above is already
            // closed, either by WriteElementString or by its nested serializer.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads one Authentication element, accepting its children in any order. A child that
        /// appears twice overwrites the earlier value, and a property whose child is absent keeps
        /// the value the new object was created with.
        /// </summary>
        async Task<Authentication> IXmlSerializer<Authentication>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new Authentication();

            // IsStartElement first skips whitespace, comments and processing instructions, then
            // tests for a start tag. If the reader sits on an end tag or at the end of input, this
            // throws before anything is read.
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            
            // IsEmptyElement must be captured before Read, because after Read it describes the
            // next node rather than this one.
            var isEmptyElement = xmlReader.IsEmptyElement;
            
            // Read the start tag
            if (!xmlReader.Read() || isEmptyElement)
            {
                // A self-closing Authentication element yields a fresh object with nothing set,
                // and Read has already moved the reader past it.
                return element;
            }

            // Each pass handles the node the reader is on. ReadElementContentAs calls, nested
            // DeserializeAsync calls and SkipAsync all advance past what they consume, so the loop
            // needs no Read of its own. For example, with a Name child holding a and then an
            // unknown child: the Name case sets Name to a and lands on the unknown child, the skip
            // passes it, and the end tag returns the object.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Only children in the ShadowSync namespace are matched by local name. A
                        // child called Name in any other namespace falls to the outer default
                        // below and is skipped.
                        switch (xmlReader.NamespaceURI)
                    	{
                    	case XmlModelObjectSerializer.NAMESPACE_ShadowSync:
						switch (xmlReader.LocalName)
                        {
                        case "Name":
                        	// ReadElementContentAsString consumes the whole child, end tag
                        	// included, and leaves the reader on the following node.
                        	element.Name = xmlReader.ReadElementContentAsString();
                            break;
                        case "Authorizer":
                        	element.Authorizer = xmlReader.ReadElementContentAsUri();
                            break;
                        case "Authenticator":
                        	element.Authenticator = xmlReader.ReadElementContentAsUri();
                            break;
                        case "Attestation":
                        	// The nested call consumes the entire Attestation element, including
                        	// its end tag, so this loop resumes at the next sibling.
                        	element.Attestation = await ((IXmlSerializer<Attestation>)this).DeserializeAsync(xmlReader);
                            break;
                        case "DateSigned":
                        	// The DateSigned value comes from externalSerializer2, the same field
                        	// that writes it, so both directions share one format.
                        	element.DateSigned = await this.externalSerializer2.DeserializeAsync(xmlReader);
                            break;

						default:
                            // SkipAsync passes over the unrecognized element together with all its
                            // descendants. Awaiting an XmlReader async method requires a reader
                            // created with XmlReaderSettings.Async enabled; otherwise it throws
                            // InvalidOperationException.
                            await xmlReader.SkipAsync();
                            break;
                        }
                        break;
                    
                    default:
                            await xmlReader.SkipAsync();
                        break; 
                    	}
                        break;
                        
                    // An end tag reached at this level belongs to the Authentication element
                    // itself. Nested end tags are always consumed by the calls above.
                    case XmlNodeType.EndElement:
                        // ReadEndElement consumes that end tag, so the caller continues at the
                        // next sibling of Authentication.
                        xmlReader.ReadEndElement();
                        return element;

                    default:
                        // Text, whitespace, comments and any other non-element nodes between
                        // children are discarded.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
    
        /// <summary>
        /// Unlike the other serializers, this one writes an attribute and text instead of child
        /// elements, and declares no namespace. It depends on the start tag the Authentication
        /// serializer has just opened. The attribute must be written before the text, since
        /// XmlWriter rejects attributes once content has started.
        /// </summary>
        async Task IXmlSerializer<Attestation>.SerializeAsync(Attestation element, XmlWriter xmlWriter)
        {
            
            if(element.Type != null)
            {
                // The attribute is written with no namespace, which matches the empty-namespace
                // case that DeserializeAsync looks for.
                xmlWriter.WriteAttributeString("AttestationType", null, element.Type);
            }
            
            // When Content is null, nothing is written between the tags, so WriteEndElement emits
            // a self-closing tag. DeserializeAsync reads that back as a null Content.
            if(element.Content != null)
            {
                xmlWriter.WriteString(element.Content.RemoveInvalidXmlCharacters());
            	xmlWriter.WriteEndElement();
            }
            else
			{
            	xmlWriter.WriteEndElement();
			}
        }
        
        /// <summary>
        /// Reads the AttestationType attribute and then the element's text. Because the attributes
        /// are read first, this has to start on the start tag, before anything has consumed it.
        /// </summary>
        async Task<Attestation> IXmlSerializer<Attestation>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new Attestation();

            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            
            // Read the attributes
            if (xmlReader.AttributeCount > 0  && xmlReader.MoveToFirstAttribute())
            {
                do
                {
                    // Only attributes with no namespace are looked at. Any other attribute,
                    // including an AttestationType in some namespace, is ignored.
                    switch (xmlReader.NamespaceURI)
                    {
                        case "":
                            switch (xmlReader.LocalName)
                            {
                                case "AttestationType":
                                // On an attribute node, ReadContentAsString returns that
                                // attribute's value.
                                element.Type = xmlReader.ReadContentAsString();
                                break;
                            }
                            break;
                    }
                }
                while (xmlReader.MoveToNextAttribute());
                
                // MoveToElement brings the reader back from the last attribute to the element
                // node. Without it, IsEmptyElement and ReadElementContentAsString below would act
                // on an attribute.
                xmlReader.MoveToElement();
            }
            
            var isEmptyElement = xmlReader.IsEmptyElement;
            
            // Read the start tag
            if (isEmptyElement)
            {
            	
            	// For a self-closing element, Read moves past it and Content stays null, matching
            	// what SerializeAsync writes for a null Content.
            	xmlReader.Read();
            	
                return element;
            	
            }
                        
            // ReadElementContentAsString joins the text, consumes the end tag and stops on the
            // following node. It throws XmlException if the element holds child elements. A start
            // and end tag with nothing between them yields an empty string, not null.
            element.Content = xmlReader.ReadElementContentAsString();
            return element;
        }
        
        /// <summary>
        /// Follows the same contract as the Authentication writer, with Count as its only possible
        /// child. For example, a Count of 3 adds a single Count element whose text is 3, inside the
        /// element the caller opened.
        /// </summary>
        async Task IXmlSerializer<TranscriptionAppends>.SerializeAsync(TranscriptionAppends element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(XmlModelObjectSerializer.NAMESPACE_ShadowSync) == null)
			{
               xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, XmlModelObjectSerializer.NAMESPACE_ShadowSync);
            }
            
            if(element.Count.HasValue)
            {
                xmlWriter.WriteElementString("Count", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Count.Value.ToString());
            }
            // Closes the element the caller opened, even when Count was null and nothing else was
            // written.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Uses the same read loop as the Authentication reader, with Count as the only child it
        /// recognizes.
        /// </summary>
        async Task<TranscriptionAppends> IXmlSerializer<TranscriptionAppends>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new TranscriptionAppends();

            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            
            var isEmptyElement = xmlReader.IsEmptyElement;
            
            // Read the start tag
            if (!xmlReader.Read() || isEmptyElement)
            {
                return element;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                    	{
                    	case XmlModelObjectSerializer.NAMESPACE_ShadowSync:
						switch (xmlReader.LocalName)
                        {
                        case "Count":
                        	// The text of Count is converted to int? by
                        	// ReadElementContentAsNullableInt32, which also consumes the child's
                        	// end tag.
                        	element.Count = xmlReader.ReadElementContentAsNullableInt32();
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
                        return element;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Writes children in a fixed order: Code, Client, DocumentType, Location, User,
        /// ContentType, MTNotes, then CanDismiss and the four character counts. The reader below
        /// accepts them in any order.
        /// </summary>
        async Task IXmlSerializer<DictationTemplateInfo>.SerializeAsync(DictationTemplateInfo element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(XmlModelObjectSerializer.NAMESPACE_ShadowSync) == null)
			{
               xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, XmlModelObjectSerializer.NAMESPACE_ShadowSync);
            }
            
            if(element.Code != null)
            {
                xmlWriter.WriteElementString("Code", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
            }
            // Each of the five Uri properties is written only when it is non-null, by the same
            // rule as the Authentication Uris.
            if(default(Uri) != element.Client)
            {
                xmlWriter.WriteElementString("Client", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            if(default(Uri) != element.DocumentType)
            {
                xmlWriter.WriteElementString("DocumentType", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
            }
            if(default(Uri) != element.Location)
            {
                xmlWriter.WriteElementString("Location", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
            }
            if(default(Uri) != element.User)
            {
                xmlWriter.WriteElementString("User", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.User.ToString().RemoveInvalidXmlCharacters());
            }
            if(default(Uri) != element.ContentType)
            {
                xmlWriter.WriteElementString("ContentType", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.ContentType.ToString().RemoveInvalidXmlCharacters());
            }
            if(element.MTNotes != null)
            {
                xmlWriter.WriteElementString("MTNotes", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.MTNotes.RemoveInvalidXmlCharacters());
            }
            if(element.CanDismiss.HasValue)
            {
                // bool.ToString writes True or False with a capital letter, not the lowercase form
                // that xsd:boolean uses.
                xmlWriter.WriteElementString("CanDismiss", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.CanDismiss.Value.ToString());
            }
            if(element.TemplateVisibleCharacters.HasValue)
            {
                // The four counts are written only when they have a value, as the decimal text of
                // the int.
                xmlWriter.WriteElementString("TemplateVisibleCharacters", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.TemplateVisibleCharacters.Value.ToString());
            }
            if(element.TemplateNonVisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("TemplateNonVisibleCharacters", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.TemplateNonVisibleCharacters.Value.ToString());
            }
            if(element.VisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("VisibleCharacters", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.VisibleCharacters.Value.ToString());
            }
            if(element.NonVisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("NonVisibleCharacters", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.NonVisibleCharacters.Value.ToString());
            }
            // Closes the element the caller opened. Every child above was self-contained and needs
            // no end tag of its own.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// The child names match those written by SerializeAsync one for one. The loop structure,
        /// the skipping of unknown nodes and the end-tag handling are the same as in the
        /// Authentication reader.
        /// </summary>
        async Task<DictationTemplateInfo> IXmlSerializer<DictationTemplateInfo>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new DictationTemplateInfo();

            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            
            var isEmptyElement = xmlReader.IsEmptyElement;
            
            // Read the start tag
            if (!xmlReader.Read() || isEmptyElement)
            {
                return element;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                    	{
                    	case XmlModelObjectSerializer.NAMESPACE_ShadowSync:
						switch (xmlReader.LocalName)
                        {
                        case "Code":
                        	element.Code = xmlReader.ReadElementContentAsString();
                            break;
                        case "Client":
                        	element.Client = xmlReader.ReadElementContentAsUri();
                            break;
                        case "DocumentType":
                        	element.DocumentType = xmlReader.ReadElementContentAsUri();
                            break;
                        case "Location":
                        	element.Location = xmlReader.ReadElementContentAsUri();
                            break;
                        case "User":
                        	element.User = xmlReader.ReadElementContentAsUri();
                            break;
                        case "ContentType":
                        	element.ContentType = xmlReader.ReadElementContentAsUri();
                            break;
                        case "MTNotes":
                        	element.MTNotes = xmlReader.ReadElementContentAsString();
                            break;
                        case "CanDismiss":
                        	// Reads the text written by bool.ToString above back into a bool?.
                        	element.CanDismiss = xmlReader.ReadElementContentAsNullableBoolean();
                            break;
                        case "TemplateVisibleCharacters":
                        	element.TemplateVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                            break;
                        case "TemplateNonVisibleCharacters":
                        	element.TemplateNonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                            break;
                        case "VisibleCharacters":
                        	element.VisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                            break;
                        case "NonVisibleCharacters":
                        	element.NonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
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
                        return element;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Writes the same children as the DictationTemplateInfo serializer, in the same order,
        /// except that Description takes the place of Code. Nothing is shared in code, so a change
        /// to one list has to be made to the other by hand.
        /// </summary>
        async Task IXmlSerializer<DocumentTemplateInfo>.SerializeAsync(DocumentTemplateInfo element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(XmlModelObjectSerializer.NAMESPACE_ShadowSync) == null)
			{
               xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, XmlModelObjectSerializer.NAMESPACE_ShadowSync);
            }
            
            if(element.Description != null)
            {
                // Null Description is left out, as for every reference-typed property in this
                // file.
                xmlWriter.WriteElementString("Description", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
            }
            if(default(Uri) != element.Client)
            {
                xmlWriter.WriteElementString("Client", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            if(default(Uri) != element.DocumentType)
            {
                xmlWriter.WriteElementString("DocumentType", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
            }
            if(default(Uri) != element.Location)
            {
                xmlWriter.WriteElementString("Location", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
            }
            if(default(Uri) != element.User)
            {
                xmlWriter.WriteElementString("User", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.User.ToString().RemoveInvalidXmlCharacters());
            }
            if(default(Uri) != element.ContentType)
            {
                xmlWriter.WriteElementString("ContentType", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.ContentType.ToString().RemoveInvalidXmlCharacters());
            }
            if(element.MTNotes != null)
            {
                xmlWriter.WriteElementString("MTNotes", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.MTNotes.RemoveInvalidXmlCharacters());
            }
            if(element.CanDismiss.HasValue)
            {
                xmlWriter.WriteElementString("CanDismiss", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.CanDismiss.Value.ToString());
            }
            if(element.TemplateVisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("TemplateVisibleCharacters", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.TemplateVisibleCharacters.Value.ToString());
            }
            if(element.TemplateNonVisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("TemplateNonVisibleCharacters", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.TemplateNonVisibleCharacters.Value.ToString());
            }
            if(element.VisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("VisibleCharacters", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.VisibleCharacters.Value.ToString());
            }
            if(element.NonVisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("NonVisibleCharacters", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.NonVisibleCharacters.Value.ToString());
            }
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Mirrors the DictationTemplateInfo reader, differing only in the Description case. An
        /// unknown child, such as Code, is skipped rather than treated as an error.
        /// </summary>
        async Task<DocumentTemplateInfo> IXmlSerializer<DocumentTemplateInfo>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new DocumentTemplateInfo();

            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            
            var isEmptyElement = xmlReader.IsEmptyElement;
            
            // Read the start tag
            if (!xmlReader.Read() || isEmptyElement)
            {
                return element;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                    	{
                    	case XmlModelObjectSerializer.NAMESPACE_ShadowSync:
						switch (xmlReader.LocalName)
                        {
                        case "Description":
                        	element.Description = xmlReader.ReadElementContentAsString();
                            break;
                        case "Client":
                        	element.Client = xmlReader.ReadElementContentAsUri();
                            break;
                        case "DocumentType":
                        	element.DocumentType = xmlReader.ReadElementContentAsUri();
                            break;
                        case "Location":
                        	element.Location = xmlReader.ReadElementContentAsUri();
                            break;
                        case "User":
                        	element.User = xmlReader.ReadElementContentAsUri();
                            break;
                        case "ContentType":
                        	element.ContentType = xmlReader.ReadElementContentAsUri();
                            break;
                        case "MTNotes":
                        	element.MTNotes = xmlReader.ReadElementContentAsString();
                            break;
                        case "CanDismiss":
                        	element.CanDismiss = xmlReader.ReadElementContentAsNullableBoolean();
                            break;
                        case "TemplateVisibleCharacters":
                        	element.TemplateVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                            break;
                        case "TemplateNonVisibleCharacters":
                        	element.TemplateNonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                            break;
                        case "VisibleCharacters":
                        	element.VisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                            break;
                        case "NonVisibleCharacters":
                        	element.NonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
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
                        return element;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Writes Program as a Uri, followed by three optional flags. A null flag is left out
        /// rather than written as False, so reading it back keeps the property unset.
        /// </summary>
        async Task IXmlSerializer<QARatingSettings>.SerializeAsync(QARatingSettings element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(XmlModelObjectSerializer.NAMESPACE_ShadowSync) == null)
			{
               xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, XmlModelObjectSerializer.NAMESPACE_ShadowSync);
            }
            
            if(default(Uri) != element.Program)
            {
                xmlWriter.WriteElementString("Program", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Program.ToString().RemoveInvalidXmlCharacters());
            }
            if(element.IsFeedbackGraded.HasValue)
            {
                // The flags use bool.ToString, so they appear as True or False, the same as
                // CanDismiss.
                xmlWriter.WriteElementString("IsFeedbackGraded", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.IsFeedbackGraded.Value.ToString());
            }
            if(element.CanChangeIsFeedbackGraded.HasValue)
            {
                xmlWriter.WriteElementString("CanChangeIsFeedbackGraded", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.CanChangeIsFeedbackGraded.Value.ToString());
            }
            if(element.RatingsEnabled.HasValue)
            {
                xmlWriter.WriteElementString("RatingsEnabled", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.RatingsEnabled.Value.ToString());
            }
            // Closes the element the caller opened.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads Program and the three flags in any order. A missing flag leaves its property as
        /// the new object had it.
        /// </summary>
        async Task<QARatingSettings> IXmlSerializer<QARatingSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new QARatingSettings();

            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            
            var isEmptyElement = xmlReader.IsEmptyElement;
            
            // Read the start tag
            if (!xmlReader.Read() || isEmptyElement)
            {
                return element;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                    	{
                    	case XmlModelObjectSerializer.NAMESPACE_ShadowSync:
						switch (xmlReader.LocalName)
                        {
                        case "Program":
                        	element.Program = xmlReader.ReadElementContentAsUri();
                            break;
                        case "IsFeedbackGraded":
                        	// Each flag comes back as a bool? through
                        	// ReadElementContentAsNullableBoolean, which consumes the child's end
                        	// tag before the loop continues.
                        	element.IsFeedbackGraded = xmlReader.ReadElementContentAsNullableBoolean();
                            break;
                        case "CanChangeIsFeedbackGraded":
                        	element.CanChangeIsFeedbackGraded = xmlReader.ReadElementContentAsNullableBoolean();
                            break;
                        case "RatingsEnabled":
                        	element.RatingsEnabled = xmlReader.ReadElementContentAsNullableBoolean();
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
                        return element;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Writes QARating, Comment and ErrorMarker as plain child elements, and DictationTime
        /// through externalSerializer1. Note that this is a different field from the
        /// externalSerializer2 used for DateSigned.
        /// </summary>
        async Task IXmlSerializer<QAFeedbackRating>.SerializeAsync(QAFeedbackRating element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(XmlModelObjectSerializer.NAMESPACE_ShadowSync) == null)
			{
               xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, XmlModelObjectSerializer.NAMESPACE_ShadowSync);
            }
            
            // QARating is a Uri, null-checked and written in its ToString form like the other Uri
            // properties.
            if(default(Uri) != element.QARating)
            {
                xmlWriter.WriteElementString("QARating", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.QARating.ToString().RemoveInvalidXmlCharacters());
            }
            if(element.Comment != null)
            {
                xmlWriter.WriteElementString("Comment", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.Comment.RemoveInvalidXmlCharacters());
            }
            if(element.ErrorMarker != null)
            {
                xmlWriter.WriteElementString("ErrorMarker", XmlModelObjectSerializer.NAMESPACE_ShadowSync, element.ErrorMarker.RemoveInvalidXmlCharacters());
            }
            if(element.DictationTime.HasValue)
            {            
            	// As with DateSigned, only the start tag is written here, and closing
            	// DictationTime is left to externalSerializer1.
            	xmlWriter.WriteStartElement("DictationTime", XmlModelObjectSerializer.NAMESPACE_ShadowSync);
                await this.externalSerializer1.SerializeAsync(element.DictationTime, xmlWriter);
            }
            // Closes the QAFeedbackRating element the caller opened. It must run after the nested
            // serializer has closed DictationTime, or this call would close DictationTime instead.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads QAFeedbackRating children in any order, skipping anything it does not recognize
        /// and returning once the element's own end tag is consumed.
        /// </summary>
        async Task<QAFeedbackRating> IXmlSerializer<QAFeedbackRating>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new QAFeedbackRating();

            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            
            var isEmptyElement = xmlReader.IsEmptyElement;
            
            // Read the start tag
            if (!xmlReader.Read() || isEmptyElement)
            {
                return element;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                    	{
                    	case XmlModelObjectSerializer.NAMESPACE_ShadowSync:
						switch (xmlReader.LocalName)
                        {
                        case "QARating":
                        	element.QARating = xmlReader.ReadElementContentAsUri();
                            break;
                        case "Comment":
                        	element.Comment = xmlReader.ReadElementContentAsString();
                            break;
                        case "ErrorMarker":
                        	element.ErrorMarker = xmlReader.ReadElementContentAsString();
                            break;
                        case "DictationTime":
                        	// externalSerializer1 reads the whole DictationTime element, so this
                        	// loop resumes at the next sibling, just as it does after the nested
                        	// Attestation read.
                        	element.DictationTime = await this.externalSerializer1.DeserializeAsync(xmlReader);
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
                        // The end tag consumed here is the QAFeedbackRating element's own, which
                        // leaves the reader where the parent's loop expects it.
                        xmlReader.ReadEndElement();
                        return element;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
    } // end class
} // end namespace
