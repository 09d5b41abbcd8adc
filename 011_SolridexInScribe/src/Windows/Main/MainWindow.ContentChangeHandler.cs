using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ClipBoard;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Spelling;
using Solridex.InScribe.Subsystems.Spelling.Dialogs;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.AccountConnect;
using Solridex.InScribe.Windows.AdHocReports;
using Solridex.InScribe.Windows.Command;
using Solridex.InScribe.Windows.Fields;
using Solridex.InScribe.Windows.OpenJobs;
using Solridex.InScribe.Serialization;
using Solridex.InScribe.Windows.UserPreferences;
using Solridex.InScribe.Windows.Word;
using Solridex.ShadowSync.Entity;
using Solridex.ShadowSync.Repository;
using GongSolutions.Wpf.DragDrop;
using IFX.KB.Services.Contracts;
using Microsoft.Win32;
using Nuance.SpeechKit;
using Nuance.SpeechKit.Authentication;
using NuanceHim.Environment.Client;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Net.Http;
using System.Windows;
using System.Windows.Threading;
using Solridex.InScribe.Editor.Common.Fields;
using Solridex.InScribe.Model;
using Solridex.InScribe.Services;
using Solridex.InScribe.Subsystems.BenchmarkKb;
using Solridex.InScribe.Subsystems.Subscription;
using Solridex.InScribe.Subsystems.Templates;
using Solridex.InScribe.Windows.Medcon;
using Solridex.InScribe.Windows.Prelude;
using Solridex.InScribe.Windows.RecognizerCorrection;
using Solridex.InScribe.Windows.Subscription;
using Word = Microsoft.Office.Interop.Word;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow
    {
        /// <summary>
        /// Shared shape for a pending change of document content format and template, used whether
        /// the change comes from a location change or a template change.
        /// </summary>
        private interface IContentChangeInformation
        {
            Uri NewContentFormat { get; set; }

            Uri OldContentFormat { get; set; }

            TemplateApplyOptions TemplateApplyOptions { get; set; }

            ClientUserDocumentTemplate DocumentTemplate { get; set; }

            /// <summary>
            /// Marks whether the content format should actually be switched from OldContentFormat
            /// to NewContentFormat.
            /// </summary>
            bool ShouldUpdateContentFormat { get; set; }
        }

        /// <summary>
        /// A content change triggered by moving the job to a different location. It carries the old
        /// and new locations alongside the format and template details.
        /// </summary>
        private class LocationChangeInformation : IContentChangeInformation
        {
            public Uri OldLocation { get; set; }

            public Uri NewLocation { get; set; }

            /// <summary>
            /// The location that the document type demands, kept apart from the chosen NewLocation.
            /// </summary>
            public Uri RequiredLocationForDocumentType { get; set; }

            public Uri OldContentFormat { get; set; }

            public Uri NewContentFormat { get; set; }

            public ClientUserDocumentTemplate DocumentTemplate { get; set; }

            public bool ShouldUpdateContentFormat { get; set; }

            public TemplateApplyOptions TemplateApplyOptions { get; set; }
        }

        /// <summary>
        /// A content change triggered by choosing a different document template, with no location
        /// involved.
        /// </summary>
        private class DocumentTemplateChangeInformation : IContentChangeInformation
        {
            public ClientUserDocumentTemplate DocumentTemplate { get; set; }

            public Uri NewContentFormat { get; set; }

            public Uri OldContentFormat { get; set; }

            public TemplateApplyOptions TemplateApplyOptions { get; set; }

            public bool ShouldUpdateContentFormat { get; set; }
        }
    }
}
