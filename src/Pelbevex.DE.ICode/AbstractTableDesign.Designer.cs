using System.Windows.Forms;

namespace Pelbevex.DE.ICode {
    public partial class AbstractTableDesign : UserControl {
        private System.ComponentModel.IContainer components;
        protected ImageList tableDesignControlImageList;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

    }
}
