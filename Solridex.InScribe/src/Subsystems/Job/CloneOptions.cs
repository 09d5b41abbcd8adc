/*
 * Selects which parts of a job are cloned, as bit flags. Each single option is a distinct power of
 * two, so options combine with bitwise OR.
 */
using System;

namespace Solridex.InScribe.Subsystems.Job {

    /// <summary>
    /// Determines what's cloned
    /// </summary>
    [Flags]
    public enum CloneOptions {
        CopyBasicClassification = 1,
        CopyDemographics = 2,
        CopyAssociates = 4,
        CopySignatures = 8,
        CopyTags = 16,
        CopyDiscreteData = 32,
        CopyPatient = 64,
        CopyArtifacts = 128,
        CopyTranscription = 256,
        CopyDictation = 512,
        CopyCorrectionDictation = 1024,
        CopyWorkflowOverride = 2048,

        // Combinations
        CopyAllLists = CopyAssociates | CopySignatures | CopyTags | CopyDiscreteData,
        CopyAllAudio = CopyDictation | CopyCorrectionDictation,
        /// <summary>
        /// Header is every single flag except CopyTranscription: 4095 minus 256 gives 3839.
        /// </summary>
        Header = CopyBasicClassification | CopyDemographics | CopyAllLists | CopyPatient | CopyArtifacts | CopyAllAudio | CopyWorkflowOverride,
        /// <summary>
        /// Split is 1 + 512 + 1024 + 2048 = 3585.
        /// </summary>
        Split = CopyBasicClassification | CopyAllAudio | CopyWorkflowOverride,
        Dictation = CopyBasicClassification | CopyTags | CopyDictation | CopyCorrectionDictation,
        /// <summary>
        /// Default sets all twelve single flags, 1 through 2048, for a value of 4095.
        /// </summary>
        Default = CopyBasicClassification | CopyDemographics | CopyAllLists | CopyPatient | CopyArtifacts | CopyTranscription | CopyDictation | CopyCorrectionDictation | CopyWorkflowOverride
    }
}
