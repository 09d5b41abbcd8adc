/*
 * Tests the XML model serializers. It round-trips a full work item through a transcription package
 * and checks that the work-item reader skips elements it does not own. It also covers the text
 * forms the time-span serializer accepts, compact offsets in the legacy date parser, and what
 * happens to an enum name the model does not know. Most tests pass a string through ReadAsync,
 * which puts an asynchronous XmlReader on the root element before the serializer takes over. The
 * package test writes to a MemoryStream and rewinds it before reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.ShadowSync;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using Xunit;

namespace Solridex.InScribe.Tests
{
    public class ShadowSyncModelTests
    {
        /// <summary>
        /// Each root declares this as its default namespace, so the child elements inherit it
        /// without a prefix.
        /// </summary>
        private const string ShadowSyncNamespace = "http://solridex.com/ShadowSync";

        /// <summary>
        /// The reader is created with Async = true because DeserializeAsync drives it
        /// asynchronously, and XmlReader throws InvalidOperationException on async calls without
        /// that setting.
        /// </summary>
        private static async Task<T> ReadAsync<T>(IXmlSerializer<T> serializer, string xml)
        {
            using (var xmlReader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { Async = true }))
            {
                // MoveToContent skips any declaration and whitespace, so the serializer starts on
                // the root element itself.
                xmlReader.MoveToContent();
                return await serializer.DeserializeAsync(xmlReader);
            }
        }

        [Fact]
        public async Task TranscriptionPackageKeepsWorkItemAndContent()
        {
            // The item mixes nested objects, lists of URIs and lists of objects, a -5 hour offset
            // and a span with a day part, so the round trip covers each kind of value.
            // AdditionalAuthenticators is deliberately left unset.
            var workItem = new WorkItem
            {
                Client = new Uri("http://service.test/clients/7"),
                IsMarkedForQA = true,
                Priority = 2,
                DateDictated = new DateTimeOffset(2020, 1, 31, 8, 15, 30, TimeSpan.FromHours(-5)),
                DictationLength = new TimeSpan(1, 2, 3, 4),
                Patient = new Patient
                {
                    Name = new NameConstruct { First = "Ann", Last = "Lee" },
                    Data = new UserFieldsConstruct { UserField2 = "bed 4" },
                },
                Data = new UserFieldsConstruct { OrderNumber = "A-17" },
                Dictation = new DictationInfo { Patient = "P-1", IsStat = false },
                Tags = new List<Uri> { new Uri("http://service.test/tags/1"), new Uri("http://service.test/tags/2") },
                Associates = new List<Associate>
                {
                    new Associate { Code = "DR1", AssociateTypes = new List<Uri> { new Uri("http://service.test/types/cc") } },
                    new Associate { Code = "DR2" },
                },
                PatientOrders = new List<PatientOrder> { new PatientOrder { OrderNumber = "O-9", DateObserved = new DateTimeOffset(2020, 1, 30, 0, 0, 0, TimeSpan.Zero) } },
                QAFeedbackRatings = new List<QAFeedbackRating> { new QAFeedbackRating { Comment = "ok", DictationTime = TimeSpan.FromSeconds(75) } },
            };
            // The content holds an accented letter and an em dash, so an encoding mismatch between
            // the write and the read would show up as unequal content.
            var package = new TranscriptionPackage(workItem, "<p>Résumé \u2014 done</p>", TranscriptionPackage.HTMLMediaType);

            var stream = new MemoryStream();
            await TranscriptionPackage.WritePackageAsync(stream, package);
            // Rewound so ReadPackageAsync starts at the first byte written; left at the end, the
            // stream would have nothing to read.
            stream.Position = 0;
            var read = await TranscriptionPackage.ReadPackageAsync(stream);

            Assert.Equal(package.Content, read.Content);
            var item = read.WorkItem;
            Assert.Equal(workItem.Client, item.Client);
            Assert.True(item.IsMarkedForQA);
            Assert.Equal(2, item.Priority);
            Assert.Equal(workItem.DateDictated, item.DateDictated);
            // DateTimeOffset equality compares instants only, so the offset is checked separately;
            // a reader that normalised to UTC would still pass the line above.
            Assert.Equal(TimeSpan.FromHours(-5), item.DateDictated.Value.Offset);
            Assert.Equal(workItem.DictationLength, item.DictationLength);
            Assert.Equal("Lee", item.Patient.Name.Last);
            Assert.Equal("bed 4", item.Patient.Data.UserField2);
            Assert.Equal("A-17", item.Data.OrderNumber);
            Assert.Equal("P-1", item.Dictation.Patient);
            Assert.False(item.Dictation.IsStat);
            // Uri lists compare element by element in order, so the tags must come back in the
            // order they were written.
            Assert.Equal(workItem.Tags, item.Tags);
            Assert.Equal(new[] { "DR1", "DR2" }, item.Associates.ConvertAll(a => a.Code));
            Assert.Equal(workItem.Associates[0].AssociateTypes, item.Associates[0].AssociateTypes);
            Assert.Equal("O-9", item.PatientOrders[0].OrderNumber);
            Assert.Equal(workItem.PatientOrders[0].DateObserved, item.PatientOrders[0].DateObserved);
            Assert.Equal(TimeSpan.FromSeconds(75), item.QAFeedbackRatings[0].DictationTime);
            // Never set on the source item, so it must come back null.
            Assert.Null(item.AdditionalAuthenticators);
        }

        [Fact]
        public async Task WorkItemReaderSkipsUnknownElementsAndOtherNamespaces()
        {
            // The unknown element's subtree holds a known name, and the foreign Client comes
            // after the real one: neither may be taken.
            var xml =
                "<WorkItem xmlns='" + ShadowSyncNamespace + "' xmlns:x='urn:other'>" +
                "<Client>http://service.test/clients/1</Client>" +
                "<Unknown><Client>http://service.test/clients/2</Client></Unknown>" +
                "<x:Client>http://service.test/clients/3</x:Client>" +
                "<x:Patient><Name><Last>Wrong</Last></Name></x:Patient>" +
                "<IsCompleted>true</IsCompleted>" +
                "<Priority>4</Priority>" +
                "</WorkItem>";

            var item = await ReadAsync<WorkItem>(new XmlModelObjectSerializer(), xml);

            Assert.Equal(new Uri("http://service.test/clients/1"), item.Client);
            // The only Patient element is in the x namespace, so its whole Name subtree must be
            // skipped rather than read into the model.
            Assert.Null(item.Patient);
            // Elements after the skipped ones are still read, so skipping leaves the reader on the
            // next sibling and not past the end of the root.
            Assert.True(item.IsCompleted);
            Assert.Equal(4, item.Priority);
        }

        /// <summary>
        /// The three cases are days:hours:minutes:seconds, hours:minutes:seconds with hours above
        /// 23, and a bare number of seconds; for example, 125 becomes 2 minutes 5 seconds.
        /// </summary>
        [Theory]
        [InlineData("01:02:03:04", 1, 2, 3, 4)]
        [InlineData("26:00:00", 0, 26, 0, 0)]
        [InlineData("125", 0, 0, 2, 5)]
        public async Task TimeSpanSerializerReadsEachForm(string text, int days, int hours, int minutes, int seconds)
        {
            var value = await ReadAsync<TimeSpan?>(new TimeSpanSerializer(), "<T>" + text + "</T>");

            // new TimeSpan(0, 26, 0, 0) normalises to 1 day 2 hours, so "26:00:00" must equal that
            // span rather than fail because the hours exceed 23.
            Assert.Equal(new TimeSpan(days, hours, minutes, seconds), value);
        }

        /// <summary>
        /// The offsets have no colon: +0030 is 30 minutes, -0005 is minus 5 minutes, and +05 is 5
        /// hours, or 300 minutes. In each case the leading zeros change the value if they are lost.
        /// </summary>
        [Theory]
        [InlineData("2020-01-31T08:15:00+0030", 30)]
        [InlineData("2020-01-31T08:15:00-0005", -5)]
        [InlineData("2020-01-31T08:15:00+05", 300)]
        public void LegacyDateKeepsLeadingZerosOfCompactOffset(string text, int offsetMinutes)
        {
            var value = LegacyRFC3339Serializer.ParseDateTimeOffset(text);

            Assert.Equal(new DateTimeOffset(2020, 1, 31, 8, 15, 0, TimeSpan.FromMinutes(offsetMinutes)), value);
            // Checked on its own because DateTimeOffset equality ignores the offset.
            Assert.Equal(TimeSpan.FromMinutes(offsetMinutes), value.Value.Offset);
        }

        [Fact]
        public async Task UnknownEnumNameIsNullWhereOptionalAndAnErrorWhereRequired()
        {
            var serializer = new XmlModelObjectSerializer();
            // The unknown name "Later" becomes null for this member, the Name element after it is
            // still read, and &amp; arrives as a single ampersand.
            var documentType = await ReadAsync<DocumentType>(serializer,
                "<DocumentType xmlns='" + ShadowSyncNamespace + "'><EmulationPromptType>Later</EmulationPromptType><Name>H&amp;P</Name></DocumentType>");

            Assert.Null(documentType.EmulationPromptType);
            Assert.Equal("H&P", documentType.Name);
            // For Emulation's DefaultRecordingMethod, the same unknown name fails the whole read
            // with InvalidOperationException instead of giving null.
            await Assert.ThrowsAsync<InvalidOperationException>(() => ReadAsync<Emulation>(serializer,
                "<Emulation xmlns='" + ShadowSyncNamespace + "'><DefaultRecordingMethod>Later</DefaultRecordingMethod></Emulation>"));
        }
    }
}
