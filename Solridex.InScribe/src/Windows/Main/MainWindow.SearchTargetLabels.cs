/*
 * Turns a search target name into a display label, using the client's own label first, then the
 * localized default, then a fixed English word. The two static helpers use the same three-step
 * fallback. One picks singular or plural on request. The other always gives a plural label and
 * returns a fixed word for targets it does not name.
 */
using Solridex.BenchmarkKb;
using Solridex.Encryption;
using Solridex.InScribe.Editor;
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.ShadowSync.Model;
using Solridex.WpfPatterns.Commands;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Media.Animation;
using System.Windows.Threading;


namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : RibbonWindow,
        IJobSubsystemSink, ISessionSubsystemSink, IAudioPlayerSubsystemSink,
        ITransferSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IOperationSubsystemSink,
        IFootPedalSubsystemSink, IHotKeySubsystemSink, IJumpSubsystemSink, ISettingsSubsystemSink
    {
        /// <summary>
        /// The target is matched exactly and case-sensitively, and plural chooses which pair of
        /// labels is read. Example: with target "Order", plural true and clientLabels.Orders null,
        /// the result is DefaultOrdersLabel, or "Orders" if that is also null.
        /// </summary>
        public static string GetSearchTargetLabel(string target, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings, bool plural = false)
        {
            switch (target)
            {
                case "Patient": return plural ? (clientLabels.Patients ?? localizedStrings.GlobalStrings.DefaultPatientsLabel ?? "Patients") : (clientLabels.Patient ?? localizedStrings.GlobalStrings.DefaultPatientLabel ?? "Patient");
                case "PatientVisit": return plural ? (clientLabels.Appointments ?? localizedStrings.GlobalStrings.DefaultAppointmentsLabel ?? "Appointments") : (clientLabels.Appointment ?? localizedStrings.GlobalStrings.DefaultAppointmentLabel ?? "Appointment");
                case "Order": return plural ? (clientLabels.Orders ?? localizedStrings.GlobalStrings.DefaultOrdersLabel ?? "Orders") : (clientLabels.Order ?? localizedStrings.GlobalStrings.DefaultOrderLabel ?? "Order");
                // Any other target, null included, gives null, so callers must be ready for no
                // label.
                default: return null;
            }
        }

        /// <summary>
        /// Takes no plural flag and always returns a plural label.
        /// </summary>
        public static string GetAttachedArtifactsTargetLabel(string target, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            switch (target)
            {
                // Only visits and orders have a named label here, so "Patient" falls through to
                // the default case.
                case "PatientVisit": return clientLabels.Appointments ?? localizedStrings.GlobalStrings.DefaultAppointmentsLabel ?? "Appointments";
                case "Order": return clientLabels.Orders ?? localizedStrings.GlobalStrings.DefaultOrdersLabel ?? "Orders";
                // Unmatched targets, null included, get the fixed English "Artifacts" with no
                // client or localized lookup.
                default: return "Artifacts";
            }
        }
    }
}
