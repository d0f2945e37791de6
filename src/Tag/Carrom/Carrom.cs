using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The board with its pieces. A piece given back (a due or a foul) returns to the centre.
    /// </summary>
    public class Carrom : MonoBehaviour
    {
        public static Carrom Instance;

        public List<Coin> allCoins = new List<Coin>();
        public CoinType shiningCoinType;
        public bool isShining;

        private void Awake()
        {
            Instance = this;
        }

        public void StartCoinShineEffect(CoinType coinType)
        {
            shiningCoinType = coinType;
            isShining = true;
        }

        public void StopCoinShineEffect()
        {
            isShining = false;
        }

        public void AddCoin(Coin coin, BasePlayer player)
        {
            coin.transform.position = transform.position;
            coin.gameObject.SetActive(true);
        }
    }
}
