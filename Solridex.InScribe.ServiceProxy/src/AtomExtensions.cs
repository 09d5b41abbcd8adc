/*
 * Looks up the first link of an Atom document whose rel matches, and for related links also the
 * title. It reports success as a bool and the link through the out parameter.
 */
using Solridex.Atom;
using System.Linq;

namespace Solridex.InScribe.ServiceProxy
{
    public static class AtomExtensions
    {
        public static bool TryGetRelatedLink(this Document item, string title, out Link link)
        {
            // Rel and title are compared with ordinal, case-sensitive ==. When nothing matches,
            // link is null.
            link = item.Links.FirstOrDefault(i => i.Rel == "related" && i.Title == title);
            return link != null;
        }

        public static bool TryGetAlternateLink(this Document item, out Link link)
        {
            link = item.Links.FirstOrDefault(i => i.Rel == "alternate");
            return link != null;
        }

        public static bool TryGetEditMediaLink(this Document item, out Link link)
        {
            link = item.Links.FirstOrDefault(i => i.Rel == "edit-media");
            return link != null;
        }

    }
}
