using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// A shot the computer may play: where the striker goes and which way it is shot, the piece
    /// it is meant to pocket and in which pocket, and the points where the shot's path hits a
    /// piece, traced back from the pocket: the first is nearest the pocket, and each goes on
    /// (outDir) toward the striker.
    /// </summary>
    public class AIShot
    {
        public AIShotType type;
        public Vector3 strikerPos;
        public Vector3 strikerDir;
        public float angle;
        public Coin coin;
        public Hole hole;
        public List<IntermediateHit> intermediateHits = new List<IntermediateHit>();
        /// <summary>Lower is easier: the cut angle and the distances together.</summary>
        public float cost;
    }

    public class IntermediateHit
    {
        public Vector3 point;
        public Vector3 outDir;
    }
}
