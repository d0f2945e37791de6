using System.Collections.Generic;

namespace Tag.Carrom
{
    /// <summary>
    /// Each team pockets its own colour. The king, once pocketed, must be covered by pocketing
    /// an own coin in the same or the next shot, or it goes back to the board. Pocketing the
    /// striker is a foul. A team wins with all its coins and the king covered.
    /// </summary>
    public class BlackAndWhiteCarromGame : BaseCarromGame
    {
        protected override bool SettleTurn(BasePlayer player)
        {
            PlayerTeam team = player.team;
            PlayerTeam opponent = GameManager.Instance.currentGameMode.GetOpponentTeam(team);
            List<Coin> own = pocketedCoins.FindAll(c => c.type == team.coinType);
            List<Coin> others = pocketedCoins.FindAll(c => c.type == opponent.coinType);
            Coin king = pocketedCoins.Find(c => c.type == CoinType.KING);

            foreach (Coin coin in own)
                player.AddCoin(coin);
            foreach (Coin coin in others)
                opponent.players[0].AddCoin(coin);

            if (king != null)
            {
                king.Deactivate();
                team.coins.Add(king);
                player.isCoveringQueen = true;
            }
            if (player.isCoveringQueen)
            {
                if (own.Count > 0 && !isStrikerPocketed)
                {
                    team.isKingCoverDoneByTeam = true;
                    player.isCoveringQueen = false;
                }
                else if (king == null || isStrikerPocketed)
                {
                    // The cover failed: the king goes back to the centre.
                    Coin pocketedKing = team.coins.Find(c => c.type == CoinType.KING);
                    team.coins.Remove(pocketedKing);
                    Carrom.Instance.AddCoin(pocketedKing, player);
                    player.isCoveringQueen = false;
                }
            }

            if (isStrikerPocketed)
            {
                PayFoul(player, false);
                return false;
            }
            return own.Count > 0 || king != null;
        }

        protected override PlayerTeam GetWinner(BasePlayer player)
        {
            BaseGameMode gameMode = GameManager.Instance.currentGameMode;
            PlayerTeam team = player.team;
            PlayerTeam opponent = gameMode.GetOpponentTeam(team);
            bool isKingCoverDone = team.isKingCoverDoneByTeam || opponent.isKingCoverDoneByTeam;
            if (team.IsLoose(isKingCoverDone, true))
                return opponent;
            if (team.IsWin(isKingCoverDone, true))
                return team;
            if (opponent.IsWin(isKingCoverDone, false))
                return opponent;
            return null;
        }
    }
}
