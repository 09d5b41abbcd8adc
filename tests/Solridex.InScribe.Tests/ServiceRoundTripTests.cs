/*
 * Posts a job's transcription preview, packed as a zip, through the proxy to an in-process server
 * started from StandInServer, then reads it back, reads its counts and deletes it. InitializeAsync
 * logs in and reads the company user before each test, because the previews are posted to the URL
 * that user carries. CreatePreviewZipAsync loads the document into the job and writes the job into
 * an in-memory archive, rewound for posting. After the delete, reading the preview again must fail
 * with NotFound.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using ShadowSyncServer;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ZipArchives;
using Xunit;
using Job = Solridex.InScribe.Subsystems.Job.Job;
using Patient = Solridex.InScribe.Subsystems.Job.Patient;
using Session = Solridex.InScribe.ServiceProxy.Data.Session;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// A transcription preview posted through the proxy to the service's stand-in, started
    /// in-process on a free loopback port.
    /// </summary>
    public class ServiceRoundTripTests : IAsyncLifetime
    {
        /// <summary>
        /// Shorthand for the token passed to every proxy call.
        /// </summary>
        private static readonly CancellationToken none = CancellationToken.None;

        private WebApplication server;
        private Proxy proxy;
        /// <summary>
        /// Set in InitializeAsync and shared by every call in the test; the user supplies
        /// TranscriptionPreviewsURL.
        /// </summary>
        private Session session;
        private CompanyUserContainer user;

        public async Task InitializeAsync()
        {
            this.server = StandInServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await this.server.StartAsync();
            this.proxy = new Proxy(new Uri(this.server.Urls.First() + "/"));
            this.session = await this.proxy.LoginAsync("DEMO", "mt1", "Dictate-1", "WS1", "6.1.0", "127.0.0.1", null, none);
            this.user = await this.proxy.GetCompanyUserAsync(this.session.UserURL, this.session, none);
        }

        public async Task DisposeAsync()
        {
            this.proxy.Dispose();
            await this.server.DisposeAsync();
        }

        [Fact]
        public async Task APreviewIsRenderedCountedAndDeleted()
        {
            var job = new Job() { Patient = new Patient() { Code = "MRN-100", FullName = "Ann Baker" } };
            const string document = "<p>Ankle sprain &amp; swelling.</p>";
            using (var zip = await CreatePreviewZipAsync(job, document))
            {
                // The response already carries the rendered preview, which must contain the
                // patient's name from the job and the document markup unchanged.
                var preview = await this.proxy.PostTranscriptionPreviewAsync(zip, new MediaTypeHeaderValue("application/zip"), this.user.TranscriptionPreviewsURL, this.session, none);
                Assert.Contains("Ann Baker", preview.TranscriptionPreviewContentString);
                Assert.Contains(document, preview.TranscriptionPreviewContentString);

                // Reading the preview through its own URL must give the same content link as the
                // post returned.
                var read = await this.proxy.GetTranscriptionPreviewAsync(preview.TranscriptionPreviewURL, this.session, none);
                Assert.Equal(preview.TranscriptionPreviewContentURL, read.TranscriptionPreviewContentURL);

                var counts = await this.proxy.GetTranscriptionPreviewCountsAsync(preview.TranscriptionPreviewCountsURL, this.session, none);
                // The count covers the decoded text only: "Ankle sprain & swelling." is 24
                // characters, so neither the p tags nor the entity's extra characters are counted.
                Assert.Equal("Ankle sprain & swelling.".Length, counts.Content.TotalCharacterCount);
                Assert.Equal(1, counts.Content.TotalLineCount);

                // After the delete, the same URL must answer NotFound, surfaced as an
                // HttpRequestException.
                await this.proxy.DeleteTranscriptionPreviewAsync(preview.TranscriptionPreviewURL, this.session, none);
                var gone = await Assert.ThrowsAsync<HttpRequestException>(() => this.proxy.GetTranscriptionPreviewAsync(preview.TranscriptionPreviewURL, this.session, none));
                Assert.Equal(HttpStatusCode.NotFound, gone.StatusCode);
            }
        }

        /// <summary>
        /// The preview package of a job with the document, as the program's preview archive
        /// writes it.
        /// </summary>
        internal static async Task<Stream> CreatePreviewZipAsync(Job job, string document)
        {
            // The document is loaded into the job first so that SaveJobAsync writes it into the
            // archive.
            await job.LoadDocumentAsync(new MemoryStream(Encoding.UTF8.GetBytes(document)));
            var stream = new MemoryStream();
            // The archive is closed by the using block before the stream is rewound; the caller
            // disposes the returned stream through its own using.
            using (var zip = new PreviewZipArchive(stream))
            {
                await zip.SaveJobAsync(job);
            }
            // Rewound so the post reads the package from its first byte.
            stream.Position = 0;
            return stream;
        }
    }
}
