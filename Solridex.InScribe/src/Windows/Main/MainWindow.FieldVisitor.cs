/*
 * Turns each kind of template field into the text that fills it. Demographics fields read the
 * current job and the view model's lists, time markers read the playback position, date fields
 * read today's date, and unknown and choice fields start with no value. Each visit except the
 * dictation template field hands its value, possibly null, to ProcessFieldAsync and returns that
 * call's bool. The dictation template visit returns false at once, so filling stops there. Only
 * the choice visit sets the choices and canChooseOther fields, and they stay on the visitor after
 * the visit returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.Editor.Common.Fields;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.ValueConverters;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow
    {
        /// <summary>
        /// Fills the template field the editor has selected (JumpToNextFieldAsync makes one per
        /// field): the value comes from the job's demographics, the dictation, the date or the
        /// user, and ProcessFieldAsync (MainWindow.ParseFieldsHandler) asks, cases, stores and
        /// inserts it. The result tells whether the next field is to be filled too.
        /// </summary>
        private partial class FieldVisitor
        {
            private readonly MainWindow mainWindow;
            /// <summary>
            /// Read once in the constructor; the visits read the current job, the playback position
            /// and the author, document type and location lists through it.
            /// </summary>
            private readonly MainWindowViewModel mainWindowViewModel;
            private readonly CKEditorControl editor;
            private readonly FieldReplacementBehavior fieldReplacementBehavior;

            // The choices of a FIELD field's LIST functions, offered in a list instead of a text
            // box; null for the other fields.
            private IEnumerable<string> choices;
            /// <summary>
            /// Whether a value outside the choices is allowed. The choice visit sets it together
            /// with choices.
            /// </summary>
            private bool canChooseOther;

            /// <summary>
            /// Keeps the main window's view model so each visit can reach the job and the playback
            /// state without going back through the window.
            /// </summary>
            public FieldVisitor(FieldReplacementBehavior fieldReplacementBehavior, MainWindow mainWindow, CKEditorControl editor)
            {
                this.fieldReplacementBehavior = fieldReplacementBehavior;
                this.mainWindow = mainWindow;
                this.mainWindowViewModel = mainWindow.MainWindowViewModel;
                this.editor = editor;
            }

            public Task<bool> VisitAsync(UnknownField field, CancellationToken cancellationToken)
            {
                // No value is known for an unknown field, so null is passed on.
                return this.ProcessFieldAsync(null, field, cancellationToken);
            }

            public Task<bool> VisitAsync(ChoiceField field, CancellationToken cancellationToken)
            {
                // ToList copies the choices into a list when the visit runs, so the field's
                // sequence is enumerated only once here.
                this.choices = field.Choices.ToList();
                this.canChooseOther = field.CanChooseOther;
                return this.ProcessFieldAsync(null, field, cancellationToken);
            }

            public Task<bool> VisitAsync(DemographicsField field, CancellationToken cancellationToken)
            {
                Job job = this.mainWindowViewModel.CurrentJob;
                // Without a current job no lookup is made, and null goes on to processing as it
                // does for an unknown field.
                string value = job == null ? null : this.GetDemographicsValue(field.Reference, job);
                return this.ProcessFieldAsync(value, field, cancellationToken);
            }

            /// <summary>
            /// The place where the dictated text goes: it stays selected for the transcriptionist
            /// to type, and filling stops there.
            /// </summary>
            public Task<bool> VisitAsync(DictationTemplateField field, CancellationToken cancellationToken)
            {
                // Completes synchronously without calling ProcessFieldAsync, so nothing is
                // inserted. False tells the caller not to go on to another field.
                return Task.FromResult(false);
            }

            /// <summary>
            /// A time marker takes the dictation's playback position.
            /// </summary>
            public Task<bool> VisitAsync(DictationTimeMarkerField field, CancellationToken cancellationToken)
            {
                // The colons are escaped so they are taken literally, and the fraction of a second
                // is dropped. For example, 1 minute and 5.7 seconds gives 00:01:05.
                string position = this.mainWindowViewModel.DictationPosition.ToString(@"hh\:mm\:ss", CultureInfo.CurrentCulture);
                return this.ProcessFieldAsync(position, field, cancellationToken);
            }

            public Task<bool> VisitAsync(CurrentDateField field, CancellationToken cancellationToken)
            {
                // DateTime.Today is the local date at midnight, shown in the current culture's
                // short date pattern.
                return this.ProcessFieldAsync(DateTime.Today.ToShortDateString(), field, cancellationToken);
            }

            /// <summary>
            /// The job's value for a demographics reference as the text to insert; the author,
            /// document type and location by the names the demographics lists show them with.
            /// </summary>
            private string GetDemographicsValue(DemographicsFieldReference reference, Job job)
            {
                // Either may be null. The null-conditional accesses below turn a missing patient
                // or visit into a null value rather than an exception.
                Patient patient = job.Patient;
                PatientVisit visit = job.PatientVisit;
                switch (reference)
                {
                    case DemographicsFieldReference.PatientID:
                        return patient?.Code;
                    case DemographicsFieldReference.PatientName:
                        return patient?.FullName;
                    case DemographicsFieldReference.PatientNameFirst:
                        return patient?.FirstName;
                    case DemographicsFieldReference.PatientNameLast:
                        return patient?.LastName;
                    case DemographicsFieldReference.PatientGender:
                        return patient?.Gender;
                    case DemographicsFieldReference.PatientBirthdate:
                        return patient?.Birthdate?.ToShortDateString();
                    case DemographicsFieldReference.PatientAge:
                        // The age comes from the multi-value converter called directly with the
                        // birthdate and the appointment date, in that order. The as cast turns any
                        // result that is not a string into null.
                        return new AgeFromDatesMultiValueConverter().Convert(
                            new object[] { patient?.Birthdate, job.AppointmentDate }, typeof(string), null, CultureInfo.CurrentCulture) as string;
                    case DemographicsFieldReference.DictatedDate:
                        return job.DateDictated?.ToShortDateString();
                    case DemographicsFieldReference.EncounterDate:
                        return job.AppointmentDate?.ToShortDateString();
                    case DemographicsFieldReference.AuthorName:
                        // These three cases look up the job's stored id in the matching view model
                        // list. A missing list or an id with no match gives null.
                        return this.mainWindowViewModel.Authors?.FirstOrDefault(i => i.Id == job.Author)?.DisplayName;
                    case DemographicsFieldReference.DocumentType:
                        return this.mainWindowViewModel.DocumentTypes?.FirstOrDefault(i => i.Id == job.DocumentType)?.Title;
                    case DemographicsFieldReference.Location:
                        return this.mainWindowViewModel.Locations?.FirstOrDefault(i => i.Id == job.Location)?.Name;
                    case DemographicsFieldReference.OrderNumber:
                        return job.OrderNumber;
                    case DemographicsFieldReference.UserField1:
                        return job.UserField1;
                    case DemographicsFieldReference.UserField2:
                        return job.UserField2;
                    case DemographicsFieldReference.UserField3:
                        return job.UserField3;
                    case DemographicsFieldReference.UserField4:
                        return job.UserField4;
                    case DemographicsFieldReference.UserField5:
                        return job.UserField5;
                    case DemographicsFieldReference.AccountNumber:
                        return job.AccountNumber;
                    case DemographicsFieldReference.AdmitDate:
                        // The "d" format is the same short date pattern that ToShortDateString
                        // uses above, with the culture passed explicitly.
                        return job.AdmitDate?.ToString("d", CultureInfo.CurrentCulture);
                    case DemographicsFieldReference.DischargeDate:
                        return job.DischargeDate?.ToString("d", CultureInfo.CurrentCulture);
                    case DemographicsFieldReference.LocationDescription:
                        return job.PatientLocation;
                    case DemographicsFieldReference.Floor:
                        return job.Floor;
                    case DemographicsFieldReference.Bed:
                        return job.Bed;
                    case DemographicsFieldReference.Facility:
                        return visit?.Facility;
                    case DemographicsFieldReference.PatientClass:
                        return visit?.PatientClass;
                    case DemographicsFieldReference.PatientType:
                        return visit?.PatientType;
                    case DemographicsFieldReference.AdmittingPhysician:
                        return visit?.AdmittingPhysician;
                    case DemographicsFieldReference.AttendingPhysician:
                        return visit?.AttendingPhysician;
                    case DemographicsFieldReference.ConsultingPhysician:
                        return visit?.ConsultingPhysician;
                    case DemographicsFieldReference.PrimaryCarePhysician:
                        return visit?.PrimaryCarePhysician;
                    case DemographicsFieldReference.ReferringPhysician:
                        return visit?.ReferringPhysician;
                    // Any other reference gives null, which is processed the same way as an
                    // unknown field's value.
                    default:
                        return null;
                }
            }
        }
    }
}
