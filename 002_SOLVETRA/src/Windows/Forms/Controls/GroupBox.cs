/*
 * Group box whose Text setter skips the assignment when the new text equals the current one.
 */
namespace SOLVETRA.Windows.Forms.Controls
{
    public class GroupBox : System.Windows.Forms.GroupBox
    {
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if ( base.Text != value )
                    base.Text = value;
            }
        }
    }
}
