namespace Tag.Carrom
{
    /// <summary>
    /// Any piece may be pocketed by anyone: a white scores 20, a black 10 and the king 50.
    /// Pocketing the striker is a foul that gives back a piece, a black first. When the board is
    /// empty the team with more points wins.
    /// </summary>
    public class PointBasedCarromGame : BaseCarromGame
    {
        public int whitePoints = 20;
        public int blackPoints = 10;
        public int kingPoints = 50;

        protected override bool SettleTurn(BasePlayer player)
        {
            foreach (Coin coin in pocketedCoins)
                player.AddCoin(coin);
            if (isStrikerPocketed)
                PayFoul(player, true);
            foreach (PlayerTeam team in GameManager.Instance.currentGameMode.teams)
                team.score = GetScore(team);
            return pocketedCoins.Count > 0 && !isStrikerPocketed;
        }

        protected override PlayerTeam GetWinner(BasePlayer player)
        {
            if (Carrom.Instance.GetCoinsOnBoard().Count > 0)
                return null;
            PlayerTeam team = player.team;
            PlayerTeam opponent = GameManager.Instance.currentGameMode.GetOpponentTeam(team);
            return opponent.score > team.score ? opponent : team;
        }

        private int GetScore(PlayerTeam team)
        {
            int score = 0;
            foreach (Coin coin in team.coins)
                score += coin.type == CoinType.WHITE ? whitePoints : coin.type == CoinType.BLACK ? blackPoints : kingPoints;
            return score;
        }
    }
}
