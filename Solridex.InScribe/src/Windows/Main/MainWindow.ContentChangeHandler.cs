using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.AudioPlayer;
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
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Fields;
using IFX.KB.Services.Contracts;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Net.Http;
using System.Windows;
using System.Windows.Threading;
using Solridex.InScribe.Editor.Common.Fields;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow
    {
        // The artifact and template option flags, moved here out of MainWindow.OlderOptionsFunctionHandlers, whose other
        // members are older repeats and stay out of the build.
        /// <summary>
        /// Each member is a separate bit so members can be combined with |, and None (0) means no
        /// option is set.
        /// </summary>
        [Flags]
        private enum ArtifactApplyOptions : uint {
            None = 0,
            ApplyDenormalizedAppointment = 1,
            UpdateAllArtifactFieldsOnApply = 2,
        }

        /// <summary>
        /// The values are not in ascending order, but each one is still a distinct bit. Test them
        /// with HasFlag or a mask, not by comparing order or size.
        /// </summary>
        [Flags]
        private enum ArtifactSearchOptions : uint {
            None = 0,
            ShowWindowBeforeSearching = 1,
            AllowMultipleSelections = 4,
            ShowEmptyResults = 2,
            ShowSingleResult = 8,
            HideSearchButton = 16,
            ShowRemoveAllButton = 32,
            ShowGoBackButton = 64,
        }

        /// <summary>
        /// Members are single bits except the combined presets below, which are worked out from
        /// them.
        /// </summary>
        [Flags]
        private enum TemplateApplyOptions {
            None = 0,
            UpdateContent = 1,
            ReplaceContent = 2,
            UpdateCounts = 4,
            LoadCDAOptions = 8,
            ShowMTNotes = 16,
            /// <summary>
            /// 1 | 2 | 4 | 8 | 16 = 31, so every option is set.
            /// </summary>
            OverwriteTemplate = UpdateContent | ReplaceContent
                                | UpdateCounts | LoadCDAOptions | ShowMTNotes,
            /// <summary>
            /// 31 &amp; ~2 = 29. This is every option except ReplaceContent, so the template is
            /// added to the existing content instead of replacing it.
            /// </summary>
            InsertTemplate = OverwriteTemplate & ~ReplaceContent,
            /// <summary>
            /// 8. This only loads the CDA options and leaves the content and counts untouched.
            /// </summary>
            KeepTemplate = LoadCDAOptions,
        }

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
        /// A content change triggered by choosing another author (MainWindow.AuthorChangeAndAutoText): the client and
        /// the new author's client user, the document types that author may use, and whether the
        /// author leaves the additional authenticators and the job its document type.
        /// </summary>
        private class AuthorChangeInformation : IContentChangeInformation
        {
            public Uri OldAuthor { get; set; }

            public Uri NewAuthor { get; set; }

            public Uri DocumentType { get; set; }

            public Client Client { get; set; }

            public ClientUser ClientUser { get; set; }

            public IEnumerable<ClientDocumentType> DocumentTypes { get; set; }

            public bool RemoveAuthorizers { get; set; }

            public bool ClearDocumentType { get; set; }

            public Uri OldContentFormat { get; set; }

            public Uri NewContentFormat { get; set; }

            public ClientUserDocumentTemplate DocumentTemplate { get; set; }

            public bool ShouldUpdateContentFormat { get; set; }

            public TemplateApplyOptions TemplateApplyOptions { get; set; }
        }

        /// <summary>
        /// A content change triggered by choosing another document type (MainWindow.Handlers.TemplatesDocumentTypeAndPriors): the old and
        /// new document types with their header configurations, and whether the new one asks for
        /// the job's artifacts to be searched again.
        /// </summary>
        private class DocumentTypeChangeInformation : IContentChangeInformation
        {
            public Uri OldDocumentType { get; set; }

            public Uri NewDocumentType { get; set; }

            public HeaderConfigurationContainer OldHeaderConfiguration { get; set; }

            public HeaderConfigurationContainer NewHeaderConfiguration { get; set; }

            public bool SearchForNewArtifacts { get; set; }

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
