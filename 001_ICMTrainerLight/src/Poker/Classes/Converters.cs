using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;

namespace Poker.Classes
{
    /// <summary>
    /// Converts hands to the formats of the hand replayer.
    /// </summary>
    public static class Converters
    {
        /// <summary>
        /// The hand as the replayer's XML: &lt;hand&gt;, the setup with its players, then the
        /// game flow. It always ends in "&lt;/gameflow&gt;&lt;/hand&gt;".
        /// </summary>
        public static string ToXML(Information information)
        {
            StringBuilder xml = new StringBuilder("<hand>");
            AppendSetup(xml, "setup", information.Setup);
            xml.Append(">");
            foreach (Information.GamePlayerInfo player in information.Setup.PlayerDictionary.Values.OrderBy(p => p.Seat))
            {
                xml.AppendFormat(CultureInfo.InvariantCulture, "<player name=\"{0}\" seat=\"{1}\" stack=\"{2}\" position=\"{3}\"", Escape(player.PlayerName), player.Seat, player.Stack, player.PlayerPosition);
                if (player.IsMainPlayer)
                {
                    xml.AppendFormat(" hero=\"true\" cards=\"{0} {1}\"", Escape(player.FirstHoleCard), Escape(player.SecondHoleCard));
                }
                xml.Append(" />");
            }
            xml.Append("</setup><gameflow>");
            foreach (object item in information.GameFlow)
            {
                if (item is Information.GameFlowItemSetupAction setupAction)
                {
                    AppendSetup(xml, "setupaction", setupAction);
                    xml.AppendFormat(" players=\"{0}\" />", setupAction.PlayerDictionary.Count);
                }
                else if (item is Information.GameFlowItemPlayerAction action)
                {
                    xml.AppendFormat(CultureInfo.InvariantCulture, "<action phase=\"{0}\" player=\"{1}\" type=\"{2}\" amount=\"{3}\" />", action.Phase, Escape(action.PlayerName), action.Action, action.Amount);
                }
            }
            xml.Append("</gameflow></hand>");
            return xml.ToString();
        }

        /// <summary>
        /// Appends the start of an element holding the setup's fields; the caller ends the tag.
        /// </summary>
        private static void AppendSetup(StringBuilder xml, string element, Information.GameSetup setup)
        {
            xml.AppendFormat(CultureInfo.InvariantCulture, "<{0} gametype=\"{1}\" ante=\"{2}\" smallblind=\"{3}\" bigblind=\"{4}\" smallbet=\"{5}\" bigbet=\"{6}\" button=\"{7}\"", element, setup.GameType, setup.Ante, setup.SmallBlind, setup.BigBlind, setup.SmallBet, setup.BigBet, setup.Button);
        }

        private static string Escape(string text)
        {
            return SecurityElement.Escape(text ?? "");
        }
    }
}
