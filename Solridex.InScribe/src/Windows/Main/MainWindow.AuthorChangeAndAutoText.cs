/*
 * Handles the author-related and auto-text work of the main window. It copies the current job's
 * authenticators between the job model and MainWindowViewModel, and it saves and restores playback
 * rate and volume, globally and per author. An author change is built by
 * CreateAuthorChangeInformation, which reads the new author from job.Author.
 * ConfirmAuthorChangeAsync then runs its user prompts in a fixed order, and
 * ApplyAuthorChangeToJobAsync carries out what they decided, sharing one AuthorChangeInformation
 * record throughout. Auto-text files are loaded from AutoTextSubsystem and inserted as plain text
 * into the comments control or as HTML into the editor.
 */
#region Imports

using Solridex.Audio;
using Solridex.BenchmarkKb;
using Solridex.DataFlow;
using Solridex.Encryption;
using Solridex.FootPedals;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Properties;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Client = Solridex.InScribe.Subsystems.Database.Entities.Client;
using ClientUser = Solridex.InScribe.Subsystems.Database.Entities.ClientUser;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.TrainingProxy;
using Solridex.InScribe.ViewModels;
using Solridex.Model.HeaderConfiguration;
using Solridex.ShadowSync.Model;
using IFX.KB.Services.Contracts;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Serialization;
using Application = System.Windows.Application;
using Binding = System.Windows.Data.Binding;
using Button = System.Windows.Controls.Button;
using Clipboard = System.Windows.Clipboard;
using IDataObject = System.Windows.IDataObject;
using MediaPlayerState = Solridex.Audio.MediaPlayerState;
using Point = System.Windows.Point;
using Task = System.Threading.Tasks.Task;

#endregion

