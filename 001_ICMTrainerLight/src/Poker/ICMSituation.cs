using System.Collections.Generic;

namespace Poker
{
    /// <summary>
    /// One push/fold decision of a lesson, as XmlSerializer reads it from lections/&lt;n&gt;/&lt;k&gt;.xml.
    /// Seats run from the first to act to the big blind, so the last two are SB and BB.
    /// </summary>
    public class ICMSituation
    {
        /// <summary>
        /// The hero's choices. Push also stands for calling an all-in.
        /// </summary>
        public enum Action
        {
            Fold,
            Push
        }

        /// <summary>
        /// Chips each seat has behind, after its bet.
        /// </summary>
        public List<double> PlayerStacks { get; set; } = new List<double>();

        /// <summary>
        /// Chips each seat has put in before the hero acts: a blind, a call or an all-in, 0 for a fold.
        /// </summary>
        public List<double> PlayerBets { get; set; } = new List<double>();

        public double Ante { get; set; }

        public double SmallBlind { get; set; }

        public double BigBlind { get; set; }

        /// <summary>
        /// Index of the hero's seat in PlayerStacks.
        /// </summary>
        public int HeroIndex { get; set; }

        /// <summary>
        /// Two cards, each a rank and a lowercase suit, e.g. "AhKd".
        /// </summary>
        public string HeroCards { get; set; }

        /// <summary>
        /// The hands to go all-in with, e.g. "22+, A2s+, K9o+" or "Any two".
        /// </summary>
        public string HeroPushRange { get; set; }

        /// <summary>
        /// Push exactly when HeroCards lie in HeroPushRange.
        /// </summary>
        public Action CorrectAction { get; set; }
    }
}
