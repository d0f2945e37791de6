using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>Turns the gameplay screen so it faces the player whose turn it is.</summary>
    public class GameplayOriantation : MonoBehaviour
    {
        public Transform[] rotatingParts;

        public void ChangeOriantation(Vector3 eulerAngles)
        {
            for (int i = 0; i < rotatingParts.Length; i++)
                rotatingParts[i].localEulerAngles = eulerAngles;
        }
    }
}
