/*
 * Fixed English status texts of the options window, set once by their initializers.
 */
namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// Status texts of the options window's functions.
    /// </summary>
    public class OptionsWindowStrings
    {
        public string BenchmarkKBCredentialsUpdatedFunctionSuccessStatusMessage { get; } = "Benchmark KB credentials updated.";

        /// <summary>
        /// Active is the prompt while the pedal is being configured and Failed its error; this
        /// class holds no success text for the pedal.
        /// </summary>
        public string ConfigurePedalFunctionStatusMessageActive { get; } = "Press each pedal as asked to configure the foot pedal.";

        public string ConfigurePedalFunctionStatusMessageFailed { get; } = "Unable to configure the foot pedal.";

        public string OpenBenchmarkKBWebsiteFunctionFailedStatusMessage { get; } = "Unable to open the Benchmark KB website.";
    }
}
