/*
 * Serializable bundle of turn-end results: game over, turn change and the delay before the next
 * turn starts.
 */
namespace Tag.Carrom
{
    [System.Serializable]
    public struct NextTurnData
    {
        public bool isGameOver;
        public bool isChangeTurn;
        public float startTurnDelay;
    }
}
