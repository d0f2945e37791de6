/*
 * Fills and shows a friend's statistics popup. The caller passes the friend's data and the picture
 * it has already loaded. Init writes the name, level and per-mode counts, then the base view is
 * shown. Every count is read for the carrom game currently set on the black-and-white game, from
 * the userData that Friend.SetData parsed.
 */
using UnityEngine;
using UnityEngine.UI;
using Tag.Carrom;

public class FriendStatsticsView : BaseView
{
    [Header("Profile")]
    public Text textFriendName;
    public Text textFriendLevel;
    public RawImage imageFriendPicture;

    [Header("VsOnline")]
    public Text textVsOnlineGamePlayed;
    public Text textVsOnlineGameWon;
    public Text textVsOnlineGameWinStreak;

    [Header("VsComputer")]
    public Text textVsComputerGamePlayed;
    public Text textVsComputerGameWon;
    public Text textVsComputerGameWinStreak;

    [Header("LocalMultiplayer")]
    public Text textLocalMultiplayerGamePlayed;

    public FriendStatusData friendStatsticsData;

    public void ShowView(FriendStatusData friendStatsticsData, Texture profilePicture)
    {
        this.friendStatsticsData = friendStatsticsData;
        imageFriendPicture.texture = profilePicture;
        // Labels are filled before base.ShowView, so the panel never appears showing the previous
        // friend's values.
        Init();
        base.ShowView();
    }

    public void OnClose()
    {
        HideView();
    }

    private void Init()
    {
        textFriendName.text = friendStatsticsData.playerName;
        textFriendLevel.text = friendStatsticsData.level.ToString();
        SetVsOnlineModeData(GameManager.Instance.blackAndWhiteCarromGame.carromGame);
        SetVsComputerModeData(GameManager.Instance.blackAndWhiteCarromGame.carromGame);
        SetLocalMultiplayerModeData(GameManager.Instance.blackAndWhiteCarromGame.carromGame);
    }

    /// <summary>
    /// Reads games played, games won and win streak from the online stats for the given game,
    /// calling GetData once per label.
    /// </summary>
    private void SetVsOnlineModeData(CarromGame carromGame)
    {
        textVsOnlineGamePlayed.text = friendStatsticsData.userData.statistics.onlineGamesStatistics.GetData(carromGame).gamePlayed + "";
        textVsOnlineGameWon.text = friendStatsticsData.userData.statistics.onlineGamesStatistics.GetData(carromGame).gameWon + "";
        textVsOnlineGameWinStreak.text = friendStatsticsData.userData.statistics.onlineGamesStatistics.GetData(carromGame).winStreak + "";
    }

    private void SetVsComputerModeData(CarromGame carromGame)
    {
        textVsComputerGamePlayed.text = friendStatsticsData.userData.statistics.computerGamesStatistics.GetData(carromGame).gamePlayed + "";
        textVsComputerGameWon.text = friendStatsticsData.userData.statistics.computerGamesStatistics.GetData(carromGame).gameWon + "";
        textVsComputerGameWinStreak.text = friendStatsticsData.userData.statistics.computerGamesStatistics.GetData(carromGame).winStreak + "";
    }

    /// <summary>
    /// Local multiplayer shows only a games-played count.
    /// </summary>
    private void SetLocalMultiplayerModeData(CarromGame carromGame)
    {
        textLocalMultiplayerGamePlayed.text = friendStatsticsData.userData.statistics.offlineGamesStatistics.GetData(carromGame).gamePlayed + "";
    }
}
