/*
 * Holds the player prefabs and profile lists, and creates players by type. Start waits until
 * DataManager exists, then gives each offline profile a numbered name and the default avatar.
 * GeneratePlayer instantiates the prefab that GetPlayer finds.
 */
namespace Tag.Carrom
{
    using UnityEngine;
    using System.Collections.Generic;
    using System.Collections;

    public class PlayerManager : MonoBehaviour
    {
        public static PlayerManager Instance;
        public BasePlayer[] prefabPlayers;
        public List<PlayerProfile> playerProfiles = new List<PlayerProfile>();
        public List<PlayerProfile> playerProfilesForOffline = new List<PlayerProfile>();
        public Striker prefabStriker;
        private void Awake()
        {
            Instance = this;
        }
        IEnumerator Start()
        {
            // Yields one frame per pass until DataManager has set its Instance, because the
            // default avatar is read from it.
            while (DataManager.Instance == null)
            {
                yield return 0;
            }
            for (int i = 0; i < playerProfilesForOffline.Count; i++)
            {
                // Names are one-based: index 0 becomes Player 1.
                playerProfilesForOffline[i].playerName = "Player " + (i + 1);
                playerProfilesForOffline[i].sprite = DataManager.Instance.avatarDefaultSprite;
            }
        }
        public BasePlayer GeneratePlayer(PlayerType type)
        {
            return Instantiate(GetPlayer(type));
        }
        /// <summary>
        /// Returns the first prefab in array order with a matching type, or null when none matches.
        /// </summary>
        private BasePlayer GetPlayer(PlayerType type)
        {
            for (int i = 0; i < prefabPlayers.Length; i++)
            {
                if (prefabPlayers[i].type == type)
                    return prefabPlayers[i];
            }
            return null;
        }
    }
}
