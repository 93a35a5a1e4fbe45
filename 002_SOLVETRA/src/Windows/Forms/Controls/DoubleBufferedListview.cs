/*
 * A ListView that turns on double buffering in its constructor, so its painting is done off-screen
 * and flickers less.
 */
using System.Windows.Forms;

namespace SOLVETRA.Windows.Forms.Controls
{
    public class DoubleBufferedListview : ListView
    {
        private System.ComponentModel.IContainer components;

        public DoubleBufferedListview()
        {
                DoubleBuffered = true;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
