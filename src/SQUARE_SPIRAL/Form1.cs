/*
 * Windows Forms window with no controls of its own; the constructor builds it through
 * InitializeComponent, and Dispose releases the component container when disposing.
 */
using System.Windows.Forms;

namespace SQUARE_SPIRAL
{
    public class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "Form1";
        }
    }
}
