/*
 * A DevExpress LabelControl whose constructor sets an 8.25-point bold Verdana font; Dispose
 * releases the components container when one exists.
 */
using DevExpress.XtraEditors;

namespace SOLVETRA.Windows.Forms.Controls {
	public class LabelVerdanaBold : LabelControl {
		private System.ComponentModel.IContainer components;

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public LabelVerdanaBold() {
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold,
				System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		}
	}
}
