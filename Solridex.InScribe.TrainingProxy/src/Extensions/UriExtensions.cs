using System;

namespace Solridex.InScribe.TrainingProxy.Extensions
{
    public static class UriExtensions
    {
        // Where the service would give a resource's link, the training proxy gives a location made
        // from its id; nothing is fetched from it, it is only looked up again here.
        private static readonly Uri LocationBaseUri = new Uri("training://localhost/");

        public static Uri ToLocationUri(this Uri id)
        {
            if (id == null)
            {
                return null;
            }
            return new Uri(LocationBaseUri, Uri.EscapeDataString(id.AbsoluteUri));
        }
    }
}
