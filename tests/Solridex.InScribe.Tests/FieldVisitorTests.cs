/*
 * Checks two artifact-search field visitors against the typed header fields. The label visitor
 * takes a non-empty configured label first, then a client label from the ClientLabelsViewModel it
 * was given, then a localized default. The test changes that same view model part-way through, so
 * the visitor must read it at each visit. The pull visitor reads patient values from a Job under
 * the invariant culture, which fixes the date and time text. The finally block restores the
 * thread's culture so later tests on the thread see their own.
 */
using System;
using System.Globalization;
using System.Threading;
using Job = Solridex.InScribe.Subsystems.Job.Job;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.ArtifactSearch;
using Solridex.InScribe.Windows.Visitors;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The artifact search's field visitors over 006's header configuration fields: the label of a
    /// criterion or column, and the read-only criteria filled from the job.
    /// </summary>
    public class FieldVisitorTests
    {
        [Fact]
        public void LabelFallsBackFromTheConfiguredLabelToTheClientsToTheLocalizedDefault()
        {
            // Only Dictator and Bed are set, so fields whose client label is missing fall through
            // to the localized strings.
            var clientLabels = new ClientLabelsViewModel { Dictator = "Physician", Bed = "Bay" };
            var visitor = new InScribeLabelFieldVisitor(clientLabels, new LocalizedStrings());

            // A non-empty configured label wins outright, even though the client also has a
            // Dictator label for Author.
            Assert.Equal("Signer", HeaderField.Author.ApplyVisitor(visitor, "Signer"));
            // With no configured label, Author takes the client's Dictator label.
            Assert.Equal("Physician", HeaderField.Author.ApplyVisitor(visitor, null));
            // An empty configured label counts as missing, just as null does, so the client's Bed
            // label answers.
            Assert.Equal("Bay", PatientVisitField.Bed.ApplyVisitor(visitor, ""));
            // No client label for the dictation date: the localized default answers.
            Assert.Equal("Date Dictated", HeaderField.DateDictated.ApplyVisitor(visitor, null));

            // Clearing Dictator on the view model the visitor already holds drops Author to its
            // localized default at the next visit.
            clientLabels.Dictator = null;
            Assert.Equal("Author", HeaderField.Author.ApplyVisitor(visitor, null));
            Assert.Equal("Order Number", OrderField.OrderNumber.ApplyVisitor(visitor, null));
            // The localized defaults need not match the property names: Birthdate reads "DOB" and
            // the appointment's date and time read "DOS".
            Assert.Equal("DOB", PatientField.Birthdate.ApplyVisitor(visitor, null));
            Assert.Equal("DOS", PatientVisitField.AppointmentDateAndTime.ApplyVisitor(visitor, null));
            // A field the configuration names but no typed field holds keeps only its own label.
            Assert.Equal(string.Empty, new Field { Source = "Visit", Attribute = "Room" }.ApplyVisitor(visitor, null));
        }

        [Fact]
        public void ReadOnlyCriteriaGiveEachPatientFieldsValueFromTheJob()
        {
            // Saved so the finally block can put the thread's culture back whatever the asserts
            // do.
            var culture = Thread.CurrentThread.CurrentCulture;
            // The expected strings below, such as "12/10/1815" and "14:30", are written for the
            // invariant culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var job = new Job();
                job.Patient.Code = "P-77";
                job.Patient.FirstName = "Ada";
                job.Patient.LastName = "Byron";
                job.Patient.FullName = "Byron, Ada";
                job.Patient.Gender = "F";
                job.Patient.Birthdate = new DateTime(1815, 12, 10);
                // One DateTime serves two fields: 2024-03-07 14:30 gives "03/07/2024" for
                // AppointmentDate and "14:30" for AppointmentTime.
                job.Patient.AppointmentDate = new DateTime(2024, 3, 7, 14, 30, 0);
                // The visitor keeps the job itself, so setting Patient to null later is seen at
                // the next visit.
                var visitor = new PullReadOnlyStringFieldVisitor(job);

                Assert.Equal("P-77", PatientField.Id.ApplyVisitor(visitor));
                Assert.Equal("Ada", PatientField.FirstName.ApplyVisitor(visitor));
                Assert.Equal("Byron", PatientField.LastName.ApplyVisitor(visitor));
                Assert.Equal("Byron, Ada", PatientField.FullName.ApplyVisitor(visitor));
                Assert.Equal("F", PatientField.Gender.ApplyVisitor(visitor));
                Assert.Equal("12/10/1815", PatientField.Birthdate.ApplyVisitor(visitor));
                Assert.Equal("03/07/2024", PatientField.AppointmentDate.ApplyVisitor(visitor));
                Assert.Equal("14:30", PatientField.AppointmentTime.ApplyVisitor(visitor));
                // Only the patient's fields are read; a visit field and a job without a patient
                // give nothing.
                Assert.Null(PatientVisitField.Bed.ApplyVisitor(visitor));
                job.Patient = null;
                Assert.Null(PatientField.Id.ApplyVisitor(visitor));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
