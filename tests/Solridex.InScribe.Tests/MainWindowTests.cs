/*
 * Exercises main-window rules through static helpers and field visitors over plain model objects.
 * ArtifactSettingsSelector combines pool and user search settings. JobHasDataFieldVisitor and
 * ChoiceValidationFieldVisitor check a job's values against demographic fields, and the second
 * clears a value it rejects. ModelPersistence moves patient details between a job's Patient and
 * the edit view models. TryGetUserField looks a user field up in a header configuration container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Demographics;
using Solridex.InScribe.Windows.Main;
using Solridex.InScribe.Windows.Main.FieldVisitors;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Xunit;
using Field = Solridex.Model.HeaderConfiguration.Field;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The main window's rules that touch no WPF type: the artifact searches' settings, the
    /// demographic checks before completion, the patient details and the user fields of a header
    /// configuration.
    /// </summary>
    public class MainWindowTests
    {
        [Fact]
        public void ThePoolsAlwaysSettingWinsOverTheUsersSearchSettingAndMissingOnesCountAsOff()
        {
            // The user turns the partial-match setting on and first-appointment loading off.
            var userShows = new SearchSettings { ShowSinglePatientForPartialMatch = true, AutoLoadFirstAppointment = false };
            var poolAlways = new PoolSettings { AlwaysShowSinglePatientArtifact = true, AlwaysLoadFirstPatientVisitArtifact = true };

            // With no pool settings, the user's true decides.
            Assert.True(ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(null, userShows));
            // The pool's always-setting wins over the user's false.
            Assert.True(ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(poolAlways, new SearchSettings { ShowSinglePatientForPartialMatch = false }));
            // A null user value with a pool not set to always counts as off.
            Assert.False(ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(new PoolSettings(), new SearchSettings { ShowSinglePatientForPartialMatch = null }));
            // With neither settings object, the answer is off.
            Assert.False(ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(null, null));

            // The pool's always-setting loads the first visit even though the user has
            // AutoLoadFirstAppointment false.
            Assert.True(ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(poolAlways, userShows));
            // A default pool leaves the user's false in charge.
            Assert.False(ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(new PoolSettings(), userShows));
        }

        [Fact]
        public void ARequiredDemographicFieldIsFilledOnlyByAValueTheJobHolds()
        {
            // Code is set but empty, to show that empty text counts as no value.
            var job = new Job { Patient = new Patient { FullName = "Doe, Jane", Code = "" }, UserField1 = "A" };
            // The visitor holds the job, so setting Patient to null later is seen at the next
            // visit.
            var visitor = new JobHasDataFieldVisitor(job);

            Assert.True(PatientField.FullName.ApplyVisitor(visitor));
            // Empty text is no value.
            Assert.False(PatientField.Id.ApplyVisitor(visitor));
            Assert.True(PatientVisitField.UserField1.ApplyVisitor(visitor));
            // AccountNumber is never set on the job.
            Assert.False(PatientVisitField.AccountNumber.ApplyVisitor(visitor));
            // A field the job keeps no value for cannot block completion.
            Assert.True(new Field { Source = "Visit", Attribute = "Room" }.ApplyVisitor(visitor));

            job.Patient = null;
            // Without a patient, patient fields have no value.
            Assert.False(PatientField.FullName.ApplyVisitor(visitor));
        }

        [Fact]
        public void AValueNotAmongTheControlsChoicesIsClearedWhateverItsCase()
        {
            // UserField1 is "yes" in lower case against the choice "Yes"; UserField2 "Maybe" is
            // not a choice at all.
            var job = new Job { UserField1 = "yes", UserField2 = "Maybe", Patient = new Patient { Gender = "X" } };
            var visitor = new ChoiceValidationFieldVisitor(job);
            var yesNo = new DemographicControl { Choices = new List<string> { "Yes", "No" } };

            // The check ignores case, and the value is kept as typed rather than rewritten to
            // "Yes".
            Assert.True(PatientVisitField.UserField1.ApplyVisitor(visitor, yesNo));
            Assert.Equal("yes", job.UserField1);

            // Rejected, and the visitor clears the job's value to null.
            Assert.False(PatientVisitField.UserField2.ApplyVisitor(visitor, yesNo));
            Assert.Null(job.UserField2);

            // A control without choices takes any value.
            Assert.True(PatientField.Gender.ApplyVisitor(visitor, new DemographicControl()));
            Assert.Equal("X", job.Patient.Gender);
        }

        [Fact]
        public void SavedPatientDetailsGoIntoTheJobsPatientWithTheFullNameWrittenLastNameFirst()
        {
            // Only FullName is given, written first-middle-last, with no separate name parts.
            var job = new Job { Patient = new Patient { Code = "P1", FullName = "Jane Q Doe", City = "Salem" } };

            // The three words of the full name become first, middle and last name.
            PatientViewModel edited = ModelPersistence.CreatePatientViewModel(job.Patient);
            // A patient given only a full name is edited by its parts.
            Assert.Equal(("Jane", "Q", "Doe"), (edited.FirstName, edited.MiddleName, edited.LastName));
            edited.LastName = "Roe";
            edited.City = "Dover";
            edited.Birthdate = new DateTime(1970, 1, 2);
            // Only a saved dialog changes the job.
            Assert.Equal("Salem", job.Patient.City);

            // The full name is rebuilt as "Last, First Middle": "Roe, Jane Q". Code was not edited
            // and stays "P1".
            ModelPersistence.ApplyEditPatientViewModelToJob(new PatientDetailsViewModel { Patient = edited }, job);
            Assert.Equal("Roe, Jane Q", job.Patient.FullName);
            Assert.Equal("Dover", job.Patient.City);
            Assert.Equal(new DateTime(1970, 1, 2), job.Patient.Birthdate);
            Assert.Equal("P1", job.Patient.Code);

            // A job without a patient gets one; a name given only in full is kept.
            var newJob = new Job();
            // No name parts are given, so the full name is not rebuilt into the "Last, First"
            // form.
            ModelPersistence.ApplyEditPatientViewModelToJob(new PatientDetailsViewModel { Patient = new PatientViewModel { FullName = "Smith" } }, newJob);
            Assert.Equal("Smith", newJob.Patient.FullName);
        }

        [Fact]
        public void AUserFieldIsReadFromTheControlShowingItElseFromTheOlderFieldList()
        {
            // One control shows UserField2 as a required "Room"; the older Fields list holds user
            // field 4 as "Floor".
            var configuration = new HeaderConfigurationContainer
            {
                Model = new HeaderConfigurationModel
                {
                    Demographics = new DemographicConfiguration
                    {
                        Controls = new List<DemographicControl>
                        {
                            new DemographicControl { Label = "Room", IsRequired = true, Field = new Field { Source = Sources.PatientVisit, Attribute = "UserField2" } }
                        },
#pragma warning disable CS0618 // the older list, still read
                        Fields = new List<IDemographicField> { new UserField(4, "Floor", false, new[] { "1", "2" }) }
#pragma warning restore CS0618
                    }
                }
            };

#pragma warning disable CS0618
            // Found through the control, taking its Label and IsRequired.
            Assert.True(configuration.TryGetUserField(UserField.UserField2Id, out UserField room));
            Assert.Equal(("Room", true), (room.Label, room.IsRequired.Value));
            // Not shown by any control, so it comes from the older Fields list.
            Assert.True(configuration.TryGetUserField(UserField.UserField4Id, out UserField floor));
            Assert.Equal("Floor", floor.Label);
            // UserField1 is in neither place.
            Assert.False(configuration.TryGetUserField(UserField.UserField1Id, out _));
            // A container with no Model answers false instead of throwing.
            Assert.False(new HeaderConfigurationContainer().TryGetUserField(UserField.UserField2Id, out _));
#pragma warning restore CS0618
        }
    }
}
