/*
 * Tests the data-flow types: a command built over two sources, a flow of one property of a
 * source's value, and a join of two sources. Each test fills and empties sources by hand, so the
 * asserted lists are the exact order of emissions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Solridex.DataFlow;
using Xunit;

namespace Solridex.InScribe.Tests
{
    public class DataFlowTests
    {
        /// <summary>
        /// Always sets Comments but raises PropertyChanged under whatever name it is given, so a
        /// test can change the value under another name.
        /// </summary>
        private class Job : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public string Comments { get; private set; }

            public void Set(string propertyName, string comments)
            {
                Comments = comments;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Fact]
        public void CommandRunsOnlyWhileBothSourcesAreFilled()
        {
            var session = new Source<string>();
            var job = new Source<int>();
            string ranWith = null;
            var command = CommandFactory.Create(session, job, (s, j) => ranWith = s + j);
            int changes = 0;
            command.CanExecuteChanged += (sender, e) => changes++;

            session.Fill("s");
            Assert.False(command.CanExecute(null));
            // Filling only one of the two sources leaves the answer false, so no CanExecuteChanged
            // is raised.
            Assert.Equal(0, changes);

            job.Fill(7);
            Assert.True(command.CanExecute(null));
            Assert.Equal(1, changes);
            command.Execute(null);
            Assert.Equal("s7", ranWith);

            job.Empty();
            Assert.False(command.CanExecute(null));
            Assert.Equal(2, changes);
        }

        [Fact]
        public void PropertyFlowsAgainOnlyWhenItsPropertyChanges()
        {
            var first = new Job();
            var source = new Source<Job>();
            var seen = new List<string>();
            source.Property(nameof(Job.Comments), j => j.Comments).Attach(seen.Add, () => seen.Add("stopped"));

            source.Fill(first);
            first.Set(nameof(Job.Comments), "a");
            first.Set("Other", "b");
            // The first null is the freshly filled job's Comments. "b" is missing because it was
            // set under the name Other.
            Assert.Equal(new string[] { null, "a" }, seen);

            // A replaced parent no longer reaches the flow.
            source.Fill(new Job());
            first.Set(nameof(Job.Comments), "c");
            source.Empty();
            Assert.Equal(new string[] { null, "a", null, "stopped" }, seen);
        }

        [Fact]
        public void JoinOverFilledSourceWaitsForItsLastInput()
        {
            var filled = new Source<string>();
            filled.Fill("a");
            var empty = new Source<int>();
            var seen = new List<Tuple<string, int>>();

            // Attaching while one input is still empty emits nothing, and the stop callback does
            // not run either.
            FlowFactory.Join(filled, empty).Attach(seen.Add, () => seen.Add(null));
            Assert.Empty(seen);

            empty.Fill(1);
            Assert.Equal(new[] { Tuple.Create("a", 1) }, seen);
        }
    }
}
