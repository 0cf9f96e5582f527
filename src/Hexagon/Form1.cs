using System.Windows.Forms;

namespace Hexagon
{
  public partial class Form1 : Form
  {
    /// <summary>
    /// Builds the form's controls, as set out in the designer file.
    /// </summary>
    public Form1()
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
    }
  }
}
