using System.Collections.Generic;

namespace Tag.Carrom
{
    /// <summary>
    /// The volumes of the striker and coin hits played (SoundManager records each hit loud enough
    /// to be heard), in the order they were played.
    /// </summary>
    public class SoundData
    {
        public List<float> strikerVolumes = new List<float>();
        public List<float> coinVolumes = new List<float>();

        public void AddStrikerVolume(float volume)
        {
            strikerVolumes.Add(volume);
        }

        public void AddCoinVolume(float volume)
        {
            coinVolumes.Add(volume);
        }
    }
}
