using System;
using System.Runtime.InteropServices;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// COM helpers: the OLE service provider (how MSHTML hands out its undo manager) and a call
    /// that tolerates a COM object that has gone away.
    /// </summary>
    internal static class ComExt
    {
        [ComImport]
        [Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IServiceProvider
        {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            object QueryService([In] ref Guid guidService, [In] ref Guid riid);
        }

        /// <summary>
        /// Asks for the service whose service id is the interface id of T, as for the OLE undo
        /// manager (SID_SOleUndoManager is IID_IOleUndoManager).
        /// </summary>
        public static void QueryService<T>(this IServiceProvider serviceProvider, out T service) where T : class
        {
            Guid id = typeof(T).GUID;
            service = (T)serviceProvider.QueryService(ref id, ref id);
        }

        public static void ComTryInvoke(Action action)
        {
            try
            {
                action();
            }
            catch (COMException)
            {
            }
        }
    }
}
