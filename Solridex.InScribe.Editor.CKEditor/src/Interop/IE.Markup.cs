using System;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    /// <summary>
    /// Markup pointer helpers in the shape the spell check walks the document: a pointer is made
    /// with its gravity and cling in one call, and comparisons return bool instead of an out int.
    /// </summary>
    public static partial class IE
    {
        public static IMarkupPointer CreateMarkupPointer(this IMarkupServices markupServices, bool rightGravity, bool cling)
        {
            IMarkupPointer pointer;
            markupServices.CreateMarkupPointer(out pointer);
            pointer.SetGravity(rightGravity ? _POINTER_GRAVITY.POINTER_GRAVITY_Right : _POINTER_GRAVITY.POINTER_GRAVITY_Left);
            pointer.SetCling(cling ? 1 : 0);
            return pointer;
        }

        /// <summary>
        /// A new pointer at the same place, made by the markup services of the pointer's own
        /// document.
        /// </summary>
        public static IMarkupPointer CopyMarkupPointer(this IMarkupPointer pointer, bool rightGravity, bool cling)
        {
            IHTMLDocument2 document;
            pointer.OwningDoc(out document);
            IMarkupPointer copy = ((IMarkupServices)document).CreateMarkupPointer(rightGravity, cling);
            copy.MoveToPointer(pointer);
            return copy;
        }

        public static bool IsRightOf(this IMarkupPointer pointer, IMarkupPointer other)
        {
            int result;
            pointer.IsRightOf(other, out result);
            return result != 0;
        }

        public static bool IsLeftOf(this IMarkupPointer pointer, IMarkupPointer other)
        {
            int result;
            pointer.IsLeftOf(other, out result);
            return result != 0;
        }

        public static bool IsRightOfOrEqualTo(this IMarkupPointer pointer, IMarkupPointer other)
        {
            int result;
            pointer.IsRightOfOrEqualTo(other, out result);
            return result != 0;
        }

        public static bool IsPositioned(this IMarkupPointer pointer)
        {
            int result;
            pointer.IsPositioned(out result);
            return result != 0;
        }

        public static int GetMarkupPosition(this IMarkupPointer pointer)
        {
            int position;
            ((IMarkupPointer2)pointer).GetMarkupPosition(out position);
            return position;
        }

        /// <summary>
        /// Moves within the container the pointer is in now.
        /// </summary>
        public static void MoveToMarkupPosition(this IMarkupPointer pointer, int position)
        {
            IMarkupContainer container;
            pointer.GetContainer(out container);
            ((IMarkupPointer2)pointer).MoveToMarkupPosition(container, position);
        }

        /// <summary>
        /// Steps right over tags until text (or the end of the markup) is next, so the pointer
        /// stands right before the first character rather than before an element boundary.
        /// </summary>
        public static void MoveToText(this IMarkupPointer pointer)
        {
            while (true)
            {
                _MARKUP_CONTEXT_TYPE context;
                IHTMLElement element;
                int count = 0;
                pointer.Right(0, out context, out element, ref count, null);
                if (context == _MARKUP_CONTEXT_TYPE.CONTEXT_TYPE_Text || context == _MARKUP_CONTEXT_TYPE.CONTEXT_TYPE_None)
                {
                    return;
                }

                count = 0;
                pointer.Right(1, out context, out element, ref count, null);
            }
        }

        /// <summary>
        /// IE's hasLayout of the element's current style, read late-bound: the style interface
        /// that declares it is not among the declarations here.
        /// </summary>
        public static bool HasLayout(this IHTMLElement element)
        {
            dynamic style = ((IHTMLElement2)element).currentStyle;
            return (bool)style.hasLayout;
        }
    }
}
