/*
 * Each test gets its own server on a free loopback port and a Proxy pointed at it. InitializeAsync
 * creates both and DisposeAsync tears them down, so no accounts or tickets carry over between
 * tests. Each flow is confirmed from outside the call itself, either by logging in again with the
 * resulting password or by reading back the uploaded bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using ShadowSyncServer;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Data;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// What the program's start asks of the service besides the login itself, through Proxy
    /// against the service's stand-in: the password reset, the signed-in user's password change
    /// and a ticket with the trace log attached.
    /// </summary>
    public class StartTests : IAsyncLifetime
    {
        private static readonly CancellationToken none = CancellationToken.None;
        private WebApplication server;
        private Proxy proxy;

        public async Task InitializeAsync()
        {
            // Port 0 lets the operating system pick a free port; the address actually used is only
            // known from Urls after StartAsync.
            this.server = StandInServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await this.server.StartAsync();
            this.proxy = new Proxy(new Uri(this.server.Urls.First() + "/"));
        }

        public async Task DisposeAsync()
        {
            this.proxy.Dispose();
            await this.server.DisposeAsync();
        }

        private Task<ServiceProxy.Data.Session> LoginAsync(string password)
        {
            // Company, user, workstation, version and address stay fixed for every login; only the
            // password varies between calls.
            return this.proxy.LoginAsync("DEMO", "mt1", password, "WS1", "6.2.0", "127.0.0.1", new WorkstationParameters(), none);
        }

        [Fact]
        public async Task AResetWithTheMailedCodeLeadsToANewPassword()
        {
            // The first request has the code mailed; the second resets the password to it.
            await this.proxy.ResetPasswordAsync("DEMO", "mt1", "WS1", null, "6.2.0", "127.0.0.1", none);
            // The second call carries the code that the first call mailed, so the two calls must
            // run in this order.
            await this.proxy.ResetPasswordAsync("DEMO", "mt1", "WS1", "R35ET-1", "6.2.0", "127.0.0.1", none);

            // A login with the reset code succeeds but reports the password as expired, which is
            // why a new password has to be set next.
            Assert.True((await LoginAsync("R35ET-1")).IsPasswordExpired);
            await this.proxy.LoginWithNewPasswordAsync("DEMO", "mt1", "R35ET-1", "Fresh-22", "WS1", "6.2.0", "127.0.0.1", new WorkstationParameters(), none);
            // A non-null session key shows that the new password is accepted.
            Assert.NotNull((await LoginAsync("Fresh-22")).Key);
        }

        [Fact]
        public async Task TheSignedInUsersPasswordIsChangedThroughItsLink()
        {
            var session = await LoginAsync("Dictate-1");
            // The user's record is reached through the session's UserURL and supplies the
            // PasswordURL link the change goes to.
            var companyUser = await this.proxy.GetCompanyUserAsync(session.UserURL, session, none);

            await this.proxy.ChangePasswordAsync(companyUser.PasswordURL, session, "Changed-33", Encoding.UTF8, none);

            Assert.NotNull((await LoginAsync("Changed-33")).Key);
        }

        [Fact]
        public async Task ATicketTakesItsAttachmentThroughItsLink()
        {
            var session = await LoginAsync("Dictate-1");
            var companyUser = await this.proxy.GetCompanyUserAsync(session.UserURL, session, none);
            var ticket = ModelFactory.CreateTicket(Programs.InScribeNETUri, companyUser.Id, "mt1@example.com", null, "The pedal stopped.", null);

            // Each step takes its link from the previous result: the ticket container supplies
            // AttachmentsURL and the attachment supplies EditMediaURL. The calls therefore cannot
            // be reordered.
            var ticketContainer = await this.proxy.CreateCompanyUserTicketAsync(ticket, companyUser.TicketsURL, session, none);
            var attachment = await this.proxy.CreateTicketAttachmentAsync(ModelFactory.CreateTicketAttachment("trace.log"), ticketContainer.AttachmentsURL, session, none);
            await this.proxy.UploadTicketAttachmentAsync(new MemoryStream(Encoding.UTF8.GetBytes("a line of trace")), new MediaTypeHeaderValue("text/plain"), attachment.EditMediaURL, session, none);

            Assert.NotNull(ticketContainer.Content.Number);
            using (var client = new HttpClient())
            {
                // The upload is read back with a plain HttpClient, authorised by the session key
                // under the service's own scheme, to confirm the bytes reached the server as sent.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("SolridexSession", session.Key);
                Assert.Equal("a line of trace", await client.GetStringAsync(attachment.EditMediaURL));
            }
        }
    }
}
