using System.Linq;
using Solridex.InScribe.Windows.Main;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The rules the dictation and view commands step by: the playback rate and volume within the
    /// bounds that enable their commands, and the zoom through the levels of the zoom list.
    /// </summary>
    public class DictationHandlerTests
    {
        [Fact]
        public void ThePlaybackRateStepsStayBetweenHalfAndDoubleSpeed()
        {
            Assert.Equal(1.1m, PlaybackAndZoomSteps.IncreasePlaybackRate(1.0m));
            Assert.Equal(0.9m, PlaybackAndZoomSteps.DecreasePlaybackRate(1.0m));
            // A step that would pass a bound stops on it, and a set rate is brought within them.
            Assert.Equal(2.0m, PlaybackAndZoomSteps.IncreasePlaybackRate(1.95m));
            Assert.Equal(0.5m, PlaybackAndZoomSteps.DecreasePlaybackRate(0.55m));
            Assert.Equal(0.5m, PlaybackAndZoomSteps.DecreasePlaybackRate(0m));
            Assert.Equal(2.0m, PlaybackAndZoomSteps.ClampPlaybackRate(3m));
        }

        [Fact]
        public void TheVolumeStepsStayBetweenATenthAndFullVolume()
        {
            Assert.Equal(0.9m, PlaybackAndZoomSteps.DecreaseVolume(1.0m));
            Assert.Equal(1.0m, PlaybackAndZoomSteps.IncreaseVolume(0.95m));
            Assert.Equal(0.1m, PlaybackAndZoomSteps.DecreaseVolume(0.15m));
            Assert.Equal(0.1m, PlaybackAndZoomSteps.ClampVolume(0m));
        }

        [Fact]
        public void TheZoomStepsGoThroughTheZoomListsLevelsAndStopAtItsEnds()
        {
            var levels = ViewModelFactory.CreateZoomLevelList().Select(i => i.Value).ToList();

            Assert.Equal(1.25, PlaybackAndZoomSteps.GetLargerZoomLevel(levels, 1.0));
            Assert.Equal(1.0, PlaybackAndZoomSteps.GetSmallerZoomLevel(levels, 1.25));
            // A level between the list's goes to its neighbour.
            Assert.Equal(1.25, PlaybackAndZoomSteps.GetLargerZoomLevel(levels, 1.1));
            Assert.Equal(4.0, PlaybackAndZoomSteps.GetLargerZoomLevel(levels, 4.0));
            Assert.Equal(0.1, PlaybackAndZoomSteps.GetSmallerZoomLevel(levels, 0.1));
        }
    }
}
