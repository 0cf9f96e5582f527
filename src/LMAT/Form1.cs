/*
 * A Windows Forms window with no controls of its own; its constructor creates the designer
 * container and sets the caption.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LMAT
{
    public class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base form
        /// release its resources.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
    }
}
