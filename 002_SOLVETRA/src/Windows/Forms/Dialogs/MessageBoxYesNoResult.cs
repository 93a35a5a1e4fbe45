/*
 * Pairs a name with a DialogResult. Public read-write properties let XmlSerializer fill it, and
 * the Serializable attribute allows binary serialization.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SOLVETRA.Windows.Forms.Dialogs
{
    [Serializable]
    public class MessageBoxYesNoResult
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private System.Windows.Forms.DialogResult dialogResult;
        public DialogResult DialogResult
        {
            get { return dialogResult; }
            set { dialogResult = value; }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances.
        /// </summary>
        public MessageBoxYesNoResult() { }

        public MessageBoxYesNoResult(string name, System.Windows.Forms.DialogResult dialogResult)
        {
            this.name = name;
            this.dialogResult = dialogResult;
        }
    }
}
