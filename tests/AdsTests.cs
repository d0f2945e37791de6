/*
 * Opens the watch-ad offer with a callback and taps yes, then expects the callback to report a
 * finished video and the offer to be hidden.
 */
using Tag.Carrom;
using Xunit;

namespace Carrom.Tests
{
    public class AdsTests
    {
        [Fact]
        public void WatchingTheOfferedVideoCompletesThroughTheSdkCallbackAndClosesTheOffer()
        {
            Game.Boot();
            bool? watched = null;
            Game.Find<WatchAdView>().ShowView(isComplete => watched = isComplete);

            Game.Tap("WatchAdView.OnYes");

            Assert.True(watched);
            Assert.False(Game.Find<WatchAdView>().gameObject.activeSelf);
        }
    }
}