namespace Solridex.InScribe.Windows.Main
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink,
                                    IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink,
                                    IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
  {
    #region Events/Handlers

    /// <summary>
    /// Copies the view-model authenticators onto the job, converting each through ModelFactory. A
    /// null or empty view-model list sets job.Authenticators to null rather than to an empty list,
    /// so the job's list is either null or has at least one entry.
    /// </summary>
    public void SyncAdditionalAuthenticators(Job job)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SyncAdditionalAuthenticators));

      try
      {
        if ((MainWindowViewModel.CurrentJobAuthenticators != null) && (MainWindowViewModel.CurrentJobAuthenticators.Count > 0))
        {
          job.Authenticators = MainWindowViewModel.CurrentJobAuthenticators.Select(i => ModelFactory.CreateAuthenticator(i)).ToList();
        }
        else
        {
          // NULLable
          job.Authenticators = null;
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Fills CurrentJobAuthenticators from the job, the reverse of SyncAdditionalAuthenticators.
    /// The view-model list is expected to start empty; if it doesn't, an error is traced but
    /// loading still proceeds and merges into the existing entries. A null job list leaves the view
    /// model untouched.
    /// </summary>
    public void LoadAdditionalAuthenticators(Job job)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(LoadAdditionalAuthenticators));

      try
      {
        // NULLable
        if (job.Authenticators != null)
        {
          if (MainWindowViewModel.CurrentJobAuthenticators.Count != 0)
          {
            // Unexpected...
            traceSource.TraceEvent(TraceEventType.Error, 0,
                                   "Unexpected state, CurrentJobAuthenticators should have started empty");
          }

          foreach (Authenticator authenticator in job.Authenticators)
          {
            // Matches the view-model Id against the authenticator Uri. Entries added earlier in
            // this loop are found as well, so a URI listed twice in the job yields one view model
            // and a warning.
            AuthenticatorViewModel authenticatorViewModel = MainWindowViewModel.CurrentJobAuthenticators.FirstOrDefault(i => i.Id == authenticator.Uri);

            if (authenticatorViewModel == null)
            {
              authenticatorViewModel = ViewModelFactory.CreateAuthenticatorViewModel(authenticator, true);
              MainWindowViewModel.CurrentJobAuthenticators.Add(authenticatorViewModel);
            }
            else
            {
              traceSource.TraceEvent(TraceEventType.Warning, 0, "Attempted to add duplicate authenticator: {0}", authenticator.Uri);
            }
          }
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Reads the three database counts and sends each as its own analytics event under the
    /// "Database Statistics" category, using eventAction as the action for all three.
    /// </summary>
    public void CaptureDatabaseStatistics(string eventAction)
    {
      int entityCount, relationshipCount, compositeRelationshipCount;

      DatabaseSubsystem.GetStatistics(out entityCount, out relationshipCount, out compositeRelationshipCount);

      AnalyticsSubsystem
        .TrackEvent("Database Statistics", eventAction, "Count of entities", (uint) entityCount);

      AnalyticsSubsystem
        .TrackEvent("Database Statistics", eventAction, "Count of relationships", (uint) relationshipCount);

      AnalyticsSubsystem
        .TrackEvent("Database Statistics", eventAction, "Count of composite relationships", (uint) compositeRelationshipCount);
    }

    /// <summary>
    /// Writes the current dictation speed and volume into the user's general playback settings.
    /// When per-author memory is on and the job has an author, it also writes them into that
    /// author's entry, then persists. Nothing is changed or saved unless a current job, a current
    /// session and user settings all exist.
    /// </summary>
    private async Task SavePlaybackSettingsAsync()
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SavePlaybackSettingsAsync));

      try
      {
        decimal speed = MainWindowViewModel.DictationSpeed;
        decimal volume = MainWindowViewModel.DictationVolume;
        Job currentJob = JobSubsystem.GetCurrentJob();
        Session currentSession = SessionSubsystem.GetCurrentSession();
        User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

        if (currentJob != null && currentSession != null && userSettings != null)
        {
          Uri author = currentJob.Author;
          // Creates the settings object if absent and attaches it to userSettings, so the save
          // below includes it.
          PlaybackSettings playbackSettings = userSettings.PlaybackSettings ?? (userSettings.PlaybackSettings = new PlaybackSettings());

          playbackSettings.Rate = speed;
          playbackSettings.Volume = volume;

          if (author != null)
          {
            // Only a true value enables per-author memory; otherwise only the general rate and
            // volume are kept.
            if (playbackSettings.RememberVolumeAndRateByAuthor == true)
            {
              // Uri equality compares values, so an author gets at most one entry through this
              // path: it is reused if found, otherwise appended.
              AuthorPlaybackSettings authorPlaybackSettings = userSettings.PlaybackSettingsForAuthors.FirstOrDefault(i => i.Author == author);

              if (authorPlaybackSettings == null)
              {
                authorPlaybackSettings = new AuthorPlaybackSettings { Author = author };
                userSettings.PlaybackSettingsForAuthors.Add(authorPlaybackSettings);
              }

              authorPlaybackSettings.Rate = speed;
              authorPlaybackSettings.Volume = volume;
            }
          }

          await SettingsSubsystem.SaveAsync();
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Pushes an author's remembered rate and volume into the view model, but only when per-author
    /// memory is on; otherwise the current values stay. Starting from normal rate and maximum
    /// volume means that a null author, a null list or an author with no entry resets to those
    /// defaults rather than keeping the previous author's values.
    /// </summary>
    public void LoadAudioPlayerAuthorSettings(
      Uri author,
      PlaybackSettings playbackSettings,
      List<AuthorPlaybackSettings> playbackSettingsForAuthors)
    {
      if (playbackSettings != null)
      {
        if (playbackSettings.RememberVolumeAndRateByAuthor == true)
        {
          decimal startRate = PlaybackAndZoomSteps.NormalPlaybackRate;
          decimal startVolume = PlaybackAndZoomSteps.MaximumVolume;

          if (author != null && playbackSettingsForAuthors != null)
          {
            AuthorPlaybackSettings authorPlaybackSettings = playbackSettingsForAuthors.FirstOrDefault(i => i.Author == author);

            if (authorPlaybackSettings != null)
            {
              // Rounds the rate to 4 places and the volume to 1, e.g. a stored 1.23456 becomes
              // 1.2346, and 0.75 becomes 0.8 under decimal's default to-even midpoint rounding.
              // Both values need a value here; entries created by SavePlaybackSettingsAsync always
              // get both.
              startRate = Math.Round(authorPlaybackSettings.Rate.Value, 4);   // Speed
              startVolume = Math.Round(authorPlaybackSettings.Volume.Value, 1);
            }
          }

          MainWindowViewModel.DictationSpeed = startRate;
          MainWindowViewModel.DictationVolume = startVolume;
        }
      }
    }

    /// <summary>
    /// Resumes playback after a rewind or forward when the setting is true and the player isn't
    /// Stopped, so a paused player starts playing again. playbackSettings must not be null.
    /// </summary>
    public void CheckPlaybackAfterSeek(PlaybackSettings playbackSettings)
    {
      if (playbackSettings.ContinuePlaybackAfterRewindOrForward == true)
      {
        if (AudioPlayerSubsystem.GetPlaybackState() != MediaPlayerState.Stopped)
        {
          AudioPlayerSubsystem.Play();
        }
      }
    }

    /// <summary>
    /// Builds the change record from the old author passed in and the new author already stored in
    /// job.Author, so the job must be updated before this call. Both flags start false and are set
    /// by the confirmation checks. It throws InvalidOperationException when the job's client or the
    /// new author is missing from the database, which happens before any prompt is shown.
    /// </summary>
    private AuthorChangeInformation CreateAuthorChangeInformation(Job job,
                                                                  Uri oldAuthor)
    {
      AuthorChangeInformation authorChange = new AuthorChangeInformation
      {
        OldAuthor = oldAuthor,
        NewAuthor = job.Author,
        DocumentType = job.DocumentType,

        RemoveAuthorizers = false,
        ClearDocumentType = false
      };

      if (DatabaseSubsystem.TryGetClient(job.Client, out Client client))
      {
        authorChange.Client = client;
      }
      else
      {
        throw new InvalidOperationException("Client entity not found.");
      }

      if (DatabaseSubsystem.TryGetClientUser(authorChange.NewAuthor, out ClientUser clientUser))
      {
        authorChange.ClientUser = clientUser;
      }
      else
      {
        throw new InvalidOperationException("Author entity not found.");
      }

      return authorChange;
    }

    /// <summary>
    /// Sets the author and refreshes the matching entry in AvailableJobs, found by LocalId, so the
    /// list reflects the change. A job not in that list only has its Author updated.
    /// </summary>
    private void ApplyAuthorToJob(
      Uri author,
      Job job)
    {
      job.Author = author;

      AvailableJobViewModel availableJobViewModel = MainWindowViewModel.AvailableJobs.Where(i => i.LocalId == job.LocalId).FirstOrDefault();

      if (availableJobViewModel != null)
      {
        ViewModelFactory.RefreshAvailableJobViewModel(availableJobViewModel, JobSubsystem, DatabaseSubsystem,
                                                      TransferSubsystem, TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription);
      }
    }

    /// <summary>
    /// Handles the case where the new author is already one of the job's authenticators. The user
    /// is asked whether to remove them: Yes sets RemoveAuthorizers and continues, No returns false
    /// to cancel the change. In every other case, including a null new author, the flag is cleared
    /// and the method returns true.
    /// </summary>
    private bool CheckForAuthorizerRemoval(
      AuthorChangeInformation authorChange,
      Job job,
      string dictatorLabel)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(CheckForAuthorizerRemoval));

      try
      {
        if (authorChange.NewAuthor != null)
        {
          if (MainWindowViewModel.CurrentJobAuthenticators.Any(i => i.Id == authorChange.NewAuthor))
          {
            if (System.Windows.MessageBox.Show(
              string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorRemoveAuthorizerMessage, dictatorLabel),
              LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorRemoveAuthorizerCaption,
              MessageBoxButton.YesNo,
              MessageBoxImage.Question)
              == MessageBoxResult.Yes)
            {
              authorChange.RemoveAuthorizers = true;

              return true;
            }
            else
            {
              authorChange.RemoveAuthorizers = false;

              return false;
            }
          }
        }

        authorChange.RemoveAuthorizers = false;

        return true;
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Fetches the document types the new author may use and stores them on the record for
    /// ApplyAuthorChangeToJobAsync, even when the job has no document type. If the job has one, a
    /// prompt appears when the author has no types at all, or when the job's type isn't among them.
    /// For example, with types {A, B} and job type C the no-access prompt appears. Yes sets
    /// ClearDocumentType and continues; No returns false. When no prompt is needed, the flag is
    /// cleared and the method returns true.
    /// </summary>
    private async Task<bool> CheckAuthorDocumentTypeAsync(
      AuthorChangeInformation authorChange,
      Job job,
      string dictatorLabel,
      CancellationToken cancellationToken)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "CheckAuthorDocumentTypesAsync");

      try
      {
        authorChange.DocumentTypes = await CachingSubsystem.GetDocumentTypesForClientUserAsync(authorChange.Client, authorChange.ClientUser, cancellationToken);

        if (job.DocumentType != null)
        {
          // An empty list also fails the access test, so the no-security-group prompt is checked
          // first and takes priority.
          bool noSecGroup = authorChange.DocumentTypes.Count() < 1;
          bool noDocAccess = authorChange.DocumentTypes.Any(i => i.Id == job.DocumentType) == false;

          if (noSecGroup == true)
          {
            if (System.Windows.MessageBox.Show(
              string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorNoSecGroupMessage, dictatorLabel),
              LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorNoSecGroupCaption,
              MessageBoxButton.YesNo,
              MessageBoxImage.Question)
              == MessageBoxResult.No)
            {
              authorChange.ClearDocumentType = false;

              return false;
            }
            else
            {
              authorChange.ClearDocumentType = true;

              return true;
            }
          }
          else if (noDocAccess == true)
          {
            if (System.Windows.MessageBox.Show(
              string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorNoDocAccessMessage, dictatorLabel),
              LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorNoDocAccessCaption,
              MessageBoxButton.YesNo,
              MessageBoxImage.Question)
              == MessageBoxResult.No)
            {
              authorChange.ClearDocumentType = false;

              return false;
            }
            else
            {
              authorChange.ClearDocumentType = true;

              return true;
            }
          }
        }

        authorChange.ClearDocumentType = false;

        return true;
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Runs the four checks in order and stops at the first false, so no further prompts appear
    /// once the user declines. Each check records its decision on authorChange. This must run
    /// before ApplyAuthorChangeToJobAsync, which reads DocumentTypes filled by
    /// CheckAuthorDocumentTypeAsync.
    /// </summary>
    private async Task<bool> ConfirmAuthorChangeAsync(AuthorChangeInformation authorChange,
                                                      Job job, 
                                                      User userSettings,
                                                      string dictatorLabel,
                                                      IProxy proxy,
                                                      Session session,
                                                      CancellationToken cancellationToken)
    {
      if (!CheckForAuthorizerRemoval(authorChange, job, dictatorLabel))
        return false;

      if (!await CheckAuthorDocumentTypeAsync(authorChange, job, dictatorLabel, cancellationToken))
        return false;

      if (!await CheckForJobFormatChangeAsync(authorChange, job, proxy, session, cancellationToken))
        return false;

      if (!await CheckForJobTemplateChangeAsync(authorChange, job, proxy, session, cancellationToken))
        return false;

      return true;
    }

    /// <summary>
    /// Applies a confirmed change. The content change comes first, then the new author's document
    /// types replace the list. Next, the job's type is cleared or kept, and the author is removed
    /// from the authenticators if agreed. Finally, the author's associates and authenticators are
    /// merged in and written to the job, and the author's playback settings are loaded.
    /// </summary>
    private async Task ApplyAuthorChangeToJobAsync(AuthorChangeInformation authorChange,
                                                   Job job,
                                                   User userSettings,
                                                   IProxy proxy,
                                                   Session session,
                                                   CancellationToken cancellationToken)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ApplyAuthorChangeToJobAsync));

      try
      {
        await ApplyContentChangeToJobAsync(authorChange, job, proxy, session, cancellationToken);

        //Lets refresh the Document Types after the author has been changed
        IEnumerable<DocumentTypeViewModel> availableTypes = authorChange.DocumentTypes.Select(i => ViewModelFactory.CreateDocumentTypeViewModel(i, MainWindowViewModel.ShowDocumentTypesByDescription));
        MainWindowViewModel.DocumentTypes = new ObservableCollection<DocumentTypeViewModel>(availableTypes);

        if (authorChange.ClearDocumentType)
        {
          job.DocumentType = null;
        }
        else
        {
          // Otherwise sets the type recorded in authorChange when it was created.
          job.DocumentType = authorChange.DocumentType;
        }

        if (authorChange.RemoveAuthorizers == true)
        {
          AuthenticatorViewModel authenticatorViewModel = MainWindowViewModel
            .CurrentJobAuthenticators.Where(i => i.Id == authorChange.NewAuthor).FirstOrDefault();

          if (authenticatorViewModel != null)
          {
            // Removing the view model and syncing at once drops the new author from
            // job.Authenticators as well.
            MainWindowViewModel.CurrentJobAuthenticators.Remove(authenticatorViewModel);

            SyncAdditionalAuthenticators(job);
          }
        }

        foreach (AssociateViewModel associateViewModel in ViewModelFactory
          .CreateAssociateViewModels(await CachingSubsystem.GetClientUserAssociatesAsync(authorChange.NewAuthor, cancellationToken), AssociateCreationType.ClinicianAttached, DatabaseSubsystem))
        {
          // Adds only associates not already present by Id, leaving existing entries and their
          // primary flags alone. An associate becomes primary only if the list is empty when it is
          // added, e.g. two associates added to an empty list give true for the first and false
          // for the second.
          if (!MainWindowViewModel.CurrentJobAssociates.Any(i => i.Id == associateViewModel.Id))
          {
            associateViewModel.IsPrimary = MainWindowViewModel.CurrentJobAssociates.Count < 1;

            MainWindowViewModel.CurrentJobAssociates.Add(associateViewModel);
          }
        }

        // Writes the merged associate list back to the job.
        SyncAssociates(job);

        // get the new author's authenticators
        IEnumerable<ClientUser> authenticators = await CachingSubsystem.GetClientUserAuthenticatorsAsync(authorChange.NewAuthor, cancellationToken);

        // insert only the new authenticators to the list
        foreach (AuthenticatorViewModel authenticatorViewModel in MainWindowViewModel
          .AvailableAuthenticators.Where(i => authenticators.Any(j => j.Id == i.Id)))
        {
          // Candidates come only from AvailableAuthenticators, so one of the author's
          // authenticators missing from that list isn't added. Existing authenticators, including
          // the old author's, are kept.
          if (!MainWindowViewModel.CurrentJobAuthenticators.Any(i => i.Id == authenticatorViewModel.Id))
          {
            MainWindowViewModel.CurrentJobAuthenticators.Add(authenticatorViewModel);
          }
        }

        // A second sync is needed because authenticators were added after the earlier sync, which
        // ran only when a removal happened.
        SyncAdditionalAuthenticators(job);
        // userSettings must not be null here, since its members are read directly.
        LoadAudioPlayerAuthorSettings(authorChange.NewAuthor, userSettings.PlaybackSettings, userSettings.PlaybackSettingsForAuthors);
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Reloads both lists with two queries; the first argument chooses between them (true fills
    /// AutoTextItems, false fills CannedComments). Each list is replaced with a new collection
    /// rather than edited in place.
    /// </summary>
    private async Task RefreshAutoTextListsAsync(CancellationToken cancellationToken)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RefreshAutoTextListsAsync));

      try
      {
        AutoTextSubsystem subsystem = AutoTextSubsystem;

        // Select is deferred, so the view models are created when the ObservableCollection
        // constructor enumerates them below.
        IEnumerable<AutoTextFileViewModel> autoTextViewModels = (await subsystem.GetFilesAsync(true, true, cancellationToken)).Select(i => ViewModelFactory.CreateAutoTextFileViewModel(i));
        IEnumerable<AutoTextFileViewModel> cannedCommentsViewModels = (await subsystem.GetFilesAsync(false, true, cancellationToken)).Select(i => ViewModelFactory.CreateAutoTextFileViewModel(i));

        MainWindowViewModel.AutoTextItems = new ObservableCollection<AutoTextFileViewModel>(autoTextViewModels);
        MainWindowViewModel.CannedComments = new ObservableCollection<AutoTextFileViewModel>(cannedCommentsViewModels);
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Turns auto-text HTML into plain text. It takes the text between the first &lt;Body&gt; and
    /// the first &lt;/Body&gt;, matched without regard to case, or the whole string if either is
    /// missing. Each complete tag is then replaced with one space, percent-escapes are decoded and
    /// the result is trimmed. For example, "&lt;body&gt;&lt;p&gt;Hi%20there&lt;/p&gt;&lt;/body&gt;"
    /// becomes "Hi there".
    /// </summary>
    private string StripHTMLFromAutoTextString(string content)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(StripHTMLFromAutoTextString));

      try
      {
        int bodyStart;
        int bodyEnd;
        string strippedContent;

        bodyStart = content.IndexOf(@"<Body>", StringComparison.InvariantCultureIgnoreCase);

        if (bodyStart > -1)
        {
          bodyEnd = content.IndexOf(@"</Body>", StringComparison.InvariantCultureIgnoreCase);

          if (bodyEnd > -1)
          {
            // Adding 6 skips the length of "<Body>" itself.
            strippedContent = content.Substring(bodyStart + 6, (bodyEnd - (bodyStart + 6)));
          }
          else
          {
            strippedContent = content;
          }
        }
        else
        {
          strippedContent = content;
        }

        bool done = false;

        while (!done)
        {
          // Each pass searches from the start and removes the first complete tag. The loop ends
          // when no "<" remains or one has no closing ">", leaving that text as is.
          int tagBegin = strippedContent.IndexOf("<");
          if (tagBegin > -1)
          {
            int tagEnd = strippedContent.IndexOf(">", tagBegin);
            if (tagEnd > -1)
            {
              strippedContent = strippedContent.Remove(tagBegin, ((tagEnd - tagBegin) + 1));
              // The space keeps words on either side of a tag apart, e.g. "a<br>b" becomes "a b".
              strippedContent = strippedContent.Insert(tagBegin, " ");
            }
            else
            {
              done = true;
            }
          }
          else
          {
            done = true;
          }
        }

        return Uri.UnescapeDataString(strippedContent).Trim();
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Loads the named auto-text file, decodes it as UTF-8, strips its HTML and inserts the result
    /// into the comments box as one line. Nothing is inserted when there is no current job (traced)
    /// or no such file. The file is fetched before the job check.
    /// </summary>
    private async Task InsertAutoTextIntoCommentsAsync(string autoTextName, CancellationToken cancellationToken)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(InsertAutoTextIntoCommentsAsync));

      try
      {
        AutoTextSubsystem autoTextSubsystem = AutoTextSubsystem;
        AutoTextFile autoTextFile = await autoTextSubsystem.GetFileAsync(autoTextName, cancellationToken);
        Job job = JobSubsystem.GetCurrentJob();

        if (job == null)
        {
          traceSource.TraceEvent(TraceEventType.Information, 0, "InsertAutoText into comments failed, job is null.");

          return;
        }

        if (autoTextFile != null)
        {
          string content;

          using (MemoryStream memoryStream = new MemoryStream())
          {
            await autoTextSubsystem.LoadContentAsync(autoTextFile, memoryStream, cancellationToken);

            // ToArray copies the whole buffer regardless of the stream position, so no rewind is
            // needed here.
            content = Encoding.UTF8.GetString(memoryStream.ToArray());
          }

          if (content != null)
          {
            string scrubbedContent = content.StripHTML();

            if (scrubbedContent != null)
            {
              // Only CRLF pairs become spaces; a lone LF is left in the text.
              commentsControl.InsertText(scrubbedContent.Replace("\r\n", " "));
            }
          }
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Loads the named auto-text file and inserts its content unchanged as HTML into the editor,
    /// then returns focus to the editor. Unlike the comments path, no current job is required.
    /// </summary>
    private async Task InsertAutoTextIntoTranscriptionAsync(string autoTextName, CancellationToken cancellationToken)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, nameof(InsertAutoTextIntoTranscriptionAsync));

      try
      {
        AutoTextSubsystem autoTextSubsystem = AutoTextSubsystem;
        AutoTextFile autoTextFile = await autoTextSubsystem.GetFileAsync(autoTextName, cancellationToken);

        if (autoTextFile != null)
        {
          string content;

          using (MemoryStream memoryStream = new MemoryStream())
          {
            await autoTextSubsystem.LoadContentAsync(autoTextFile, memoryStream, cancellationToken);

            // StreamReader reads from the current position, so rewinding makes it read the whole
            // content wherever LoadContentAsync left the stream.
            memoryStream.Seek(0, SeekOrigin.Begin);

            // With no encoding given, StreamReader detects one from a byte-order mark and
            // otherwise reads UTF-8. Disposing it also disposes memoryStream, and the second
            // dispose from the outer using has no further effect.
            using (StreamReader streamReader = new StreamReader(memoryStream))
            {
              content = streamReader.ReadToEnd();
            }
          }

          if (content != null)
          {
            editorControl.InsertHTML(content);
            await SetEditorFocusAsync();
          }
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    #endregion Events/Handlers
  }
}
