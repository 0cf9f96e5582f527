/*
 * Empty Windows Forms window titled Form1 with font-based scaling; InitializeComponent creates its
 * components container, which Dispose releases only when disposing is true.
 */
using System.ComponentModel; using System.Drawing;
using System.Windows.Forms;
namespace CIRCLES { public class Form1 : System.Windows.Forms.Form {private System.ComponentModel.IContainer components = null;
public Form1() {InitializeComponent();}
protected override void Dispose (bool disposing) { if (disposing && (components != null)) { components.Dispose(); }
base.Dispose (disposing);}
private void InitializeComponent()
{this.components = new System.ComponentModel.Container();this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;this.Text = "Form1";}}}
