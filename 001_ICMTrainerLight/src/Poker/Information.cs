using System.Collections.Generic;

using GamePositions = Poker.Player.GamePositions;
using PlayerAction = Poker.Player.PlayerAction;

namespace Poker
{
    /// <summary>
    /// One hand as the replayer table shows it: the table setup and the flow of actions.
    /// </summary>
    public class Information
    {
        public enum GamePhases
        {
            Preflop,
            Flop,
            Turn,
            River
        }

        /// <summary>
        /// Game types of the replayer table; the trainer deals I2.
        /// </summary>
        public enum GameTypes
        {
            I2
        }

        /// <summary>
        /// Blinds, bets, button and players of a table.
        /// </summary>
        public class GameSetup
        {
            public decimal Ante { get; set; }

            public decimal BigBlind { get; set; }

            public decimal SmallBlind { get; set; }

            public decimal BigBet { get; set; }

            public decimal SmallBet { get; set; }

            public GameTypes GameType { get; set; }

            /// <summary>
            /// Seat of the button.
            /// </summary>
            public int Button { get; set; }

            public Dictionary<string, GamePlayerInfo> PlayerDictionary { get; } = new Dictionary<string, GamePlayerInfo>();

            /// <summary>
            /// The player whose PlayerName is name, whatever its key, or null.
            /// </summary>
            public GamePlayerInfo GetPlayer(string name)
            {
                foreach (GamePlayerInfo player in PlayerDictionary.Values)
                {
                    if (player.PlayerName == name)
                    {
                        return player;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A seated player.
        /// </summary>
        public class GamePlayerInfo
        {
            public GamePlayerInfo(string name, int seat, decimal stack)
            {
                PlayerName = name;
                Seat = seat;
                Stack = stack;
            }

            public string PlayerName { get; set; }

            /// <summary>
            /// Seat number, from 1.
            /// </summary>
            public int Seat { get; set; }

            /// <summary>
            /// Chips before the hand.
            /// </summary>
            public decimal Stack { get; set; }

            public GamePositions PlayerPosition { get; set; }

            public bool IsMainPlayer { get; set; }

            public string FirstHoleCard { get; set; }

            public string SecondHoleCard { get; set; }
        }

        /// <summary>
        /// The first item of a game flow: the setup the hand starts from.
        /// </summary>
        public class GameFlowItemSetupAction : GameSetup
        {
            /// <summary>
            /// Opens the game flow of information.
            /// </summary>
            public GameFlowItemSetupAction(Information information)
            {
                information.GameFlow.Insert(0, this);
            }
        }

        /// <summary>
        /// One action of a player.
        /// </summary>
        public class GameFlowItemPlayerAction
        {
            public GameFlowItemPlayerAction(GamePhases phase, string playerName, PlayerAction action, decimal amount)
            {
                Phase = phase;
                PlayerName = playerName;
                Action = action;
                Amount = amount;
            }

            public GamePhases Phase { get; set; }

            public string PlayerName { get; set; }

            public PlayerAction Action { get; set; }

            public decimal Amount { get; set; }
        }

        public GameSetup Setup { get; } = new GameSetup();

        /// <summary>
        /// The hand in order: a GameFlowItemSetupAction, then GameFlowItemPlayerAction items.
        /// </summary>
        public List<object> GameFlow { get; } = new List<object>();
    }
}
