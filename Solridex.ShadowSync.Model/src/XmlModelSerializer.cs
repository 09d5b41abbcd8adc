/*
 * Converts a Transcription to and from XML, mostly in the ShadowSync namespace, with its legacy
 * user-field block in a second namespace. Reading walks the children of the current element in any
 * order. It assigns recognised scalar fields directly, hands nested objects to sibling reader
 * methods and item lists to ReadElementContentAsList, then consumes the closing tag. Writing emits
 * a child element only for each property that is set. For nested objects it opens the wrapper
 * element and delegates to a sibling writer. It writes no start or end tag for the Transcription
 * itself.
 */
using Solridex.Core;
using Solridex.ShadowSync.Model.Serializers;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.ShadowSync.Model.Serializers
{
    public partial class XmlModelSerializer
    {
        /// <summary>
        /// Reads a <see cref="Transcription"/> from the current element.
        /// </summary>
        /// <param name="xmlReader">A XmlReader whose read position is at the start of the current node.</param>
        /// <returns>A Task returning a result of type <see cref="Transcription"/> that represents the asynchronous operation.</returns>
        public async Task<Transcription> ReadTranscriptionAsync(XmlReader xmlReader)
        {
            // Created up front so that an empty element, or one with no recognised children, still
            // yields an instance whose properties all keep their defaults.
            Transcription data = new Transcription();

            // Precondition: the reader must be on, or only whitespace and comments away from, a
            // start element. Anything else throws rather than being read as an empty
            // Transcription.
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();

            // Captured before Read because afterwards the reader is on the next node and
            // IsEmptyElement no longer describes this element. For an empty element, Read moves
            // past it, so returning leaves nothing of it to consume.
            bool wasEmptyElement = xmlReader.IsEmptyElement;
            bool readContent = xmlReader.Read();
            if (!readContent || wasEmptyElement)
                return data;

            // Every branch below advances the reader: the ReadElementContent calls, the nested
            // readers and SkipAsync each consume the current node. The only way out is the
            // matching end tag.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        {
                            // Consumes this element's closing tag so the caller continues on the
                            // following sibling.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    // Children may arrive in any order; if a child element repeats, the later
                    // value overwrites the earlier one.
                    case XmlNodeType.Element:
                        {
                            string ns = xmlReader.NamespaceURI;
                            // Dispatching on namespace first means a child with a known local name
                            // in any other namespace is skipped, not misread.
                            switch (ns)
                            {
                                #region http://solridex.com/ShadowSync
                                case "http://solridex.com/ShadowSync":
                                    {
                                        switch (xmlReader.LocalName)
                                        {
                                            case "Id":
                                                data.Id = xmlReader.ReadElementContentAsNullableInt32();
                                                break;
                                            case "DateDictated":
                                                data.DateDictated = xmlReader.ReadElementContentAsAtomDateTimeOffset();
                                                break;
                                            case "AppointmentDate":
                                                data.AppointmentDate = xmlReader.ReadElementContentAsAtomDateTimeOffset();
                                                break;
                                            case "User":
                                                {
                                                    // The loop depends on each nested reader consuming
                                                    // its whole child element, as this method does for
                                                    // its own element, before control returns here.
                                                    data.User = await ReadClientUserAsync(xmlReader).ConfigureAwait(true);
                                                    break;
                                                }
                                            case "Patient":
                                                {
                                                    data.Patient = await ReadPatientAsync(xmlReader).ConfigureAwait(true);
                                                    break;
                                                }
                                            case "Location":
                                                {
                                                    data.Location = await ReadLocationAsync(xmlReader).ConfigureAwait(true);
                                                    break;
                                                }
                                            case "Comment":
                                                data.Comment = xmlReader.ReadElementContentAsString();
                                                break;
                                            case "WorkType":
                                                {
                                                    // WorkType is read as a nested object, while
                                                    // DocumentType below is read as plain text; they
                                                    // fill separate properties.
                                                    data.WorkType = await ReadDocumentTypeAsync(xmlReader);
                                                    break;
                                                }
                                            case "ReceiptCode":
                                                data.ReceiptCode = xmlReader.ReadElementContentAsString();
                                                break;
                                            case "DocumentType":
                                                data.DocumentType = xmlReader.ReadElementContentAsString();
                                                break;
                                            case "Folder":
                                                data.Folder = xmlReader.ReadElementContentAsUri();
                                                break;
                                            case "Actions":
                                                // List wrappers hold repeated Item children in the
                                                // ShadowSync namespace, the same item name and
                                                // namespace that WriteList uses when writing.
                                                data.Actions = xmlReader.ReadElementContentAsList("Item", "http://solridex.com/ShadowSync", (xr) => xr.ReadElementContentAsString());
                                                break;
                                            case "Tags":
                                                data.Tags = xmlReader.ReadElementContentAsList("Item", "http://solridex.com/ShadowSync", (xr) => xr.ReadElementContentAsString());
                                                break;
                                            case "Authorizers":
                                                // Authorizers items are read as URIs, matching the
                                                // WriteUri callback used for them on the writing
                                                // side.
                                                data.Authorizers = xmlReader.ReadElementContentAsList("Item", "http://solridex.com/ShadowSync", (xr) => xr.ReadElementContentAsUri());
                                                break;
                                            case "Appends":
                                                {
                                                    data.Appends = await ReadTranscriptionAppendsAsync(xmlReader);
                                                    break;
                                                }
                                            case "CurrentSignature":
                                                {
                                                    data.CurrentSignature = await ReadAuthenticationAsync(xmlReader);
                                                    break;
                                                }
                                            case "IsStat":
                                                data.IsStat = xmlReader.ReadElementContentAsNullableBoolean();
                                                break;
                                            case "DateArchived":
                                                data.DateArchived = xmlReader.ReadElementContentAsAtomDateTimeOffset();
                                                break;
                                            default:
                                                // Unrecognised ShadowSync elements are skipped
                                                // together with their descendants, so extra fields
                                                // do not interrupt the read.
                                                await xmlReader.SkipAsync().ConfigureAwait(true);
                                                break;
                                        }
                                        break;
                                    }
                                #endregion
                                #region http://solridex.com/Transcription/LegacyUserFields
                                // Only Data is recognised in the legacy user-field namespace,
                                // which is the namespace WriteTranscriptionAsync writes it under.
                                case "http://solridex.com/Transcription/LegacyUserFields":
                                    {
                                        switch (xmlReader.LocalName)
                                        {
                                            case "Data":
                                                data.Data = await ReadUserFieldsConstructAsync(xmlReader).ConfigureAwait(true);
                                                break;
                                            default:
                                                await xmlReader.SkipAsync().ConfigureAwait(true);
                                                break;
                                        }
                                        break;
                                    }
                                #endregion
                                default:
                                    await xmlReader.SkipAsync().ConfigureAwait(true);
                                    break;
                            }
                            break;
                        }
                    default:
                        // Text, whitespace, comments and other non-element nodes between children
                        // are passed over.
                        await xmlReader.SkipAsync().ConfigureAwait(true);
                        break;
                }
            }
        }

        /// <summary>
        /// Server: generates the server-serialized Transcription, read by client.
        /// </summary>
        /// <param name="data">The instance to serialize.</param>
        /// <param name="xmlWriter">The xml writer to write to.</param>
        /// <returns>A Task that represents the asynchronous operation.</returns>
        public async Task WriteTranscriptionAsync(Transcription data, XmlWriter xmlWriter)
        {
            // A property that is null or has no value produces no element at all. When read back,
            // it stays at the default of a freshly constructed Transcription.
            if (data.Id.HasValue)
                xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", data.Id.ToString());

            // Elements are written in a different order from the reader's switch; the reader does
            // not depend on child order.
            if (data.DocumentType != null)
                xmlWriter.WriteElementString("DocumentType", "http://solridex.com/ShadowSync", data.DocumentType);

            // Each date goes through ToAtomDateString. The reader reads all three date elements
            // with ReadElementContentAsAtomDateTimeOffset.
            if (data.DateDictated.HasValue)
                xmlWriter.WriteElementString("DateDictated", "http://solridex.com/ShadowSync", data.DateDictated.Value.ToAtomDateString());

            if (data.AppointmentDate.HasValue)
                xmlWriter.WriteElementString("AppointmentDate", "http://solridex.com/ShadowSync", data.AppointmentDate.Value.ToAtomDateString());

            if (data.User != null)
            {
                // The caller writes the wrapper's start tag; the nested writer fills its content
                // and writes the end tag, as XmlModelObjectSerializer does.
                xmlWriter.WriteStartElement("User", "http://solridex.com/ShadowSync");
                await WriteClientUserAsync(data.User, xmlWriter);
            }

            if (data.Location != null)
            {
                // As with User, only the start tag is written here; the nested writer completes
                // the element.
                xmlWriter.WriteStartElement("Location", "http://solridex.com/ShadowSync");
                await WriteLocationAsync(data.Location, xmlWriter);
            }

            if (data.Patient != null)
            {
                xmlWriter.WriteStartElement("Patient", "http://solridex.com/ShadowSync");
                await WritePatientAsync(data.Patient, xmlWriter);
            }

            if (data.Data != null)
            {
                // Unlike its siblings, Data is written in the legacy user-field namespace. Under
                // the ShadowSync namespace the reader would skip it.
                xmlWriter.WriteStartElement("Data", "http://solridex.com/Transcription/LegacyUserFields");
                await WriteUserFieldsConstructAsync(data.Data, xmlWriter);
            }

            if (data.Comment != null)
                xmlWriter.WriteElementString("Comment", "http://solridex.com/ShadowSync", data.Comment);

            if (data.CurrentSignature != null)
            {
                xmlWriter.WriteStartElement("CurrentSignature", "http://solridex.com/ShadowSync");
                await WriteAuthenticationAsync(data.CurrentSignature, xmlWriter);
            }

            // Written as a nested object under the WorkType name, separate from the DocumentType
            // text element written earlier.
            if (data.WorkType != null)
            {
                xmlWriter.WriteStartElement("WorkType", "http://solridex.com/ShadowSync");
                await WriteDocumentTypeAsync(data.WorkType, xmlWriter);
            }

            if (data.Actions != null)
            {
                xmlWriter.WriteStartElement("Actions", "http://solridex.com/ShadowSync");
                // WriteList emits one Item element per entry inside the open wrapper. The
                // following WriteEndElement then closes the Actions wrapper here, unlike the
                // nested-object branches.
                xmlWriter.WriteList(data.Actions, "Item", "http://solridex.com/ShadowSync", (xw, item) => xw.WriteString(item));
                xmlWriter.WriteEndElement();
            }

            if (data.Authorizers != null)
            {
                xmlWriter.WriteStartElement("Authorizers", "http://solridex.com/ShadowSync");
                // Each Authorizers item is written through WriteUri; the reader reads the same
                // items with ReadElementContentAsUri.
                xmlWriter.WriteList(data.Authorizers, "Item", "http://solridex.com/ShadowSync", XmlWriterExtensions.WriteUri);
                xmlWriter.WriteEndElement();
            }

            if (data.Tags != null)
            {
                xmlWriter.WriteStartElement("Tags", "http://solridex.com/ShadowSync");
                // Tags use the same Item layout and plain string text as Actions, so the reader
                // handles both with identical list calls.
                xmlWriter.WriteList(data.Tags, "Item", "http://solridex.com/ShadowSync", (xw, item) => xw.WriteString(item));
                xmlWriter.WriteEndElement();
            }

            if (data.Appends != null)
            {
                xmlWriter.WriteStartElement("Appends", "http://solridex.com/ShadowSync");
                // The start tag is written here and WriteTranscriptionAppendsAsync fills the
                // element, following the same pattern as the other nested objects.
                await WriteTranscriptionAppendsAsync(data.Appends, xmlWriter);
            }

            if (data.ReceiptCode != null)
                xmlWriter.WriteElementString("ReceiptCode", "http://solridex.com/ShadowSync", data.ReceiptCode);

            // The Uri's ToString text becomes the element content, and the reader reads it back
            // with ReadElementContentAsUri.
            if (null != data.Folder)
                xmlWriter.WriteElementString("Folder", "http://solridex.com/ShadowSync", data.Folder.ToString());

            // bool.ToString produces "True" or "False" as the element text.
            if (data.IsStat.HasValue)
                xmlWriter.WriteElementString("IsStat", "http://solridex.com/ShadowSync", data.IsStat.ToString());

            if (data.DateArchived.HasValue)
                xmlWriter.WriteElementString("DateArchived", "http://solridex.com/ShadowSync", data.DateArchived.Value.ToAtomDateString());

            // Awaiting an already completed task adds no work. The returned Task completes once
            // all the writes and nested writer calls above have finished.
            await Task.FromResult(0);
        }
    }
}
