// Stands in for Solridex.BenchmarkKb.BenchmarkKbLibrary, the client library of the outside
// Benchmark KB physician directory, which can't be had: it logs in with the user's and the
// integrator's credentials and searches, a page at a time, the physicians of Data/BenchmarkKb.xml
// beside it. Only the members the main window calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using IFX.KB.Services.Contracts;

namespace Solridex.BenchmarkKb
{
    public class BenchmarkKbLibrary : IDisposable
    {
        private static readonly string directoryPath = Path.Combine(AppContext.BaseDirectory, "Data", "BenchmarkKb.xml");
        private readonly TraceSource traceSource = new TraceSource(typeof(BenchmarkKbLibrary).FullName);
        // The directory's physicians, held from login to logout.
        private List<PhysicianEntry> physicians;

        /// <summary>
        /// Logs in when both the user and the integrator are the directory's own; any other login
        /// throws AuthenticationException.
        /// </summary>
        public async Task LoginAsync(string userName, string password, string integratorId, string integratorPassword, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoginAsync: {0}", userName);
            try
            {
                XElement directory;
                using (var stream = File.OpenRead(directoryPath))
                {
                    directory = (await XDocument.LoadAsync(stream, LoadOptions.None, cancellationToken)).Root;
                }

                bool isIntegrator = directory.Elements("Integrator").Any(i => (string)i.Attribute("Id") == integratorId && (string)i.Attribute("Password") == integratorPassword);
                bool isUser = directory.Elements("User").Any(i => (string)i.Attribute("Name") == userName && (string)i.Attribute("Password") == password);
                if (!isIntegrator || !isUser)
                {
                    throw new AuthenticationException("The Benchmark KB refused the login.");
                }

                this.physicians = directory.Elements("Physician").Select(ReadPhysician).ToList();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The physicians whose fields start with each criterion given (a null criterion matches
        /// all), ordered by name, from the record at startRecord on, at most numberOfRecords.
        /// </summary>
        public Task<IEnumerable<PhysicianEntry>> AssociateSearchAsync(int startRecord, int numberOfRecords, string lastName, string firstName, string specialty, string city, string state, string zipCode, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "AssociateSearchAsync: {0}, {1}", lastName, firstName);
            try
            {
                if (this.physicians == null)
                {
                    throw new InvalidOperationException("Not logged in to the Benchmark KB.");
                }
                cancellationToken.ThrowIfCancellationRequested();

                IEnumerable<PhysicianEntry> page = this.physicians
                    .Where(p => StartsWith(p.LastName, lastName) && StartsWith(p.FirstName, firstName) && StartsWith(p.Specialty, specialty) &&
                                StartsWith(p.City, city) && StartsWith(p.State, state) && StartsWith(p.ZipCode, zipCode))
                    .OrderBy(p => p.LastName, StringComparer.OrdinalIgnoreCase)
                    .ThenBy(p => p.FirstName, StringComparer.OrdinalIgnoreCase)
                    .ThenBy(p => p.Id, StringComparer.Ordinal)
                    .Skip(startRecord)
                    .Take(numberOfRecords)
                    .ToList();
                return Task.FromResult(page);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void Logout()
        {
            this.physicians = null;
        }

        public void Dispose()
        {
            Logout();
        }

        private static bool StartsWith(string value, string criterion)
        {
            return criterion == null || (value != null && value.StartsWith(criterion, StringComparison.OrdinalIgnoreCase));
        }

        private static PhysicianEntry ReadPhysician(XElement element)
        {
            return new PhysicianEntry()
            {
                Id = (string)element.Attribute("Id"),
                LastName = (string)element.Attribute("LastName"),
                FirstName = (string)element.Attribute("FirstName"),
                Credentials = (string)element.Attribute("Credentials"),
                Specialty = (string)element.Attribute("Specialty"),
                Company = (string)element.Attribute("Company"),
                Address = (string)element.Attribute("Address"),
                City = (string)element.Attribute("City"),
                State = (string)element.Attribute("State"),
                ZipCode = (string)element.Attribute("ZipCode"),
                PhoneNumber = (string)element.Attribute("PhoneNumber"),
                FaxNumber = (string)element.Attribute("FaxNumber")
            };
        }
    }
}
