// Stands in for the Adobe Flash Player ActiveX control (AxShockwaveFlashObjects.AxShockwaveFlash,
// the interop wrapper of Flash.ocx), which can't be had here. It plays no movie: it loads the
// movie file and answers the host as the ICM hand-replayer movie does. Once a movie is loaded it
// calls back "initialised", after "addHand" it calls back "handLoaded", other calls ("toggleRemote")
// change nothing. Its Text is the last hand's XML (addHand's last argument), which it paints, so a screen shows
// which hand was sent; it draws no table.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace AxShockwaveFlashObjects
{
    /// <summary>
    /// Arguments of FlashCall: the ExternalInterface request the movie sends to its host.
    /// </summary>
    public class _IShockwaveFlashEvents_FlashCallEvent
    {
        public string request;

        public _IShockwaveFlashEvents_FlashCallEvent(string request)
        {
            this.request = request;
        }
    }

    public delegate void _IShockwaveFlashEvents_FlashCallEventHandler(object sender, _IShockwaveFlashEvents_FlashCallEvent e);

    public class AxShockwaveFlash : Control
    {
        private string wmode = "Window";
        private int readyState = 0;

        public AxShockwaveFlash()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// A call from the movie to its host (ExternalInterface.call).
        /// </summary>
        public event _IShockwaveFlashEvents_FlashCallEventHandler FlashCall;

        /// <summary>
        /// The variables handed to the movie, as name=value pairs joined by "&amp;".
        /// </summary>
        public string FlashVars { get; set; } = string.Empty;

        /// <summary>
        /// "Window", "Opaque" or "Transparent"; transparent lets the parent show through.
        /// </summary>
        public string WMode
        {
            get { return wmode; }
            set
            {
                wmode = value;
                BackColor = string.Equals(value, "transparent", StringComparison.OrdinalIgnoreCase) ? Color.Transparent : SystemColors.Control;
            }
        }

        /// <summary>
        /// 0 while no movie is loaded, 4 once it is.
        /// </summary>
        public int ReadyState
        {
            get { return readyState; }
        }

        /// <summary>
        /// Loads a movie file; a missing file leaves the player without a movie.
        /// </summary>
        public void LoadMovie(int layer, string url)
        {
            readyState = File.Exists(url) ? 4 : 0;
            if (readyState == 4)
            {
                CallHost("initialised");
            }
        }

        /// <summary>
        /// Calls a function of the movie with an ExternalInterface request
        /// (&lt;invoke name="..."&gt;&lt;arguments&gt;...&lt;/arguments&gt;&lt;/invoke&gt;) and returns its answer.
        /// </summary>
        public string CallFunction(string request)
        {
            if (readyState != 4)
            {
                throw new InvalidOperationException("No movie is loaded.");
            }
            XmlDocument document = new XmlDocument();
            document.LoadXml(request);
            XmlNodeList arguments = document.DocumentElement.SelectNodes("arguments/*");
            if (document.DocumentElement.GetAttribute("name") == "addHand")
            {
                if (arguments.Count > 0)
                {
                    Text = arguments[arguments.Count - 1].InnerText;
                    Invalidate();
                }
                CallHost("handLoaded");
            }
            return "<undefined/>";
        }

        private void CallHost(string name)
        {
            FlashCall?.Invoke(this, new _IShockwaveFlashEvents_FlashCallEvent("<invoke name=\"" + name + "\" returntype=\"xml\"><arguments></arguments></invoke>"));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
        }
    }
}
