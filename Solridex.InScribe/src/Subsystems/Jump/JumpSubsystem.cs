using Solridex.InScribe.Controls.Jump;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.InScribe.Subsystems.Jump
{
    /// <summary>
    /// Jumps by keyboard: key tips are drawn on the canvas over the targets the sink gives, and
    /// each key typed picks a target; the listeners are told the chain of identifiers picked so
    /// far after each, and the target's children (which selecting it may have added) get tips in
    /// turn, until a target without children is picked, Escape is typed or the caller's token ends
    /// the wait.
    /// </summary>
    public class JumpSubsystem
    {
        private readonly TraceSource traceSource;
        private readonly IJumpSubsystemSink sink;
        private readonly Canvas canvas;
        private readonly HashSet<IJumpSubsystemSink> observers = new HashSet<IJumpSubsystemSink>();

        public JumpSubsystem(IJumpSubsystemSink sink, Canvas canvas)
        {
            traceSource = new TraceSource(GetType().FullName);
            this.sink = sink;
            this.canvas = canvas;
        }

        public void AddListener(IJumpSubsystemSink sink)
        {
            this.observers.Add(sink);
        }

        public void RemoveListener(IJumpSubsystemSink sink)
        {
            this.observers.Remove(sink);
        }

        /// <summary>
        /// Returns when the jump is done or given up; a cancelled token gives it up quietly, so
        /// the caller tells a timeout by its token.
        /// </summary>
        public async Task PrepareForJumpAsync(CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(PrepareForJumpAsync));

            var window = Window.GetWindow(this.canvas);
            var typed = new TaskCompletionSource<char?>();
            TextCompositionEventHandler onTextInput = (sender, e) =>
            {
                if (e.Text.Length > 0)
                {
                    e.Handled = true;
                    typed.TrySetResult(e.Text[0]);
                }
            };
            KeyEventHandler onKeyDown = (sender, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    e.Handled = true;
                    typed.TrySetResult(null);
                }
            };

            // The keys typed go to the window, not to the editor or a field; a jump given up
            // gives the focus back.
            var focused = Keyboard.FocusedElement;
            var jumped = false;
            window.PreviewTextInput += onTextInput;
            window.PreviewKeyDown += onKeyDown;
            try
            {
                this.canvas.Focusable = true;
                this.canvas.Focus();

                var chain = new List<string>();
                var targets = this.sink.GetJumpTargets().ToList();
                while (targets.Count > 0)
                {
                    ShowKeyTips(targets);

                    JumpTarget target = null;
                    while (target == null)
                    {
                        var key = await typed.Task.WaitAsync(cancellationToken);
                        typed = new TaskCompletionSource<char?>();
                        if (key == null)
                        {
                            return;
                        }

                        target = targets.FirstOrDefault(i => char.ToUpperInvariant(i.HotKey) == char.ToUpperInvariant(key.Value));
                    }

                    this.canvas.Children.Clear();
                    chain.Add(target.Identifier);
                    foreach (var observer in this.observers.ToArray())
                    {
                        await observer.SelectTargetAsync(chain.ToArray());
                    }

                    targets = target.ChildTargets.ToList();
                }

                jumped = chain.Count > 0;
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                traceSource.TraceEvent(TraceEventType.Information, 0, "Jump timed out.");
            }
            finally
            {
                window.PreviewTextInput -= onTextInput;
                window.PreviewKeyDown -= onKeyDown;
                this.canvas.Children.Clear();
                if (!jumped)
                {
                    focused?.Focus();
                }
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Each tip sits at its element's top left corner, moved by the target's offset.
        /// </summary>
        private void ShowKeyTips(IEnumerable<JumpTarget> targets)
        {
            this.canvas.Children.Clear();
            foreach (var target in targets.Where(i => !i.HideKeyTip && i.UIElement != null && i.UIElement.IsVisible))
            {
                var position = target.UIElement.TranslatePoint(target.PositionOffset, this.canvas);
                var keyTip = new JumpTipControl { DataContext = new JumpTipViewModel { HotKey = target.HotKey.ToString() } };
                Canvas.SetLeft(keyTip, position.X);
                Canvas.SetTop(keyTip, position.Y);
                this.canvas.Children.Add(keyTip);
            }
        }
    }
}
