/*
 * Supplies jump targets and selects one asynchronously through its chain of identifiers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Jump {
    public interface IJumpSubsystemSink {

        IEnumerable<JumpTarget> GetJumpTargets();

        Task SelectTargetAsync(IEnumerable<String> identifierChain);
    }
}
