using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Finds the computer's shots from the board as it stands: for each piece it may pocket (its
    /// team's colour, or any piece in point-based play) and each pocket, the striker is placed on
    /// the baseline and aimed at the point where it must touch the piece to send it to the
    /// pocket. The shots come easiest first.
    /// </summary>
    public class AimBot : MonoBehaviour
    {
        public AIPlayer player;
        /// <summary>Beyond this cut angle a piece cannot be sent to the pocket straight.</summary>
        public float maxCutAngle = 70f;
        public float directCutAngle = 45f;
        public List<AIShot> aiShots = new List<AIShot>();

        public void StartCalculation(Action onCalculated)
        {
            aiShots.Clear();
            BaseCarromGame game = GameManager.Instance.currentCarromGame;
            foreach (Coin coin in Carrom.Instance.GetCoinsOnBoard())
            {
                if (game.carromGame == CarromGame.BLACK_AND_WHITE && coin.type != player.team.coinType && !(coin.type == CoinType.KING && player.team.coins.Count > 0))
                    continue;
                foreach (Hole hole in Carrom.Instance.holes)
                {
                    AIShot shot = GetShot(coin, hole);
                    if (shot != null)
                        aiShots.Add(shot);
                }
            }
            if (aiShots.Count == 0)
                aiShots.Add(GetHitAnyShot());
            aiShots.Sort((a, b) => a.cost.CompareTo(b.cost));
            onCalculated();
        }

        private AIShot GetShot(Coin coin, Hole hole)
        {
            float touch = Carrom.Instance.coinRadius * 2;
            Vector3 coinToHole = hole.transform.position - coin.transform.position;
            coinToHole.y = 0;
            Vector3 contact = coin.transform.position - coinToHole.normalized * touch;
            Vector3 strikerPos = player.side.GetStrikerPosition(contact);
            Vector3 strikerDir = contact - strikerPos;
            strikerDir.y = 0;
            // The piece must lie ahead of the striker, within what a cut can send to the pocket.
            if (Vector3.Dot(strikerDir, player.side.transform.forward) <= 0)
                return null;
            float cut = Vector3.Angle(strikerDir, coinToHole);
            if (cut > maxCutAngle)
                return null;
            AIShot shot = new AIShot
            {
                type = cut <= directCutAngle ? AIShotType.DIRECT_POCKET : AIShotType.NEARLY_POSSIBLE_DIRECT_POCKET,
                strikerPos = strikerPos,
                strikerDir = strikerDir.normalized,
                coin = coin,
                hole = hole,
                cost = cut + strikerDir.magnitude + coinToHole.magnitude
            };
            // Traced back from the pocket: the path leaves the contact point toward the striker.
            shot.intermediateHits.Add(new IntermediateHit { point = contact, outDir = -shot.strikerDir });
            return shot;
        }

        /// <summary>With no pocket in reach, the striker goes straight at the nearest piece ahead.</summary>
        private AIShot GetHitAnyShot()
        {
            Vector3 strikerPos = player.side.transform.position;
            Coin nearest = null;
            foreach (Coin coin in Carrom.Instance.GetCoinsOnBoard())
            {
                if (nearest == null || Vector3.Distance(coin.transform.position, strikerPos) < Vector3.Distance(nearest.transform.position, strikerPos))
                    nearest = coin;
            }
            Hole hole = Carrom.Instance.holes[0];
            Vector3 target = nearest != null ? nearest.transform.position : Carrom.Instance.transform.position;
            strikerPos = player.side.GetStrikerPosition(target);
            AIShot shot = new AIShot
            {
                type = AIShotType.JUST_HIT_MY_COIN,
                strikerPos = strikerPos,
                strikerDir = (target - strikerPos).normalized,
                coin = nearest,
                hole = hole,
                cost = float.MaxValue
            };
            shot.intermediateHits.Add(new IntermediateHit { point = target, outDir = -shot.strikerDir });
            return shot;
        }
    }
}
