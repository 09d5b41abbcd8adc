/*
 * Stores a location's codes, identifiers and name as plain properties; the IEntity Id is a Uri,
 * while LocationId is a separate nullable integer.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// The local copy of the service's Location.
    /// </summary>
    public class ClientLocation : IEntity
    {
        public Uri Id { get; set; }
        public string ClientCode { get; set; }
        public string Code { get; set; }
        public string DictationId { get; set; }
        public string InTouchId { get; set; }
        public string Name { get; set; }
        public int? LocationId { get; set; }
    }
}
