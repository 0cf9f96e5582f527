using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace network
{
	/// <summary>
	/// Main window: plans the anchor's trajectory with one of the twelve planners.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// The planners' folders in trajectoryindex order, then the network model's scenario
		/// folder. All of them must exist before anything writes into them.
		/// </summary>
		internal static readonly string[] Folders={"SCAN","DOUBLE_SCAN","Hilbert_Curve","CIRCLES","S_CURVES","SPIRAL","LMAT","z_curve","SQUARE_SPIRAL","TGS","Hexagon","H_Curves","scenario"};

		private System.ComponentModel.IContainer components = null;
		internal System.Windows.Forms.Label nsensors_caption;
		internal System.Windows.Forms.TextBox nsensors;
		internal System.Windows.Forms.Label aspeed_caption;
		internal System.Windows.Forms.TextBox aspeed;
		internal System.Windows.Forms.Label NHR_caption;
		internal System.Windows.Forms.TextBox NHR;
		internal System.Windows.Forms.Label Resolution_caption;
		internal System.Windows.Forms.TextBox Resolution;
		internal System.Windows.Forms.Label curve_level_caption;
		internal System.Windows.Forms.TextBox curve_level;
		internal System.Windows.Forms.Label trajectory_caption;
		internal System.Windows.Forms.ComboBox trajectory;
		internal System.Windows.Forms.Button generate_Trajectory;
		internal System.Windows.Forms.Label Simulation_Duration_caption;
		internal System.Windows.Forms.TextBox Simulation_Duration;
		internal System.Windows.Forms.ProgressBar progress;
		internal System.Windows.Forms.Label output;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			foreach(string folder in Folders)
				Directory.CreateDirectory(folder);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.nsensors_caption = new System.Windows.Forms.Label();
			this.nsensors = new System.Windows.Forms.TextBox();
			this.aspeed_caption = new System.Windows.Forms.Label();
			this.aspeed = new System.Windows.Forms.TextBox();
			this.NHR_caption = new System.Windows.Forms.Label();
			this.NHR = new System.Windows.Forms.TextBox();
			this.Resolution_caption = new System.Windows.Forms.Label();
			this.Resolution = new System.Windows.Forms.TextBox();
			this.curve_level_caption = new System.Windows.Forms.Label();
			this.curve_level = new System.Windows.Forms.TextBox();
			this.trajectory_caption = new System.Windows.Forms.Label();
			this.trajectory = new System.Windows.Forms.ComboBox();
			this.generate_Trajectory = new System.Windows.Forms.Button();
			this.Simulation_Duration_caption = new System.Windows.Forms.Label();
			this.Simulation_Duration = new System.Windows.Forms.TextBox();
			this.progress = new System.Windows.Forms.ProgressBar();
			this.output = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// nsensors
			//
			this.nsensors_caption.Location = new System.Drawing.Point(12, 15);
			this.nsensors_caption.Size = new System.Drawing.Size(150, 20);
			this.nsensors_caption.Text = "Number of nodes";
			this.nsensors.Location = new System.Drawing.Point(170, 12);
			this.nsensors.Name = "nsensors";
			this.nsensors.Size = new System.Drawing.Size(140, 20);
			this.nsensors.Text = "20";
			//
			// aspeed
			//
			this.aspeed_caption.Location = new System.Drawing.Point(12, 45);
			this.aspeed_caption.Size = new System.Drawing.Size(150, 20);
			this.aspeed_caption.Text = "Anchor speed (m/s)";
			this.aspeed.Location = new System.Drawing.Point(170, 42);
			this.aspeed.Name = "aspeed";
			this.aspeed.Size = new System.Drawing.Size(140, 20);
			this.aspeed.Text = "5";
			//
			// NHR
			//
			this.NHR_caption.Location = new System.Drawing.Point(12, 75);
			this.NHR_caption.Size = new System.Drawing.Size(150, 20);
			this.NHR_caption.Text = "NHR";
			this.NHR.Location = new System.Drawing.Point(170, 72);
			this.NHR.Name = "NHR";
			this.NHR.Size = new System.Drawing.Size(140, 20);
			this.NHR.Text = "4";
			//
			// Resolution
			//
			this.Resolution_caption.Location = new System.Drawing.Point(12, 105);
			this.Resolution_caption.Size = new System.Drawing.Size(150, 20);
			this.Resolution_caption.Text = "Resolution (m)";
			this.Resolution.Location = new System.Drawing.Point(170, 102);
			this.Resolution.Name = "Resolution";
			this.Resolution.Size = new System.Drawing.Size(140, 20);
			this.Resolution.Text = "10";
			//
			// curve_level
			//
			this.curve_level_caption.Location = new System.Drawing.Point(12, 135);
			this.curve_level_caption.Size = new System.Drawing.Size(150, 20);
			this.curve_level_caption.Text = "Curve level";
			this.curve_level.Location = new System.Drawing.Point(170, 132);
			this.curve_level.Name = "curve_level";
			this.curve_level.Size = new System.Drawing.Size(140, 20);
			this.curve_level.Text = "2";
			//
			// trajectory
			//
			this.trajectory_caption.Location = new System.Drawing.Point(12, 165);
			this.trajectory_caption.Size = new System.Drawing.Size(150, 20);
			this.trajectory_caption.Text = "Trajectory";
			this.trajectory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.trajectory.Items.AddRange(new object[] {"SCAN","DOUBLE SCAN","HILBERT","CIRCLES","S-CURVES","SPIRAL","LMAT","Z-CURVE","SQUARE SPIRAL","TGS","HEXAGON","H-CURVES"});
			this.trajectory.Location = new System.Drawing.Point(170, 162);
			this.trajectory.Name = "trajectory";
			this.trajectory.Size = new System.Drawing.Size(140, 21);
			this.trajectory.SelectedIndex = 0;
			//
			// generate_Trajectory
			//
			this.generate_Trajectory.Location = new System.Drawing.Point(12, 195);
			this.generate_Trajectory.Name = "generate_Trajectory";
			this.generate_Trajectory.Size = new System.Drawing.Size(298, 25);
			this.generate_Trajectory.Text = "Generate Trajectory";
			this.generate_Trajectory.Click += new System.EventHandler(this.generate_Trajectory_Click);
			//
			// Simulation_Duration
			//
			this.Simulation_Duration_caption.Location = new System.Drawing.Point(12, 235);
			this.Simulation_Duration_caption.Size = new System.Drawing.Size(150, 20);
			this.Simulation_Duration_caption.Text = "Simulation duration (s)";
			this.Simulation_Duration.Location = new System.Drawing.Point(170, 232);
			this.Simulation_Duration.Name = "Simulation_Duration";
			this.Simulation_Duration.Size = new System.Drawing.Size(140, 20);
			//
			// progress
			//
			this.progress.Location = new System.Drawing.Point(12, 265);
			this.progress.Name = "progress";
			this.progress.Size = new System.Drawing.Size(298, 20);
			//
			// output
			//
			this.output.AutoSize = false;
			this.output.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.output.Location = new System.Drawing.Point(325, 12);
			this.output.Name = "output";
			this.output.Size = new System.Drawing.Size(360, 273);
			//
			// Form1
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(700, 300);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.nsensors_caption, this.nsensors, this.aspeed_caption, this.aspeed,
				this.NHR_caption, this.NHR, this.Resolution_caption, this.Resolution,
				this.curve_level_caption, this.curve_level, this.trajectory_caption, this.trajectory,
				this.generate_Trajectory, this.Simulation_Duration_caption, this.Simulation_Duration,
				this.progress, this.output});
			this.Name = "Form1";
			this.Text = "Mobile anchor trajectories and wireless sensor network";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Runs a new instance of the chosen planner: they keep their state in fields, so one
		/// instance serves one run.
		/// </summary>
		private void generate_Trajectory_Click(object sender, System.EventArgs e)
		{
			int n=int.Parse(nsensors.Text);
			int s=int.Parse(aspeed.Text);
			int nhr=int.Parse(NHR.Text);
			int R=int.Parse(Resolution.Text);
			int level=int.Parse(curve_level.Text);
			output.Text="";
			switch(trajectory.SelectedIndex)
			{
				case 0:
					new SCAN.SensorScanner().RunScan(n,s,nhr,R,output,progress,Simulation_Duration);
					break;
				case 1:
					new DOUBLE_SCAN.DoubleScanPlanner().double_scan(n,s,nhr,R,output,progress,Simulation_Duration);
					break;
				case 2:
					new Hilbert_Curve.HilbertCurveGenerator().hilbert_curve(n,s,level,R,output,progress,Simulation_Duration);
					break;
				case 3:
					new CIRCLES.SensorCircles().circles(n,s,nhr,R,output,progress,Simulation_Duration);
					break;
				case 4:
					new S_CURVES.SCurveGenerator().s_curves(n,s,nhr,R,output,progress,Simulation_Duration);
					break;
				case 5:
					new SPIRAL.SpiralSimulation().spiral(n,s,nhr,R,output,progress,Simulation_Duration);
					break;
				case 6:
					new LMAT.DeploymentSimulator().LMAT(n,s,nhr,R,output,progress,Simulation_Duration);
					break;
				case 7:
					new Z_CURVE.ZCurveGenerator().z_curve(n,s,level,R,output,progress,Simulation_Duration);
					break;
				case 8:
					new SQUARE_SPIRAL.SpiralPathGenerator().square_spiral(n,s,nhr,R,output,progress,Simulation_Duration);
					break;
				case 9:
					new SensorDeployment.TrajectoryGenerator().Generate(n,s,nhr,R,output,progress,Simulation_Duration);
					break;
				case 10:
					new Hexagon.HexagonPlanner().hexagon(n,s,level,R,output,progress,Simulation_Duration);
					break;
				case 11:
					new H_Curves.CurveSimulator().H_Curves(n,s,nhr,R,output,progress,Simulation_Duration);
					break;
			}
		}
	}
}
