/*
 * Starts a fresh in-process server from StandInServer for each test, points a Proxy at it, and
 * checks what the proxy reads and refuses. xUnit calls InitializeAsync before each test and
 * DisposeAsync after it, so no test sees another's server or logins. Tests reach service data by
 * following URLs the previous response gave them: login yields the session and its links, the
 * company user yields its clients link, and the support information yields the notes link. A
 * refused request surfaces as an HttpRequestException whose StatusCode the tests check.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using ShadowSyncServer;
using Solridex.InScribe.ServiceProxy;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The proxy against the service's stand-in, started in-process on a free loopback port.
    /// </summary>
    public class ServiceProxyTests : IAsyncLifetime
    {
        private WebApplication server;
        private Proxy proxy;

        public async Task InitializeAsync()
        {
            // Port 0 lets the system choose a free loopback port; the Urls read after StartAsync
            // report the port actually bound.
            this.server = StandInServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await this.server.StartAsync();
            // The first bound address, with a trailing slash, becomes the proxy's base Uri.
            this.proxy = new Proxy(new Uri(this.server.Urls.First() + "/"));
        }

        public async Task DisposeAsync()
        {
            // The proxy is disposed before the server so it stops using the server before the
            // server goes away.
            this.proxy.Dispose();
            await this.server.DisposeAsync();
        }

        private Task<ServiceProxy.Data.Session> LoginAsync(string user, string password)
        {
            // Every argument but the user and password is fixed, so the tests differ only in the
            // credentials they send.
            return this.proxy.LoginAsync("DEMO", user, password, "WS1", "6.1.0", "127.0.0.1", null, CancellationToken.None);
        }

        [Fact]
        public async Task LoginReadsTheCompanyUserAndItsClients()
        {
            var session = await LoginAsync("mt1", "Dictate-1");
            Assert.False(session.IsPasswordExpired);

            // The user is read from the link the login returned, with the session passed as the
            // credential.
            var user = await this.proxy.GetCompanyUserAsync(session.UserURL, session, CancellationToken.None);
            Assert.Equal("mt1", user.Content.UserName);
            Assert.Equal("Typist", user.Content.Name.Last);

            // Assert.Single both checks that there is exactly one client and returns it for the
            // name check.
            var clients = (await this.proxy.GetClientsAsync(user.ClientsURL, session, CancellationToken.None)).ToList();
            Assert.Equal("Riverside Clinic", Assert.Single(clients).Content.Name);

            // Unlike the reads above, the version check is made without a session.
            var version = await this.proxy.GetProgramVersionAsync(Programs.InScribeNET, "6.1.0", CancellationToken.None);
            Assert.True(version.Content.IsUpgradeAvailable);
            Assert.False(version.Content.IsUpgradeRequired);
        }

        [Fact]
        public async Task AWrongPasswordOrNoSessionIsRefused()
        {
            var failure = await Assert.ThrowsAsync<HttpRequestException>(() => LoginAsync("mt1", "wrong"));
            Assert.Equal(HttpStatusCode.Unauthorized, failure.StatusCode);

            var session = await LoginAsync("mt1", "Dictate-1");
            // A newly constructed Session with nothing set; the URL is the valid one from the real
            // login, so the refusal can only come from the missing credential.
            var noSession = new ServiceProxy.Data.Session();
            failure = await Assert.ThrowsAsync<HttpRequestException>(() => this.proxy.GetCompanyUserAsync(session.UserURL, noSession, CancellationToken.None));
            Assert.Equal(HttpStatusCode.Unauthorized, failure.StatusCode);
        }

        [Fact]
        public async Task TheCompanysSupportNotesAreLinkedFromTheSessionsSupportInformation()
        {
            // As the help menu's Support finds them, read with the session's key.
            var session = await LoginAsync("mt1", "Dictate-1");
            var supportInformation = await this.proxy.GetCompanySupportInformationAsync(session.SupportInformationURL, session, CancellationToken.None);

            var notes = await this.proxy.GetCompanySupportInformationInScribeSupportNotesAsync(supportInformation.InScribeSupportNotesURL, session, CancellationToken.None);
            // The notes link must be absolute, since it is followed as it stands.
            Assert.True(supportInformation.InScribeSupportNotesURL.IsAbsoluteUri);
            Assert.Contains("support@example.com", notes.ContentString);
        }
    }
}
