namespace Poker
{
    /// <summary>
    /// A player at the table: the seat positions and actions the hand replayer knows.
    /// </summary>
    public class Player
    {
        public enum GamePositions
        {
            Unidentified,
            BigBlind,
            SmallBlind,
            Button,
            Cutoff,
            Middleposition1,
            Middleposition2,
            Middleposition3,
            UTG,
            UTG1,
            UTG2
        }

        public enum PlayerAction
        {
            PostSmallBlind,
            PostBigBlind,
            Call,
            Raise,
            Fold
        }
    }
}
