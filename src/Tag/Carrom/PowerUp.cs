using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>A power-up of the level mode and how many of it the player holds.</summary>
    public class PowerUp : MonoBehaviour
    {
        public int numberOfPowerUps;

        public virtual void AddPowerUps(int count)
        {
            numberOfPowerUps += count;
        }
    }
}
