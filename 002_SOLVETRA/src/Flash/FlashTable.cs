using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using AxShockwaveFlashObjects;
using DevExpress.XtraEditors;

using SOLVETRA.Debug;

namespace SOLVETRA.Flash
{
    /// <summary>
    /// The hand replayer table: hosts the Flash Player control that plays the replayer movie and
    /// talks to the movie through ExternalInterface calls.
    /// </summary>
    public class FlashTable : XtraUserControl
    {
        /// <summary>
        /// One argument of a call into the movie: its ExternalInterface type ("string", "number")
        /// and its value.
        /// </summary>
        public class CallParameter
        {
            public CallParameter(string type, string value)
            {
                Type = type;
                Value = value;
            }

            public string Type { get; set; }

            public string Value { get; set; }
        }

        private AxShockwaveFlash flashPlayer = null;
        private bool isFlashInitialised = false;

        /// <summary>
        /// The movie is loaded and ready for calls.
        /// </summary>
        public event EventHandler<EventArgs> Initialised;

        /// <summary>
        /// The movie shows the hand of the last "addHand".
        /// </summary>
        public event EventHandler<EventArgs> HandLoaded;

        public FlashTable()
        {
            try
            {
                flashPlayer = new AxShockwaveFlash();
                flashPlayer.Name = "flashPlayer";
                flashPlayer.Dock = DockStyle.Fill;
                flashPlayer.ForeColor = Color.White;
                flashPlayer.FlashCall += new _IShockwaveFlashEvents_FlashCallEventHandler(flashPlayer_FlashCall);
                Controls.Add(flashPlayer);
                isFlashInitialised = true;
            }
            catch (Exception exception)
            {
                // Without a player the table stays empty; IsFlashInitialised tells the host.
                Log.Write(exception);
            }
        }

        /// <summary>
        /// True when the Flash Player control could be created.
        /// </summary>
        public bool IsFlashInitialised
        {
            get { return isFlashInitialised; }
        }

        public void MakeBackgroundTransparent()
        {
            flashPlayer.WMode = "transparent";
        }

        /// <summary>
        /// Loads the movie and hands it the background image (a file beside the movie) and the
        /// scale. Returns whether the movie loaded; it raises Initialised when it is ready.
        /// </summary>
        public bool Init(string moviePath, string backgroundImage, string scale)
        {
            try
            {
                flashPlayer.FlashVars = "background=" + Uri.EscapeDataString(backgroundImage) + "&scale=" + Uri.EscapeDataString(scale);
                flashPlayer.LoadMovie(0, moviePath);
                return flashPlayer.ReadyState == 4;
            }
            catch (Exception exception)
            {
                Log.Write(exception);
                return false;
            }
        }

        /// <summary>
        /// Calls a function of the movie, e.g. "addHand" with the hand's name and XML, and returns
        /// the movie's answer.
        /// </summary>
        public string CallFlashFunction(string name, List<CallParameter> parameters)
        {
            StringBuilder request = new StringBuilder();
            request.AppendFormat("<invoke name=\"{0}\" returntype=\"xml\"><arguments>", SecurityElement.Escape(name));
            foreach (CallParameter parameter in parameters)
            {
                request.AppendFormat("<{0}>{1}</{0}>", parameter.Type, SecurityElement.Escape(parameter.Value));
            }
            request.Append("</arguments></invoke>");
            return flashPlayer.CallFunction(request.ToString());
        }

        /// <summary>
        /// Calls from the movie: "initialised" once it is loaded, "handLoaded" after "addHand".
        /// </summary>
        private void flashPlayer_FlashCall(object sender, _IShockwaveFlashEvents_FlashCallEvent e)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(e.request);
            string name = document.DocumentElement.GetAttribute("name");
            if (name == "initialised")
            {
                Initialised?.Invoke(this, EventArgs.Empty);
            }
            else if (name == "handLoaded")
            {
                HandLoaded?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
