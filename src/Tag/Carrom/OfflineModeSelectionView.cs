/*
 * Lets players pick a carrom variant and edit names for an offline match, then starts it. ShowView
 * refreshes the variant highlight, forces the game type to one-versus-one, and fills the 1v1 name
 * fields and avatars from PlayerManager's offline profiles. Name edits are copied back into those
 * profiles on each end-edit and again on play.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class OfflineModeSelectionView : BaseView
    {
        public OfflineModeViewFx offlineModeViewFx;

        /// <summary>
        /// Lists for each game type run in parallel: index i of the fields, images and flags
        /// matches playerProfilesForOffline[i], so the profiles need at least as many entries as
        /// the fields.
        /// </summary>
        public System.Collections.Generic.List<InputField> inputFieldPlayerNames1v1;
        public System.Collections.Generic.List<InputField> inputFieldPlayerNames2v2;

        public System.Collections.Generic.List<Image> images1v1;
        public System.Collections.Generic.List<Image> images2v2;

        /// <summary>
        /// When a flag is true, the next change that leaves exactly one character upper-cases it;
        /// the flag is then cleared until the next end-edit.
        /// </summary>
        public System.Collections.Generic.List<bool> canAutoCorrectPlayerNames1v1;
        public System.Collections.Generic.List<bool> canAutoCorrectPlayerNames2v2;

        [Header("Game Mode")]
        public CanvasGroup[]          canvasGroupsGameMode;
        public AnimateScale[]         modeSelectLogo;
        /// <summary>
        /// Set by OnPlay and cleared only in ShowView.
        /// </summary>
        private bool                  isTransitionRunning;
        public override void ShowView()
        {
            // Passes the current game back into SetCarromGame only to refresh the button
            // highlight.
            SetCarromGame(GameManager.Instance.currentCarromGame);
            SetView();
            base.ShowView();
            offlineModeViewFx.ShowView();
            isTransitionRunning = false;
        }

        public override void HideView()
        {
            base.HideView();
        }

        /// <summary>
        /// Update runs only while the view's GameObject is active, so Escape (the Android back key
        /// in Unity) acts only while the view is shown.
        /// </summary>
        private void Update()
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                OnBack();
            }
        }

        private void SetView()
        {
            // Because the type is forced here, the conditionals below always pick the 1v1 lists in
            // this method.
            GameManager.Instance.gameType = GameType.OneVsOne;

            System.Collections.Generic.List<InputField> inputFields    = GameManager.Instance.gameType != GameType.OneVsOne ? inputFieldPlayerNames2v2 : inputFieldPlayerNames1v1;
            System.Collections.Generic.List<Image>      images         = GameManager.Instance.gameType != GameType.OneVsOne ? images2v2 : images1v1;
            for(int i = 0; i < inputFields.Count; ++i)
            {
                inputFields[i].text    = PlayerManager.Instance.playerProfilesForOffline[i].playerName;
                images[i].sprite       = PlayerManager.Instance.playerProfilesForOffline[i].sprite;
            }
        }

        private void SetPlayerNames()
        {
            System.Collections.Generic.List<InputField> inputFields = GameManager.Instance.gameType != GameType.OneVsOne ? inputFieldPlayerNames2v2 : inputFieldPlayerNames1v1;
            for(int i = 0; i < inputFields.Count; ++i)
            {
                // Copies the text back by index into the matching offline profile.
                PlayerManager.Instance.playerProfilesForOffline[i].playerName = inputFields[i].text;
            }
        }
        private void SetCarromGame(BaseCarromGame currentCarromGame)
        {
            GameManager.Instance.currentCarromGame = currentCarromGame;
            // BLACK_AND_WHITE highlights button 1 and every other variant highlights button 0, so
            // exactly two buttons are assumed.
            if(currentCarromGame.carromGame == CarromGame.BLACK_AND_WHITE)
            {
                ToggleGameModeButton(1);
            }
            else
            {
                ToggleGameModeButton(0);
            }
        }

        /// <summary>
        /// Index must be 0 or 1, since 1 - index addresses the other button. For index 1, button 1
        /// gets alpha 1 at scale 1 and button 0 gets alpha 0.5 at scale 0.85; logo 1 is enabled,
        /// and logo 0 is disabled and reset to scale 1.
        /// </summary>
        private void ToggleGameModeButton(int index)
        {
            canvasGroupsGameMode[index].alpha     = 1f;
            canvasGroupsGameMode[index].transform.localScale = Vector3.one;
            canvasGroupsGameMode[1 - index].alpha = .5f;
            canvasGroupsGameMode[1 - index].transform.localScale = Vector3.one * .85f;

            modeSelectLogo[index].isAnimating = false;

            modeSelectLogo[index].enabled     = true;
            modeSelectLogo[1 - index].enabled = false;
            modeSelectLogo[1 - index].transform.localScale = Vector3.one;
        }

        public void OnBack()
        {
            SoundManager.Instance.PlayButtonSFX();
            HideView();
            UIManager.Instance.mainView.ShowView();
        }
        public void OnPlay()
        {
            SoundManager.Instance.PlayButtonSFX();
            // Starts only when no start is already running; isTransitionRunning blocks repeated
            // taps until ShowView runs again.
            if(!isTransitionRunning)
            {
                isTransitionRunning = true;
                // Names are saved before the game starts so it reads the latest text even if no
                // end-edit fired.
                SetPlayerNames();
                GameManager.Instance.offlineGameMode.attemptType = AttemptType.NEW;
                GameManager.Instance.StartOfflineGame();
            }
        }
        
        public void OnInputFieldEndEdit(InputField inputField)
        {
            System.Collections.Generic.List<InputField> inputFields            = GameManager.Instance.gameType != GameType.OneVsOne ? inputFieldPlayerNames2v2 : inputFieldPlayerNames1v1;
            System.Collections.Generic.List<bool>       canAutoCorrectPlayerNames = GameManager.Instance.gameType != GameType.OneVsOne ? canAutoCorrectPlayerNames2v2 : canAutoCorrectPlayerNames1v1;
            // The field must belong to the current game type's list, because IndexOf returns -1
            // for any other field.
            int                                         index = inputFields.IndexOf(inputField);
            // An empty name becomes its 1-based position, so clearing the second field gives
            // "Player 2".
            if(inputField.text == string.Empty)
            {
                inputField.text = "Player " + (index + 1);
            }

            // Re-arms capitalisation, so retyping from empty capitalises the first letter again.
            canAutoCorrectPlayerNames[index] = true;
            SetPlayerNames();
        }

        public void OnInputFieldValueChange(InputField inputField)
        {
            System.Collections.Generic.List<InputField> inputFields            = GameManager.Instance.gameType != GameType.OneVsOne ? inputFieldPlayerNames2v2 : inputFieldPlayerNames1v1;
            System.Collections.Generic.List<bool>       canAutoCorrectPlayerNames = GameManager.Instance.gameType != GameType.OneVsOne ? canAutoCorrectPlayerNames2v2 : canAutoCorrectPlayerNames1v1;
            int                                         index = inputFields.IndexOf(inputField);
            // Typing "a" into an empty field gives "A". The flag is cleared before the assignment,
            // so a value-change callback raised by setting the text does nothing more.
            if(inputField.text.Length == 1 && canAutoCorrectPlayerNames[index])
            {
                canAutoCorrectPlayerNames[index] = false;
                inputField.text = inputField.text.ToUpper();
            }
        }

        /// <summary>
        /// Button handlers switch the variant and update the highlight at once; the choice takes
        /// effect when OnPlay starts the game.
        /// </summary>
        public void OnBlackAndWhite()
        {
            SetCarromGame(GameManager.Instance.blackAndWhiteCarromGame);
        }

        public void OnPointBased()
        {
            SetCarromGame(GameManager.Instance.pointBasedCarromGame);
        }
    }
}
