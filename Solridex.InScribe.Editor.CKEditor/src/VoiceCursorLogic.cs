using System;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// The voice cursor is drawn and moved by the page (the vr* functions); this component asks
    /// it where the cursor and the caret's fragment are, and passes a double click on a fragment
    /// on to the host. A fragment comes back from the page as an object with id, start, end,
    /// speed and, for the caret's fragment, attached.
    /// </summary>
    internal class VoiceCursorLogic : IVoiceCursorLogic, IEditorComponent
    {
        private IEditorComponentHost _host;
        private string _color;
        private bool _isCursorAttached;
        private DomEventHandler _doubleClickHandler;

        /// <summary>
        /// Non-public, as the host's component search (InitializeComponents) asks for.
        /// </summary>
        internal VoiceCursorLogic()
        {
        }

        public event EventHandler VoiceCursorDetached;

        public void Initialize(IEditorComponentHost editorHost)
        {
            this._host = editorHost;
            this._host.AfterSetContent += this.OnAfterSetContent;
            this._host.EditorShutdown += this.OnEditorShutdown;
        }

        public string VoiceCursorColor
        {
            get { return this._color; }
            set
            {
                this._color = value;
                this._host.DirectInvokeScript("setVrCursorColor", value);
            }
        }

        public bool IsCursorAttached
        {
            get { return this._isCursorAttached; }
            set
            {
                this._isCursorAttached = value;
                this._host.DirectInvokeScript(value ? "vrCursorAttached" : "vrCursorDetached");
                if (!value && this.VoiceCursorDetached != null)
                {
                    this.VoiceCursorDetached(this, EventArgs.Empty);
                }
            }
        }

        public void GetCurrentFragment(out string id, out int start, out int end, out int speed, out bool cursorAttached)
        {
            dynamic fragment = this._host.DirectInvokeScript("getVrCurrentFragment");
            ReadFragment(fragment, out id, out start, out end, out speed);
            cursorAttached = fragment != null && (bool)fragment.attached;
        }

        public void GetCursorFragment(out string id, out int start, out int end, out int speed)
        {
            ReadFragment(this._host.DirectInvokeScript("getVrCursorFragment"), out id, out start, out end, out speed);
        }

        public void GoToFragment(int time, out string id, out int start, out int end, out int speed)
        {
            ReadFragment(this._host.DirectInvokeScript("goToVrFragment", time), out id, out start, out end, out speed);
        }

        /// <summary>
        /// Watches double clicks in the editable document; a click inside a fragment goes to the
        /// host.
        /// </summary>
        public void Start()
        {
            this.Stop();
            var document = (Interop.IE.IHTMLDocument2)this._host.CkeDomDocument;
            var onDoubleClick = new JavaScriptCallback((ref object result, object[] args) =>
            {
                string id;
                int start, end, speed;
                bool attached;
                this.GetCurrentFragment(out id, out start, out end, out speed, out attached);
                if (id != null)
                {
                    this._host.FireVrFragmentDoubleClick(id, start, end, speed);
                }
            });
            this._doubleClickHandler = new DomEventHandler(document, "ondblclick", onDoubleClick);
        }

        public void Stop()
        {
            if (this._doubleClickHandler != null)
            {
                ComExt.ComTryInvoke(this._doubleClickHandler.Dispose);
                this._doubleClickHandler = null;
            }
        }

        public void Dispose()
        {
            if (this._host == null)
            {
                return;
            }

            this.Stop();
            this._host.AfterSetContent -= this.OnAfterSetContent;
            this._host.EditorShutdown -= this.OnEditorShutdown;
            this._host = null;
        }

        /// <summary>
        /// Each load gives a new editable document.
        /// </summary>
        private void OnAfterSetContent(object sender, EventArgs e)
        {
            try
            {
                this.Start();
            }
            catch (Exception ex)
            {
                this._host.OnException(ex);
            }
        }

        private void OnEditorShutdown(object sender, EventArgs e)
        {
            this.Dispose();
        }

        private static void ReadFragment(dynamic fragment, out string id, out int start, out int end, out int speed)
        {
            if (fragment == null)
            {
                id = null;
                start = end = speed = 0;
                return;
            }

            id = (string)fragment.id;
            start = (int)fragment.start;
            end = (int)fragment.end;
            speed = (int)fragment.speed;
        }
    }
}
