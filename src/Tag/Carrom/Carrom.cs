using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The board with its four pockets, the four sides the players sit at, and the pieces: the
    /// king in the centre and GameManager.coinCount white and as many black around it (pieces
    /// beyond those stay off the board). When it is ready it starts the game chosen. A piece given
    /// back (a due or a foul) returns to the centre.
    /// </summary>
    public class Carrom : MonoBehaviour
    {
        public static Carrom Instance;

        /// <summary>Half the playing area's width, in board units; the pockets sit in its corners.</summary>
        public float halfSize = 7f;
        public float coinRadius = 0.3f;

        public List<Coin> allCoins = new List<Coin>();
        /// <summary>Bottom left, top left, top right, bottom right.</summary>
        public List<Hole> holes = new List<Hole>();
        /// <summary>From the front (the near side) round: front, right, back, left.</summary>
        public List<PlayerSide> sides = new List<PlayerSide>();

        private void Awake()
        {
            Instance = this;
            for (int i = 0; i < holes.Count; i++)
            {
                holes[i].holeType = new[] { CarromHoleType.BOTTOM_LEFT, CarromHoleType.TOP_LEFT, CarromHoleType.TOP_RIGHT, CarromHoleType.BOTTOM_RIGHT }[i];
                holes[i].transform.localPosition = Quaternion.Euler(0, 90 * i, 0) * new Vector3(-halfSize, 0, -halfSize);
            }
            for (int i = 0; i < sides.Count; i++)
            {
                // Each side is turned to face the centre.
                sides[i].transform.localEulerAngles = new Vector3(0, -90 * i, 0);
                sides[i].transform.localPosition = sides[i].transform.localRotation * new Vector3(0, 0, -halfSize * 0.8f);
            }
            int count = GameManager.Instance.coinCount;
            allCoins[0].type = CoinType.KING;
            allCoins[0].transform.localPosition = Vector3.zero;
            for (int i = 1; i < allCoins.Count; i++)
            {
                // White and black alternate on rings around the king.
                allCoins[i].type = i % 2 == 1 ? CoinType.WHITE : CoinType.BLACK;
                allCoins[i].transform.localPosition = Quaternion.Euler(0, 360f * i / (count * 2), 0) * Vector3.forward * coinRadius * (2 + (i - 1) / 6);
                allCoins[i].gameObject.SetActive(i <= count * 2);
            }
            allCoins.RemoveAll(c => !c.gameObject.activeSelf);
        }

        private void Start()
        {
            GameManager.Instance.currentCarromGame.StartGame();
        }

        /// <summary>The pieces still on the board.</summary>
        public List<Coin> GetCoinsOnBoard()
        {
            return allCoins.FindAll(c => c.gameObject.activeSelf);
        }

        public void StartCoinShineEffect(CoinType coinType)
        {
            foreach (Coin coin in allCoins)
                coin.SetShine(coin.type == coinType);
        }

        public void StopCoinShineEffect()
        {
            foreach (Coin coin in allCoins)
                coin.SetShine(false);
        }

        /// <summary>Puts a piece back on the board at the centre.</summary>
        public void AddCoin(Coin coin, BasePlayer player)
        {
            coin.transform.localPosition = Vector3.zero;
            coin.gameObject.SetActive(true);
        }
    }
}
