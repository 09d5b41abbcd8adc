/*
 * Checks a mediator chain built from a captured job: producing yields the job and its patient as a
 * tuple, and yields null once the patient is empty or null.
 */
using System;
using Solridex.WpfPatterns.CommandMediators;
using Xunit;

namespace Solridex.InScribe.Tests
{
    public class WpfPatternsTests
    {
        private class Job
        {
            public string Patient { get; set; }
        }

        [Fact]
        public void MediatorChainRunsOnlyWhileEveryLinkProduces()
        {
            var job = new Job { Patient = "Doe" };
            var mediator = CommandMediatorFactory.Create(() => job)
                .Extend(j => j.Patient)
                .Filter((j, patient) => patient.Length > 0);

            var production = mediator.Produce();
            Assert.Same(job, production.Item1);
            Assert.Equal("Doe", production.Item2);

            // An empty patient passes the extension but fails the filter's length check.
            job.Patient = "";
            Assert.Null(mediator.Produce());
            // The test expects null here rather than an exception, even though the filter would
            // dereference a null patient.
            job.Patient = null;
            Assert.Null(mediator.Produce());
        }
    }
}
