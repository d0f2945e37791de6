/*
 * Default emote setup for a player: six equipped emote ids and an owned count for each id.
 */
using System.Collections.Generic;

namespace Tag.Carrom
{

    public class EmotesPrefsData
    {
        public List<int> currentEmotes = new List<int>();
        public List<OwnedEmotesPrefsData> ownedEmotes = new List<OwnedEmotesPrefsData>();
        /// <summary>
        /// Replaces currentEmotes with ids 0 to 5 but appends to ownedEmotes, so calling it twice
        /// leaves twelve owned entries, two per id, each with count 10.
        /// </summary>
        public void Init()
        {
            currentEmotes = new List<int>() { 0, 1, 2, 3, 4, 5 };
            ownedEmotes.Add(new OwnedEmotesPrefsData() { id = 0, count = 10 });
            ownedEmotes.Add(new OwnedEmotesPrefsData() { id = 1, count = 10 });
            ownedEmotes.Add(new OwnedEmotesPrefsData() { id = 2, count = 10 });
            ownedEmotes.Add(new OwnedEmotesPrefsData() { id = 3, count = 10 });
            ownedEmotes.Add(new OwnedEmotesPrefsData() { id = 4, count = 10 });
            ownedEmotes.Add(new OwnedEmotesPrefsData() { id = 5, count = 10 });
        }
    }
    public class OwnedEmotesPrefsData
    {
        public int id;
        public int count;
    }
}
