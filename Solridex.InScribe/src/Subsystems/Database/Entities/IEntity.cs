/*
 * Identifies an entity by a settable Uri rather than a numeric key.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities {

    public interface IEntity {
        Uri Id { get; set; }
    }
}
