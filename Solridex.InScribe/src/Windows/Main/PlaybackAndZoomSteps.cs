using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The steps of the dictation's playback rate and volume and of the editor's zoom. The rate
    /// and volume stay within the bounds that enable their commands (slower above half speed,
    /// faster below double speed, softer above a tenth, louder below full volume), whatever value
    /// a step starts from or a command's parameter gives; the zoom steps go through the levels the
    /// zoom list offers.
    /// </summary>
    public static class PlaybackAndZoomSteps
    {
        public const decimal MinimumPlaybackRate = 0.5m;
        public const decimal MaximumPlaybackRate = 2.0m;
        public const decimal NormalPlaybackRate = 1.0m;
        public const decimal PlaybackRateStep = 0.1m;

        public const decimal MinimumVolume = 0.1m;
        public const decimal MaximumVolume = 1.0m;
        public const decimal VolumeStep = 0.1m;

        public static decimal IncreasePlaybackRate(decimal playbackRate)
        {
            return ClampPlaybackRate(playbackRate + PlaybackRateStep);
        }

        public static decimal DecreasePlaybackRate(decimal playbackRate)
        {
            return ClampPlaybackRate(playbackRate - PlaybackRateStep);
        }

        public static decimal IncreaseVolume(decimal volume)
        {
            return ClampVolume(volume + VolumeStep);
        }

        public static decimal DecreaseVolume(decimal volume)
        {
            return ClampVolume(volume - VolumeStep);
        }

        public static decimal ClampPlaybackRate(decimal playbackRate)
        {
            return Math.Min(MaximumPlaybackRate, Math.Max(MinimumPlaybackRate, playbackRate));
        }

        public static decimal ClampVolume(decimal volume)
        {
            return Math.Min(MaximumVolume, Math.Max(MinimumVolume, volume));
        }

        /// <summary>
        /// A command parameter as a number: a slider's double, a decimal, an integer or text in
        /// the invariant culture. Null or anything else gives false.
        /// </summary>
        public static bool TryGetNumber(object parameter, out decimal number)
        {
            number = 0m;
            if (parameter == null)
            {
                return false;
            }

            try
            {
                number = Convert.ToDecimal(parameter, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException)
            {
                return false;
            }
        }

        /// <summary>
        /// The next larger level of the list; the level kept when the list has none.
        /// </summary>
        public static double GetLargerZoomLevel(IEnumerable<double> zoomLevels, double zoomLevel)
        {
            return zoomLevels.Where(i => i > zoomLevel).DefaultIfEmpty(zoomLevel).Min();
        }

        /// <summary>
        /// The next smaller level of the list; the level kept when the list has none.
        /// </summary>
        public static double GetSmallerZoomLevel(IEnumerable<double> zoomLevels, double zoomLevel)
        {
            return zoomLevels.Where(i => i < zoomLevel).DefaultIfEmpty(zoomLevel).Max();
        }
    }
}
