using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.AspNetCore.Builder;
using ShadowSyncServer;
using Solridex.Core;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using Xunit;
using Session = Solridex.InScribe.ServiceProxy.Data.Session;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The transcriptionist's round trip through the proxy against the service's stand-in, started
    /// in-process on a free loopback port.
    /// </summary>
    public class ServiceRoundTripTests : IAsyncLifetime
    {
        private static readonly CancellationToken none = CancellationToken.None;

        private WebApplication server;
        private Proxy proxy;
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

        private Task<WorkItemContainer> CheckoutAsync(params Uri[] localWorkItems)
        {
            var checkout = new Checkout() { LocalWorkItems = localWorkItems.ToList() };
            return this.proxy.CheckoutWorkItemAsync(checkout, this.user.CheckoutWorkItemsURL, this.session, none);
        }

        [Fact]
        public async Task AWorkItemIsCheckedOutDownloadedFinishedAndAnotherCheckedIn()
        {
            var first = await CheckoutAsync();
            Assert.Equal("A-1001", first.Content.ReceiptCode);

            var progress = new List<(int Transferred, int Total)>();
            var dictation = await this.proxy.GetDictationFileAsync(first.DictationURL, (transferred, total) => progress.Add((transferred, total)), this.session, none);
            Assert.Equal("audio/x-wav", dictation.MediaType);
            Assert.Equal((dictation.ContentBytes.Length, dictation.ContentBytes.Length), progress.Last());

            var transcription = await this.proxy.GetTranscriptionContentAsync(first.TranscriptionURL, this.session, none);
            Assert.Equal("text/html", transcription.MediaType);
            Assert.StartsWith("<p>HISTORY OF PRESENT ILLNESS", transcription.ContentString);

            // The client sends the work item back completed, without its receipt code.
            var finished = first.Content;
            finished.IsCompleted = true;
            finished.ReceiptCode = null;
            await this.proxy.UploadTranscriptionPackageAsync(finished, "<p>Ankle is healing.</p>", new MediaTypeHeaderValue("text/html") { CharSet = "utf-8" },
                                                             this.user.IncomingPackagesURL, this.session, none);
            var held = await this.proxy.GetWorkItemAsync(first.Id, this.session, none);
            Assert.True(held.Content.IsCompleted);
            Assert.Equal("A-1001", held.Content.ReceiptCode);
            Assert.Equal("<p>Ankle is healing.</p>", (await this.proxy.GetTranscriptionContentAsync(held.TranscriptionURL, this.session, none)).ContentString);
            Assert.False(await this.proxy.VerifyWorkItemExistsAsync(first.EditMediaURL, this.session, none));

            var second = await CheckoutAsync();
            Assert.Equal("A-1002", second.Content.ReceiptCode);
            Assert.Equal(second.Id, Assert.Single(await this.proxy.GetCompanyUserWorkItems(this.user.WorkItemsURL, this.session, none)).Id);
            Assert.True(await this.proxy.VerifyWorkItemExistsAsync(second.EditMediaURL, this.session, none));

            await this.proxy.CheckInWorkItemAsync(second.EditMediaURL, this.session, none);
            Assert.False(await this.proxy.VerifyWorkItemExistsAsync(second.EditMediaURL, this.session, none));
            Assert.Empty(await this.proxy.GetCompanyUserWorkItems(this.user.WorkItemsURL, this.session, none));
        }

        [Fact]
        public async Task ACheckoutPassesOverTheClientsOwnWorkItemsAndEndsWhenNoneIsLeft()
        {
            var first = await CheckoutAsync();
            await this.proxy.CheckInWorkItemAsync(first.EditMediaURL, this.session, none);

            // The first is free again but the client still has it, so the second comes out.
            var second = await CheckoutAsync(first.Id);
            Assert.NotEqual(first.Id, second.Id);
            Assert.Null(await CheckoutAsync(first.Id));
            Assert.Equal(first.Id, (await CheckoutAsync()).Id);

            await this.proxy.CheckInAllWorkItemsAsync(this.user.WorkItemsURL, this.session, none);
            Assert.Empty(await this.proxy.GetCompanyUserWorkItems(this.user.WorkItemsURL, this.session, none));
        }

        [Fact]
        public async Task APatientSearchFiltersTheClientsPatients()
        {
            var client = Assert.Single(await this.proxy.GetClientsAsync(this.user.ClientsURL, this.session, none));

            var byName = new Patient() { Name = new NameConstruct() { Last = "bak" }, Birthdate = new DateTimeOffset(1961, 4, 2, 0, 0, 0, TimeSpan.Zero) };
            var found = await this.proxy.PostClientPatientsSearchAsync(byName, client.PatientsSearchURL, this.session, none);
            Assert.Equal("MRN-100", Assert.Single(found).Content.Code);

            Assert.Empty(await this.proxy.PostClientPatientsSearchAsync(new Patient() { Code = "MRN-999" }, client.PatientsSearchURL, this.session, none));
        }

        [Fact]
        public async Task APreviewIsRenderedCountedAndDeleted()
        {
            var workItem = new WorkItem() { Patient = new Patient() { Code = "MRN-100", Name = new NameConstruct() { FullName = "Ann Baker" } } };
            const string document = "<p>Ankle sprain &amp; swelling.</p>";
            using (var zip = await CreatePreviewZipAsync(workItem, document))
            {
                var preview = await this.proxy.PostTranscriptionPreviewAsync(zip, new MediaTypeHeaderValue("application/zip"), this.user.TranscriptionPreviewsURL, this.session, none);
                Assert.Contains("Ann Baker", preview.TranscriptionPreviewContentString);
                Assert.Contains(document, preview.TranscriptionPreviewContentString);

                var read = await this.proxy.GetTranscriptionPreviewAsync(preview.TranscriptionPreviewURL, this.session, none);
                Assert.Equal(preview.TranscriptionPreviewContentURL, read.TranscriptionPreviewContentURL);

                var counts = await this.proxy.GetTranscriptionPreviewCountsAsync(preview.TranscriptionPreviewCountsURL, this.session, none);
                Assert.Equal("Ankle sprain & swelling.".Length, counts.Content.TotalCharacterCount);
                Assert.Equal(1, counts.Content.TotalLineCount);

                await this.proxy.DeleteTranscriptionPreviewAsync(preview.TranscriptionPreviewURL, this.session, none);
                var gone = await Assert.ThrowsAsync<HttpRequestException>(() => this.proxy.GetTranscriptionPreviewAsync(preview.TranscriptionPreviewURL, this.session, none));
                Assert.Equal(HttpStatusCode.NotFound, gone.StatusCode);
            }
        }

        /// <summary>
        /// The zip the program's preview archive makes: "Data" the WorkItem, "Content" the document.
        /// </summary>
        private static async Task<Stream> CreatePreviewZipAsync(WorkItem workItem, string document)
        {
            var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                using (var writer = XmlWriter.Create(zip.CreateEntry("Data").Open(), new XmlWriterSettings() { Async = true, CloseOutput = true }))
                {
                    writer.WriteStartElement("WorkItem", XmlModelObjectSerializer.NAMESPACE_ShadowSync);
                    await ((IXmlSerializer<WorkItem>)new XmlModelObjectSerializer()).SerializeAsync(workItem, writer);
                }
                using (var writer = new StreamWriter(zip.CreateEntry("Content").Open()))
                {
                    await writer.WriteAsync(document);
                }
            }
            stream.Position = 0;
            return stream;
        }
    }
}
