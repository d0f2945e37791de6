/*
 * Handles the Wi-Fi host or join menu. OnHost and OnJoin take the same path: button sound, a check
 * for at least 10 coins, then hiding the top bar and showing the finding-opponent view. Finally
 * they ask NetworkManager's network to create or join a game. OnEnterToLobby receives the result
 * and handles failure. OnReadyToLoadGameplayScene puts the opponent's name and sprite into the
 * finding-opponent view.
 */
using System;
using UnityEngine;

namespace Tag.Carrom
{
    public class WifiHostOrJoinView : BaseView
    {
        public void IncreaseScale(GameObject obj)
        {
            obj.transform.localScale = Vector3.one * 1.1f;
        }
        public void DecreaseScale(GameObject obj)
        {
            obj.transform.localScale = Vector3.one * 1;
        }

        public void OnReadyToLoadGameplayScene()
        {
            var opponentPlayerData = NetworkManager.Instance.GetOpponentPlayerData();
            // ShowOppoentPlayer returns the Image that receives the opponent's sprite.
            UnityEngine.UI.Image opponentPlayerImage = UIManager.Instance.findingOppoentView.ShowOppoentPlayer(opponentPlayerData.playerName);
            opponentPlayerImage.sprite = opponentPlayerData.sprite;
        }

        bool HasEnoughCoin()
        {
            // Only checks the balance: 10 coins pass, 9 show the message and block; nothing is
            // deducted here.
            if (DataManager.Instance.playerData.coins >= 10)
                return true;

            PopUp.Instance.messageView.ShowView("Not Enough Coin.", null);
            return false;
        }

        void OnEnterToLobby(bool isSuccess)
        {
            // Success needs no action; only failure closes the finding-opponent view and shows the
            // network's lastError.
            if (isSuccess)
            {
                return;
            }

            //Something went wrong!
            UIManager.Instance.findingOppoentView.HideView();
            PopUp.Instance.messageView.ShowView(NetworkManager.Instance.network.lastError, null);
        }


        public void OnHost()
        {
            SoundManager.Instance.PlayButtonSFX();
            if (!HasEnoughCoin())
                return;

            UIManager.Instance.topBarView.HideView();
            UIManager.Instance.findingOppoentView.ShowView();
            // Random.Range with ints excludes the maximum, so room names run from "Carrom1" to
            // "Carrom99".
            NetworkManager.Instance.network.OnCreateGame("Carrom" + UnityEngine.Random.Range(1, 100), OnEnterToLobby);
        }
        public void OnJoin()
        {
            SoundManager.Instance.PlayButtonSFX();
            if (!HasEnoughCoin())
                return;
            UIManager.Instance.topBarView.HideView();
            UIManager.Instance.findingOppoentView.ShowView();
            NetworkManager.Instance.network.OnJoinGame(OnEnterToLobby);
        }
        public void OnBack()
        {
            SoundManager.Instance.PlayButtonSFX();
            HideView();
            UIManager.Instance.mainView.ShowView();
        }

        public void OnHelp()
        {
            SoundManager.Instance.PlayButtonSFX();
            PopUp.Instance.helpViewWiFiHotSpot.ShowView();
        }
    }
}
