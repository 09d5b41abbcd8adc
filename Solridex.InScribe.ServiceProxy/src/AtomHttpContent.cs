/*
 * Wraps an Atom document as HTTP content and writes it as XML straight into the outgoing stream
 * when the body is sent.
 */
using Solridex.Atom;
using Solridex.Atom.Serializer;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.ServiceProxy
{
    class AtomHttpContent : HttpContent
    {
        private readonly Document document;
        private AtomXmlSerializer serializer;
        public AtomHttpContent(Document document) : base()
        {
            this.document = document;
            this.serializer = new AtomXmlSerializer();
        }

        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            // CloseOutput false keeps the transport stream open when the writer is disposed. Async
            // true is required for the writer's async methods.
            using (var xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings() { CloseOutput = false, Async = true }))
                await this.serializer.SerializeAsync(document, xmlWriter);
        }

        protected override bool TryComputeLength(out long length)
        {
            // Returning false marks the length as unknown, so no Content-Length is taken from this
            // content.
            length = 0L;
            return false;
        }
    }
}
