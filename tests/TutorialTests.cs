/*
 * Tests step the tutorial and the loading and popup animations of the booted game, mostly through
 * Game.Tap with a target and arguments, and call components directly where a test must pass
 * objects such as a collider. Progress is read from which objects are active and from transforms,
 * colors and textures after Engine runs a set number of frames. One test builds its own
 * CrossSquareLoading grid in code so the animation's reach over every row and tile can be checked
 * on a known layout.
 */
using Tag.Carrom;
using UnityEngine;
using Xunit;

namespace Carrom.Tests
{
    public class TutorialTests
    {
        /// <summary>What the physics engine hands a trigger: the collider of an object with this tag.</summary>
        private static Collider Tagged(string tag)
        {
            // The tag is set in the initializer before the Collider is added, so a trigger sees it
            // on the collider's own object.
            var go = new GameObject(tag) { tag = tag };
            return go.AddComponent<Collider>();
        }

        [Fact]
        public void TheFirstLoginPlaysTheTutorialToTheTopRightPocketAndTheNextLoginSkipsIt()
        {
            string phone = Game.Boot();
            Game.Tap("LoginView.OnGuest");
            SlingShotTutorial_Manager tutorial = Game.Find<SlingShotTutorial_Manager>();
            Assert.True(tutorial.welcomeBoard.gameObject.activeSelf);

            Game.Tap("SlingShotTutorial_Manager.ContinueStep2");
            Assert.False(tutorial.welcomeBoard.gameObject.activeSelf);
            Game.Tap("SlingShotTutorial_Manager.Step3");
            Assert.True(tutorial.coin.activeSelf);
            // Tapping the trigger with RightTop must bring up the finish board and set step4.
            Game.Tap("Colling.OnTriggerEnter RightTop");
            Assert.True(tutorial.finishBoard.gameObject.activeSelf);
            Assert.True(tutorial.step4);

            Game.Tap("SlingShotTutorial_Manager.PlayGame");
            Assert.True(Game.IsShown<MainView>());
            // Relaunching the same phone must go straight to the main view with no tutorial
            // manager at all.
            Game.Boot(phone);
            Assert.True(Game.IsShown<MainView>());
            Assert.Null(Game.Find<SlingShotTutorial_Manager>());
        }

        [Fact]
        public void TheOnBoardGuideSweepsTheAimAndPocketingThePieceShowsTheFinalStep()
        {
            Game.Boot();
            Game.Tap("LoginView.OnGuest");
            TutorialTrajectory guide = Game.Find<TutorialTrajectory>();

            // Sweeping from 0 to 90 for 20 frames must move the striker's trajectory angle off 0
            // without passing 90.
            guide.StartTrajectoryGuide(0, 90);
            Engine.RunFrames(20);
            float angle = guide._striker.trajectory.angle;
            Assert.InRange(angle, 1, 90);
            guide.StopCoroutineTrajectoryGuide();

            // The piece reaches DetectCoin's trigger by message, as from physics; it must be
            // hidden, the pocket flag and final step set, and the pocket guide effect stopped.
            Collider piece = Tagged("Coin");
            Game.Find<DetectCoin>().SendMessage("OnTriggerEnter", piece);
            Assert.False(piece.gameObject.activeSelf);
            Assert.True(FinalTutorialManager._instance.isCoinPocket);
            Assert.True(FinalTutorialManager._instance.finalStep.gameObject.activeSelf);
            Assert.False(FinalTutorialManager._instance.effectPocketGuide.isPlaying);
        }

