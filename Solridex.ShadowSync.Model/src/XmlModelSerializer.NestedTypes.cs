/*
 * Reads and writes the nested model objects of a transcription (client user, patient, location,
 * document type, appends, authentication, user fields). Each typed Read or Write method passes the
 * caller's reader or writer to the generic ReadAsync or WriteAsync. Those cast the one shared
 * XmlModelObjectSerializer to IXmlSerializer<T> for that type and return its task without awaiting
 * it.
 */
using Solridex.Core;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.ShadowSync.Model.Serializers
{
    // The nested readers and writers of the Transcription hand on to XmlModelObjectSerializer, so
    // each nested type has one format. Its writers close the element the caller opened.
    public partial class XmlModelSerializer
    {
        /// <summary>
        /// Created once with this serializer and used by every nested read and write, so all nested
        /// types share one instance.
        /// </summary>
        private readonly XmlModelObjectSerializer objectSerializer = new XmlModelObjectSerializer();

        private Task<T> ReadAsync<T>(XmlReader xmlReader)
        {
            // The cast is checked only at run time: a T that the object serializer does not
            // implement IXmlSerializer<T> for throws InvalidCastException. Because this method is
            // not async, that exception is thrown straight to the caller instead of inside the
            // returned task.
            return ((IXmlSerializer<T>)this.objectSerializer).DeserializeAsync(xmlReader);
        }

        private Task WriteAsync<T>(T element, XmlWriter xmlWriter)
        {
            // Same cast rule as ReadAsync; the serializer's task is handed back as is, so any
            // failure it reports appears when the caller awaits.
            return ((IXmlSerializer<T>)this.objectSerializer).SerializeAsync(element, xmlWriter);
        }

        /// <summary>
        /// The typed wrappers fix T, so callers cannot pick a serializer for the wrong type.
        /// </summary>
        private Task<ClientUser> ReadClientUserAsync(XmlReader xmlReader)
        {
            return this.ReadAsync<ClientUser>(xmlReader);
        }

        private Task<Patient> ReadPatientAsync(XmlReader xmlReader)
        {
            return this.ReadAsync<Patient>(xmlReader);
        }

        private Task<Location> ReadLocationAsync(XmlReader xmlReader)
        {
            return this.ReadAsync<Location>(xmlReader);
        }

        private Task<DocumentType> ReadDocumentTypeAsync(XmlReader xmlReader)
        {
            return this.ReadAsync<DocumentType>(xmlReader);
        }

        private Task<TranscriptionAppends> ReadTranscriptionAppendsAsync(XmlReader xmlReader)
        {
            return this.ReadAsync<TranscriptionAppends>(xmlReader);
        }

        private Task<Authentication> ReadAuthenticationAsync(XmlReader xmlReader)
        {
            return this.ReadAsync<Authentication>(xmlReader);
        }

        private Task<UserFieldsConstruct> ReadUserFieldsConstructAsync(XmlReader xmlReader)
        {
            return this.ReadAsync<UserFieldsConstruct>(xmlReader);
        }

        /// <summary>
        /// T is inferred from the parameter's declared type, so a subclass of ClientUser is still
        /// written through IXmlSerializer&lt;ClientUser&gt;.
        /// </summary>
        private Task WriteClientUserAsync(ClientUser element, XmlWriter xmlWriter)
        {
            return this.WriteAsync(element, xmlWriter);
        }

        private Task WritePatientAsync(Patient element, XmlWriter xmlWriter)
        {
            return this.WriteAsync(element, xmlWriter);
        }

        private Task WriteLocationAsync(Location element, XmlWriter xmlWriter)
        {
            return this.WriteAsync(element, xmlWriter);
        }

        private Task WriteDocumentTypeAsync(DocumentType element, XmlWriter xmlWriter)
        {
            return this.WriteAsync(element, xmlWriter);
        }

        private Task WriteTranscriptionAppendsAsync(TranscriptionAppends element, XmlWriter xmlWriter)
        {
            return this.WriteAsync(element, xmlWriter);
        }

        private Task WriteAuthenticationAsync(Authentication element, XmlWriter xmlWriter)
        {
            return this.WriteAsync(element, xmlWriter);
        }

        private Task WriteUserFieldsConstructAsync(UserFieldsConstruct element, XmlWriter xmlWriter)
        {
            return this.WriteAsync(element, xmlWriter);
        }
    }
}
