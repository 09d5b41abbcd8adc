using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DiffMatchPatch;
using Solridex.InScribe.Editor.CKEditor;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The CKEditor part's paths that run without IE, COM and WPF.
    /// </summary>
    public class CKEditorTests
    {
        /// <summary>
        /// An undo level holds the patches from the later content back to the earlier one; undone
        /// without applying it to the page (when levels merge), it rewinds the snapshot to the
        /// earlier content and marks it to be compared by content.
        /// </summary>
        [Fact]
        public void UndoLevelPatchesRewindTheSnapshotToTheEarlierContent()
        {
            const string before = "<p>The patient denies chest pain.</p>";
            const string after = "<p>The patient denies chest pain and dyspnea.</p><p>Plan: follow up.</p>";
            var undoManager = (UndoManager)Activator.CreateInstance(typeof(UndoManager), true);
            FieldInfo snapshotField = typeof(UndoManager).GetField("_snapshot", BindingFlags.Instance | BindingFlags.NonPublic);
            object snapshot = snapshotField.GetValue(undoManager);
            snapshot.GetType().GetField("Content").SetValue(snapshot, after);
            snapshot.GetType().GetField("Version").SetValue(snapshot, 7);
            snapshotField.SetValue(undoManager, snapshot);

            undoManager.UndoPatches(new diff_match_patch().patch_make(after, before), "bookmark", false);

            snapshot = snapshotField.GetValue(undoManager);
            Assert.Equal(before, snapshot.GetType().GetField("Content").GetValue(snapshot));
            Assert.Equal(-1, snapshot.GetType().GetField("Version").GetValue(snapshot));
            Assert.Equal("bookmark", snapshot.GetType().GetField("SelectionBookmark").GetValue(snapshot));
        }

#pragma warning disable 612
        [Fact]
        public async Task AsyncBufferHandsItemsOverInOrderWhoeverComesFirst()
        {
            using (var buffer = new AsyncBuffer<string>())
            {
                buffer.Post("first");
                buffer.Post("second");
                Task<string> waiting = buffer.ReceiveAsync();
                Task<string> waitingLonger = buffer.ReceiveAsync();
                Task<string> pending = buffer.ReceiveAsync();
                Assert.False(pending.IsCompleted);

                buffer.PostError(new InvalidOperationException("lost"));
                buffer.Post("after the error");

                Assert.Equal("first", await waiting);
                Assert.Equal("second", await waitingLonger);
                await Assert.ThrowsAsync<InvalidOperationException>(() => pending);
                Assert.Equal("after the error", await buffer.ReceiveAsync());
            }
        }

        [Fact]
        public async Task AsyncBufferSkipsCancelledReceivesAndEndsWaitingOnesOnComplete()
        {
            var buffer = new AsyncBuffer<int>();
            using (var cancellation = new CancellationTokenSource())
            {
                Task<int> cancelled = buffer.ReceiveAsync(cancellation.Token);
                cancellation.Cancel();
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => cancelled);

                // Goes to the next receive, not to the one that stopped waiting.
                buffer.Post(5);
                Assert.Equal(5, await buffer.ReceiveAsync());

                Task<int> pending = buffer.ReceiveAsync();
                buffer.Complete();
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => pending);
                Assert.Throws<InvalidOperationException>(() => buffer.Post(1));
            }
        }
#pragma warning restore 612
    }
}