        [Fact]
        public void TheLoadingAnimationsRunToTheirEnd()
        {
            Game.Boot();
            AlphaLoaderView alpha = Game.Find<AlphaLoaderView>();
            Game.Tap("AlphaLoaderView.StartAnimation");
            Assert.True(alpha.characterParent.activeSelf);
            // Every tile must end fully opaque, compared to two decimal places.
            Assert.All(alpha.alphaSprites, tile => Assert.Equal(1f, tile.color.a, 2));
            Game.Tap("AlphaLoaderView.ReverseAnimation");
            Assert.False(alpha.gameObject.activeSelf);

            CrossSquareLoading cross = Game.Find<CrossSquareLoading>();
            Game.Tap("CrossSquareLoading.StartLoadAnimation");
            Assert.True(cross.gameObject.activeSelf);
            Assert.All(cross.rowsObject, row => Assert.Equal(Vector3.one, row.transform.GetChild(0).localScale));
            Game.Tap("CrossSquareLoading.StartReverseLoadAnimation");

            // The grid stays inactive while the component is added and filled, so Unity's Awake
            // and OnEnable run only once the curves and two rows of four Image tiles exist.
            var grid = new GameObject("Wide grid");
            grid.SetActive(false);
            CrossSquareLoading wide = grid.AddComponent<CrossSquareLoading>();
            wide.scaleCurve = wide.colorCurve = wide.rotateCurve = AnimationCurve.Linear(0, 0, 1, 1);
            wide.rowsObject = new[] { new GameObject("Row 1"), new GameObject("Row 2") };
            foreach (GameObject row in wide.rowsObject)
                for (int i = 0; i < 4; i++)
                    new GameObject("Tile", typeof(UnityEngine.UI.Image)).transform.SetParent(row.transform);
            grid.SetActive(true);
            wide.StartLoadAnimation();
            Engine.RunFrames(120);
            // After 120 frames the last tile, index 3, and the first tile of every row must be at
            // full scale.
            Assert.All(wide.rowsObject, row => Assert.Equal(Vector3.one, row.transform.GetChild(3).localScale));
            Assert.All(wide.rowsObject, row => Assert.Equal(Vector3.one, row.transform.GetChild(0).localScale));
            wide.StartReverseLoadAnimation();
            Engine.RunFrames(120);
            // Reversing for 120 frames must bring tile 1 of each row back to zero scale.
            Assert.All(wide.rowsObject, row => Assert.Equal(Vector3.zero, row.transform.GetChild(1).localScale));

            CustomLoading custom = Game.Find<CustomLoading>();
            Game.Tap("CustomLoading.StartLoadInAnimation true");
            Assert.Equal(1f, custom.loadingImage.alpha);
            Assert.All(custom.alphaSprites, tile => Assert.NotNull(tile.texture));
            // The first capture's texture is kept to see what a second capture does to it.
            Texture captured = custom.alphaSprites[0].texture;
            Game.Tap("CustomLoading.StartLoadInAnimation true");
            // Unity's overloaded == is true for a destroyed object, so this checks the new capture
            // destroyed the old texture, which Assert.Null would miss since the reference itself
            // is not null.
            Assert.True(captured == null);
            Game.Tap("CustomLoading.StartLoadOutAnimation");
            Assert.Equal(0f, custom.loadingImage.alpha);

            RotationAnimation rotation = Game.Find<RotationAnimation>();
            // The rotation runs from 0 to 90 degrees on z, and the object is turned off and on
            // before frames are stepped.
            Game.Tap("RotationAnimation.SetRotation 0,0,0 0,0,90");
            rotation.gameObject.SetActive(false);
            rotation.gameObject.SetActive(true);
            Engine.RunFrames(30);
            // After 30 frames z must lie strictly between the ends; after 40 more it must sit at
            // 90 to one decimal place.
            Assert.InRange(rotation.transform.eulerAngles.z, 1, 89);
            Engine.RunFrames(40);
            Assert.Equal(90f, rotation.transform.eulerAngles.z, 1);
        }

        [Fact]
        public void TheGameplayMessageHidesItselfAfterItsTime()
        {
            Game.Boot();
            PopupGameplayMassage message = Game.Find<PopupGameplayMassage>();
            message.ShowView("Your turn");
            Assert.True(message.gameObject.activeSelf);
            // RunUntil's result is not asserted because the last check covers it, and the text
            // must stay set after the popup hides.
            Engine.RunUntil(() => !message.gameObject.activeSelf, 5);
            Assert.Equal("Your turn", message.textMassage.text);
            Assert.False(message.gameObject.activeSelf);
        }
    }
}
