using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// One side of the board, where a player sits and places the striker.
    /// </summary>
    public class PlayerSide : MonoBehaviour
    {
        [System.NonSerialized]
        public BasePlayer player;

        /// <summary>How far the striker may move either way along the baseline.</summary>
        public float baselineHalfLength = 4.5f;

        public void Init(BasePlayer player)
        {
            this.player = player;
        }

        /// <summary>The point of the baseline nearest to position.</summary>
        public Vector3 GetStrikerPosition(Vector3 position)
        {
            float along = Mathf.Clamp(transform.InverseTransformPoint(position).x, -baselineHalfLength, baselineHalfLength);
            return transform.TransformPoint(new Vector3(along, 0, 0));
        }
    }
}
