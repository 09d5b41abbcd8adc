/*
 * Finds and hosts the editor's plug-in components, and connects the editor script running in the
 * embedded browser to this WPF control. InitializeComponents creates every class in this assembly
 * that implements IEditorComponent and initializes it against this host; UninitializeComponents
 * disposes them again. When the editor instance is ready, OnInstanceReady sends the current
 * settings to the script, registers named editor events, and completes the ready task. After that,
 * OnEditorEvent looks up each event name the script sends in _eventHandlers and calls the stored
 * handler, such as OnFocus, OnDialogHide or OnJavaScriptError. OnCommandStateChange records
 * command states under upper-case keys and asks WPF to re-check its commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Solridex.InScribe.Editor.Common;
using static Solridex.InScribe.Editor.CKEditor.Interop.IE;

namespace Solridex.InScribe.Editor.CKEditor
{
  public partial class CKEditorControl : UserControl, IEditor, IEditorComponentHost, IServiceProvider, IJavaScriptBridge, IIgnoreWordsList
  {
    /// <summary>
    /// Scans the executing assembly for class types that can be assigned to IEditorComponent,
    /// creates one instance of each, and initializes it. The first failure stops the scan by
    /// rethrowing, and components that initialized before it stay in _components.
    /// </summary>
    private void InitializeComponents()
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "InitializeComponents");
      try
      {
        Type interfaceType = typeof(IEditorComponent);
        BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Instance;
        CultureInfo culture = null;
        foreach (Type componentType in from type in Assembly.GetExecutingAssembly().GetTypes()
                                 where type.IsClass && interfaceType.IsAssignableFrom(type)
                                 select type)
        {
          // The non-public instance flags make non-public constructors reachable, and the null
          // argument array asks for a parameterless constructor.
          var component = (IEditorComponent)Activator.CreateInstance(componentType, bindingFlags, null, null, culture);
          try
          {
            // A component is added only after Initialize returns, so UninitializeComponents never
            // sees a component whose initialization failed.
            component.Initialize(this);
            _components.Add(component);
          }
          catch (Exception ex)
          {
            // The failed component is disposed here because it was never added to the list. If
            // Dispose also throws, both exceptions are wrapped in an AggregateException; otherwise
            // the bare throw rethrows the original error with its stack trace.
            try
            {
              component.Dispose();
            }
            catch (Exception ex2)
            {
              throw new AggregateException(new Exception[]
              {
                                ex,
                                ex2
              });
            }
            throw;
          }
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Disposes every component even when some of them throw, and collects the failures in a list
    /// that is created only on the first failure.
    /// </summary>
    private void UninitializeComponents()
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "UninitializeComponents");
      try
      {
        List<Exception> exceptions = null;
        foreach (IEditorComponent component in _components)
        {
          try
          {
            component.Dispose();
          }
          catch (Exception ex)
          {
            if (exceptions == null)
            {
              exceptions = new List<Exception>();
            }
            exceptions.Add(ex);
          }
        }
        // The list is cleared before the aggregate is thrown, so a second call does not dispose
        // the same components again.
        _components.Clear();
        if (exceptions != null)
        {
          throw new AggregateException(exceptions.ToArray());
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    public object GetComponent(Guid guid)
    {
      // Compares against Type.GUID of each component's runtime type and returns null when nothing
      // matches.
      return _components.FirstOrDefault((IEditorComponent c) => c.GetType().GUID == guid);
    }

    public T GetComponent<T>() where T : class
    {
      // Matches the exact runtime type only, so asking for a base class or an interface returns
      // null even when a derived component is present.
      return (T)((object)_components.FirstOrDefault((IEditorComponent c) => c.GetType() == typeof(T)));
    }

    public T ResolveObject<T>() where T : class
    {
      return DiContainer.Resolve<T>();
    }

    public object ResolveObject(Guid guid)
    {
      return DiContainer.Resolve<object>(guid);
    }

    /// <summary>
    /// Throws unless the editor is loaded and interactive. The native document is fetched through
    /// script once, and later reads return the cached object without calling the script again.
    /// </summary>
    public object CkeDomDocument
    {
      get
      {
        ThrowIfNotLoaded();
        if (!IsEditorInteractive())
        {
          throw new InvalidOperationException("Editor content pending");
        }
        if (_cachedCkeDomDocument == null)
        {
          _cachedCkeDomDocument = DirectInvokeScript("ckeGetNativeDocument");
        }
        return _cachedCkeDomDocument;
      }
    }

    public event EventHandler CkeEditorInstanceReady;

    public event EventHandler EditorShutdown;

    public event EventHandler BeforeSetContent;

    public event EventHandler AfterSetContent;

    public event EventHandler<ScaytContextMenuEventArgs> ScaytContextMenu;

    public event EventHandler Pasted;

    public event EventHandler FocusIn;

    public event EventHandler FocusOut;

    public event EventHandler DialogShow;

    public event EventHandler DialogHide;

    void IEditorComponentHost.OnException(Exception ex)
    {
      OnException(ex);
    }

    void IEditorComponentHost.SetFocus()
    {
      SetFocus();
    }

    void IEditorComponentHost.OnSpellcheckDone()
    {
      OnSpellcheckDone();
    }

    public UndoManagerMode UndoManagerMode
    {
      get
      {
        return _undoManagerMode;
      }
    }

    public void TraceInformation(string message)
    {
      // A null message is traced as an empty string.
      traceSource.TraceInformation(message ?? string.Empty);
    }

    bool IEditorComponentHost.HasFocus()
    {
      return WebBrowserHasFocus();
    }

    internal bool IsEditorFocused { get; private set; }

    internal bool IsMainWindowActive { get; private set; }

    internal bool SuspendAutotext { get; set; }

    /// <summary>
    /// Starts at the active element of the top-level document. While that element is an iframe, it
    /// moves down into the iframe's document and takes that document's active element, so the
    /// result is the innermost focused element. Returns null when the browser has no document yet.
    /// </summary>
    internal IHTMLElement GetActiveHtmlElement()
    {
      IHTMLDocument2 document = (IHTMLDocument2)webBrowser.Document;
      if (document == null)
      {
        return null;
      }
      IHTMLElement element = document.activeElement;
      while (element is IHTMLIFrameElement3)
      {
        element = As<IHTMLDocument2>(As<IHTMLIFrameElement3>((IDispatch)element).contentDocument).activeElement;
      }
      return element;
    }

    /// <summary>
    /// Kept in a field so that the same delegate instance can be removed on Unloaded and added
    /// again on Loaded.
    /// </summary>
    private EventHandler _threadIdleHandler;

    public void OnInstanceReady()
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "OnInstanceReady");
      try
      {
        // Sends the current property values to the script, so the new editor instance matches
        // settings that were made before it existed.
        webBrowser.InvokeScript("setReadOnly", new object[]
        {
          IsReadOnly
        });
        webBrowser.InvokeScript("setZoomLevel", new object[]
        {
          ZoomLevel
        });
        webBrowser.InvokeScript("setCapitalize", new object[]
        {
          IsAutoCapitalizationEnabled
        });
        webBrowser.InvokeScript("setDoubleSpaceSentences", new object[]
        {
          IsDoubleSpaceAfterSentenceEnabled
        });
        // The same tri-state and function names as the property change callbacks send.
        webBrowser.InvokeScript("setScaytState", new object[]
        {
          IsScaytEnabled ? CKEditorTriState.On : CKEditorTriState.Off
        });
        webBrowser.InvokeScript("setCopyPriorTranscriptionAsQTEnabled", new object[]
        {
          IsCopyPriorTranscriptionAsQTEnabled
        });
        webBrowser.InvokeScript("setControlLeftMovesToBeginningOfPreviousWord", new object[]
        {
          ControlLeftMovesToBeginningOfPreviousWord
        });
        webBrowser.InvokeScript("setControlRightMovesToBeginningOfNextWord", new object[]
        {
          ControlRightMovesToBeginningOfNextWord
        });
        webBrowser.InvokeScript("attachExternalCommandStateHandlers");
        // Runs on every dispatcher idle, but refreshes _activeElement only while the browser has
        // focus. The field therefore keeps the last focused editor element after focus moves
        // elsewhere.
        _threadIdleHandler = delegate(object _, EventArgs __)
        {
          if (WebBrowserHasFocus())
          {
            _activeElement = GetActiveHtmlElement();
          }
        };
        ComponentDispatcher.ThreadIdle += _threadIdleHandler;
        Unloaded += (s, e) => ComponentDispatcher.ThreadIdle -= _threadIdleHandler;
        // Removing the handler before adding it ensures that a repeated Loaded event does not
        // subscribe the handler twice.
        Loaded += (s, e) =>
        {
          ComponentDispatcher.ThreadIdle -= _threadIdleHandler;
          ComponentDispatcher.ThreadIdle += _threadIdleHandler;
        };

        // Each call asks the script to forward that event name and stores its handler for
        // OnEditorEvent to find.
        AttachEditorEventHandler("focus", OnFocus);
        AttachEditorEventHandler("blur", OnBlur);
        AttachEditorEventHandler("dialogHide", OnDialogHide);
        AttachEditorEventHandler("dialogShow", OnDialogShow);
        AttachEditorEventHandler("selectionChange", OnSelectionChange);
        AttachEditorEventHandler("solridexOnTemplateTextv6", OnTemplateTextV6);
        AttachEditorEventHandler("solridexOnAutoText", OnAutoText);
        AttachEditorEventHandler("solridexOnAutoTextComplete", OnAutoTextComplete);
        AttachEditorEventHandler("solridexEditorSpellcheck", OnCkeSpellcheck);
        AttachEditorEventHandler("solridexEditorScaytContextMenu", OnCkeScaytContextMenu);
        AttachEditorEventHandler("solridexEditorSpellcheckOptions", OnCkeSpellcheckOptions);
        AttachEditorEventHandler("solridexOnPaste", OnPaste);
        AttachEditorEventHandler("solridexJavaScriptError", OnJavaScriptError);
        AttachEditorEventHandler("solridexOnWPFEditorCheck", OnWPFEditorCheck);
        AttachEditorEventHandler("solridexOnAfterPaste", OnAfterPaste);
        AttachEditorEventHandler("solridexReverseCurrentSelection", OnReverseCurrentSelection);
        AttachEditorEventHandler("solridexCreateActiveXObject", OnCreateActiveXObject);
        AttachEditorEventHandler("solridexActivateWindow", OnActivateWindow);

        // Subscribers are notified before the ready task completes, so code awaiting the task runs
        // after they have reacted. SetResult can complete the task only once.
        if (CkeEditorInstanceReady != null)
        {
          CkeEditorInstanceReady(this, EventArgs.Empty);
        }
        _instanceReadyCompletionSource.SetResult(null);
        // Passing null is allowed because OnSelectionChange ignores its arguments. This call syncs
        // the font state once, before any selection change happens.
        OnSelectionChange(null);
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    public void OnEditorEvent(string eventName, params object[] eventArgs)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "OnEditorEvent: {0}", new object[]
      {
        eventName
      });
      try
      {
        // Names with no stored handler are ignored without any error.
        if (!_eventHandlers.ContainsKey(eventName))
        {
          return;
        }
        _eventHandlers[eventName](eventArgs);
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    public void OnCommandStateChange(string name, int state)
    {
      // Keys are upper-cased with the invariant culture, and a null name becomes the empty key.
      // For example, ("bold", 1) is stored as "BOLD" mapped to (CKEditorTriState)1, and the int is
      // cast without a range check.
      string key = (name ?? string.Empty).ToUpperInvariant();
      if (!_commandStates.ContainsKey(key))
      {
        _commandStates.Add(key, (CKEditorTriState)state);
      }
      else
      {
        _commandStates[key] = (CKEditorTriState)state;
      }
      // Makes WPF re-evaluate CanExecute on its commands so that buttons reflect the new state.
      CommandManager.InvalidateRequerySuggested();
    }

    internal void AttachEditorEventHandler(string eventName, Action<object[]> eventHandler)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "AttachEditorEventHandler: {0}", new object[]
      {
        eventName
      });
      try
      {
        // The script is told to forward the event before the handler is stored, so if InvokeScript
        // throws, nothing is recorded.
        webBrowser.InvokeScript("attachExternalEditorEventHandler", new object[]
        {
           eventName
        });
        // Only one handler is kept per name, and a later attach replaces the earlier handler.
        if (!_eventHandlers.ContainsKey(eventName))
        {
          _eventHandlers.Add(eventName, eventHandler);
        }
        else
        {
          _eventHandlers[eventName] = eventHandler;
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    internal void DetachEditorEventHandler(string eventName, Action<object[]> eventHandler)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "DetachEditorEventHandler: {0}", new object[]
      {
        eventName
      });
      try
      {
        Action<object[]> action;
        // Removes the entry only when the stored delegate equals the given one. The script is not
        // told anything, so later events with that name are simply ignored by OnEditorEvent.
        if (_eventHandlers.TryGetValue(eventName, out action) && action == eventHandler)
        {
          _eventHandlers.Remove(eventName);
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void OnFocus(object[] evtArgs)
    {
      // Set before the re-entrancy guard, so nested focus events still mark the editor as focused.
      IsEditorFocused = true;
      traceSource.TraceEvent(TraceEventType.Start, 0, "OnFocus");
      // Moving focus below can raise another focus event; this guard stops that event from running
      // the body again.
      if (_insideOnFocus)
      {
        return;
      }
      _insideOnFocus = true;
      try
      {
        // When focus came through SetFocus, the WPF and browser focus changes are skipped.
        if (!_insideSetFocus)
        {
          SetWpfFocus();
          try
          {
            if (IsEditorInstanceReady())
            {
              var document = CkeDomDocument as IDocumentSelector;
              if (document == null)
              {
                throw new InvalidOperationException("CkeDomDocument");
              }
              // If nothing in the editor document matches :focus, focusing its window gives the
              // editor keyboard focus. Any failure here is only traced.
              if (document.querySelector(":focus") == null)
              {
                var parentWindow = As<IHTMLDocument2>((IDispatch)document).parentWindow;
                if (parentWindow != null)
                {
                  parentWindow.focus();
                }
              }
            }
          }
          catch (Exception ex)
          {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Error while re-focusing: {0}", new object[]
            {
              ex.ToString()
            });
          }
        }
        // FocusIn is raised even if the attempt to restore focus failed.
        if (FocusIn != null)
        {
          FocusIn(this, EventArgs.Empty);
        }
        if (IsEditorInstanceReady())
        {
          CommandManager.InvalidateRequerySuggested();
        }
      }
      finally
      {
        _insideOnFocus = false;
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void OnBlur(object[] evtArgs)
    {
      IsEditorFocused = false;
      if (FocusOut != null)
      {
        FocusOut(this, EventArgs.Empty);
      }
    }

    private void OnDialogHide(object[] evtArgs)
    {
      try
      {
        // Gives focus back to the editor window after a dialog closes and restores the caret.
        // CkeDomDocument throws if the editor is not interactive, in which case DialogHide is not
        // raised.
        traceSource.TraceEvent(TraceEventType.Start, 0, "OnDialogHide");
        var document = (IHTMLDocument2)CkeDomDocument;
        document.parentWindow.focus();
        IHTMLSelectionObject selection = document.selection;
        string selectionType = selection.type;
        // Only caret and text selections are selected again; other selection types keep whatever
        // the browser restores.
        if (selectionType == "None" || selectionType == "Text")
        {
          try
          {
            var textRange = selection.createRange() as IHTMLTxtRange;
            if (textRange != null)
            {
              textRange.select();
            }
          }
          catch (COMException ex)
          {
            traceSource.TraceInformation(ex.Message);
            try
            {
              // If reselecting fails, a range over the body is collapsed to its end and selected,
              // which puts the caret after the last content.
              var body = As<IHTMLBodyElement>((IDispatch)document.body);
              IHTMLTxtRange bodyRange = body.createTextRange();
              bodyRange.collapse(false);
              bodyRange.select();
            }
            catch (COMException ex2)
            {
              traceSource.TraceInformation(ex2.Message);
            }
          }
        }
        if (DialogHide != null)
        {
          DialogHide(this, EventArgs.Empty);
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void OnDialogShow(object[] evtArgs)
    {
      try
      {
        traceSource.TraceEvent(TraceEventType.Start, 0, "OnDialogShow");
        if (DialogShow != null)
        {
          DialogShow(this, EventArgs.Empty);
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void OnSelectionChange(object[] evtArgs)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "OnSelectionChange");
      try
      {
        // Skipped while new content is being set, because the selection then reflects content that
        // is about to be replaced.
        if (IsSetEditorContentPending())
        {
          return;
        }
        string fontFamilyName = webBrowser.InvokeScript("getFontFamily") as string;
        Selection.FontFamily = new FontFamily(fontFamilyName);
        double value;
        // Parsed with the current culture. If the reply cannot be parsed, Selection.FontSize keeps
        // its previous value.
        if (double.TryParse(webBrowser.InvokeScript("getFontSizeInPoints") as string, out value))
        {
          Selection.FontSize = value;
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void OnWPFEditorCheck(object[] evtArgs)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "OnWPFEditorCheck");
      try
      {
        if (evtArgs == null)
        {
          return;
        }
        if (evtArgs.Length < 1)
        {
          return;
        }
        var checkEvent = (dynamic)evtArgs[0];
        // Writes a flag onto the script's event data through late binding, so the script can tell
        // it is running inside this WPF control.
        checkEvent.data.isWPFEditor = true;
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    private void OnJavaScriptError(object[] evtArgs)
    {
      traceSource.TraceEvent(TraceEventType.Start, 0, "OnJavaScriptError");
      // Logs the managed call stack that led to this call, next to the script error details traced
      // below.
      traceSource.TraceEvent(TraceEventType.Error, 0, "OnJavaScriptError stack:\n{0}", new object[]
      {
        Environment.StackTrace
      });
      try
      {
        if (evtArgs == null)
        {
          return;
        }
        if (evtArgs.Length < 1)
        {
          return;
        }
        dynamic data = ((dynamic)evtArgs[0]).data;
        string url = (data.url as string) ?? "n/a";
        // Values that are not boxed ints, such as a double, fall back to -1.
        int line = (data.line as int?) ?? -1;
        string message = (data.message as string) ?? "n/a";
        traceSource.TraceEvent(TraceEventType.Error, 0, "OnJavaScriptError url: {0}, line: {1}, message: {2}", new object[]
        {
          url,
          line,
          message
        });
        // Errors whose URL contains this marker are marked handled and are not reported further.
        if (url.Contains("selection.js?kludge"))
        {
          data.handled = true;
        }
        else
        {
          // An absolute URL is used as it is; anything else is escaped and prefixed, so "inline"
          // becomes "javascript:inline". The error is then reported and marked not handled.
          Uri uri = new Uri((Uri.IsWellFormedUriString(url, UriKind.Absolute) ? url : "javascript:" + Uri.EscapeUriString(url)));
          OnJavaScriptError(uri, line, message);
          data.handled = false;
        }
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }
  }
}
