using System;
using Solridex.Atom;

namespace Solridex.InScribe.ServiceProxy.Containers
{
    /// <summary>
    /// What every resource of the service has: its Atom id and, for a resource with a media part
    /// (a document, an attachment), the link to edit that part.
    /// </summary>
    public abstract class Container
    {
        public Uri Id { get; set; }
        public Uri EditMediaURL { get; set; }

        /// <summary>
        /// Takes the entry's content; a container that holds none ignores it.
        /// </summary>
        internal virtual void ReadContent(Content content)
        {
        }
    }

    public abstract class Container<T> : Container where T : class
    {
        public T Content { get; set; }

        internal override void ReadContent(Content content)
        {
            this.Content = ModelXml.Read<T>(content.Element);
        }
    }
}
