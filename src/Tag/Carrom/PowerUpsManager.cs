/*
 * Holds the scene's power-up components and, at start, loads their stored counts from DataManager.
 */
using UnityEngine;

namespace Tag.Carrom
{
    public class PowerUpsManager : MonoBehaviour
    {
        public static PowerUpsManager Instance;
        [Header("Power Up References")]
        public UndoPowerUp undoPowerUp;
        public BigTrajectoryPowerUp bigTrajectoryPowerUp;
        public PlusMovesPowerUp plusMovesPowerUp;
        public PlusSecondsPowerUp plusSecondsPowerUp;

        private void Awake()
        {
            Instance = this;
        }
        // Start is called before the first frame update
        void Start()
        {
            // Only the undo and big-trajectory counts are loaded from levelModeData here;
            // plus-moves and plus-seconds keep whatever values they already had.
            undoPowerUp.numberOfPowerUps = DataManager.Instance.levelModeData.undoPowerUp;
            bigTrajectoryPowerUp.numberOfPowerUps = DataManager.Instance.levelModeData.bigTrajectoryPowerup;
        }
    }
}
