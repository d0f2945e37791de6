using UnityEngine;
using Xunit;

namespace Carrom.Tests
{
    public class BootTests
    {
        [Fact]
        public void TapStartsTheLoadingAnimationThroughItsCoroutines()
        {
            Game.Boot();
            var loading = Game.Find<CustomLoading>();
            Assert.NotNull(loading);

            Game.Tap("CustomLoading.StartLoadInAnimation true");

            Assert.True(loading.loadingImage.gameObject.activeSelf);
            Assert.Equal(1f, loading.loadingImage.alpha);
            Assert.Equal(Vector3.one, loading.mainContent.transform.localScale);
        }
    }
}
