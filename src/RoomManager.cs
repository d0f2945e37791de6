/*
 * Loads the room list from the server, attaches locally configured sprites and colours to each
 * room by its position, and picks an AI behaviour profile for the current room. GetRoomData stores
 * a callback and starts the APIManager coroutine. OnGetRoomDataComplete then either fills rooms
 * and goes through SetSprites, which reports true, or shows a message and reports false. The
 * current* fields hold the active look and are set either by SetDefaultSprite or by
 * RoomDataModel.SetCurrentRoomSettings.
 */
using System;
using System.Collections.Generic;
using Tag.Carrom;
using UnityEngine;
public class RoomManager : MonoBehaviour
{
    public static RoomManager Instance;

    public List<RoomDataModel> rooms;
    [Header("Default Sprites")]
    public Sprite defalutCarromSprite;
    public Sprite defaultGameplayBackgroundSprite;
    public Color defaultGameplayBackgroundColor;
    public Sprite defaultCarromDropShadowSprite;

    [Header("Room wise Sprites")]
    public Sprite[] roomSprites;
    public Sprite[] carromSrites;
    public Sprite[] gameplayBackgroundSprites;
    public Color[] gameplayBackgroundColor;
    public Sprite[] carromDropShadowSprites;

    [Header("Room wise AI Difficulty")]
    public List<RoomDifficultyForAI> roomDifficultyForAI;

    public Sprite currentCarromSprite;
    public Sprite currentGameplayBackgroundSprite;
    public Color currentGameplayBackgroundColor;
    public Sprite currentCarromDropShadowSprite;
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Callback from the latest GetRoomData call. A second call before the response arrives
    /// replaces it, and while it is null the outcome is not reported to anyone.
    /// </summary>
    Action<bool> action;
    public void GetRoomData(Action<bool> action)
    {
        this.action = action;
        StartCoroutine(APIManager.Instance.GetRooms(OnGetRoomDataComplete));
    }
    public Tag.Carrom.BehaviourProfileMode GetBehaviourProfileModeOfAIAccordingToAI()
    {
        // Rooms are matched by name against GameManager's current room; with no match the index
        // stays 0, so the first room's difficulty settings are used.
        int roomIndex = 0;
        for (int i = 0; i < rooms.Count; i++)
        {
            if (rooms[i].name == GameManager.Instance.roomDetail.name)
            {
                roomIndex = i;
                break;
            }
        }
        return roomDifficultyForAI[roomIndex].GetBehaviourProfileModeOfAI();
    }
    public void SetDefaultSprite()
    {
        currentCarromSprite = defalutCarromSprite;
        currentGameplayBackgroundSprite = defaultGameplayBackgroundSprite;
        currentGameplayBackgroundColor = defaultGameplayBackgroundColor;
        currentCarromDropShadowSprite = defaultCarromDropShadowSprite;
    }
    void OnGetRoomDataComplete(Tag.Carrom.RoomModel roomModel)
    {
        if (roomModel != null)
        {
            if (roomModel.response.status)
            {
                rooms = roomModel.data;
                SetSprites();
            }
            else
            {
                Tag.Carrom.PopUp.Instance.messageView.ShowView(roomModel.response.message, null);
                if (action != null)
                {
                    action(false);
                }
            }
        }
        else
        {
            Tag.Carrom.PopUp.Instance.messageView.ShowView("Something went Wrong Please Try Again Later", null);
            if (action != null)
            {
                action(false);
            }
        }
    }
    void SetSprites()
    {
        for (int i = 0; i < rooms.Count; i++)
        {
            rooms[i].spriteRoom = roomSprites[i];
            rooms[i].spriteCarrom = carromSrites[i];
            rooms[i].spriteGameplayBg = gameplayBackgroundSprites[i];
            rooms[i].colorGameplayBg = gameplayBackgroundColor[i];
            rooms[i].spriteCarromDropShadow = carromDropShadowSprites[i];
        }
        if (action != null)
        {
            action(true);
        }
    }
}
[Serializable]
public class RoomDifficultyForAI
{
    public List<AIDifficulty> possibleAIGenerationInRoom;
    public Tag.Carrom.BehaviourProfileMode defaultBehaviourProfileMode;
    public Tag.Carrom.BehaviourProfileMode GetBehaviourProfileModeOfAI()
    {
        // The int overload of Random.Range excludes the max, so the roll is 0 to 100. Weights are
        // summed in list order and the first entry whose running total reaches the roll wins: with
        // weights 30, 50, 20, a roll of 45 passes 30 and stops at 80 on the second entry. A roll
        // of 0 always picks the first entry, and a roll above the total weight falls through to
        // defaultBehaviourProfileMode.
        int possibility = UnityEngine.Random.Range(0, 101);
        int lastCompareValue = 0;
        for (int i = 0; i < possibleAIGenerationInRoom.Count; i++)
        {
            lastCompareValue += possibleAIGenerationInRoom[i].possibilityOfAIDifficulty;
            if (possibility <= lastCompareValue)
            {
                return possibleAIGenerationInRoom[i].behaviourProfileMode;
            }
        }
        return defaultBehaviourProfileMode;
    }
}
