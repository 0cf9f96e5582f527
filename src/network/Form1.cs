/*
 * Reads its settings from text boxes, runs one of twelve trajectory planners, then builds a
 * network model and plays it back one round per second. The planner is chosen by the trajectory
 * combo's SelectedIndex, and the same index later picks the output folder from Folders. The combo
 * items, the switch cases and the order of Folders must therefore stay aligned. A run starts a
 * background thread that moves the anchor and a one-second timer whose ticks read net and the slot
 * counter, which run_Simulation_Click resets. A trajectory should be generated before the
 * simulation runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace network
{
	/// <summary>
	/// Main window: plans the anchor's trajectory with one of the twelve planners, then runs the
	/// network simulation while the anchor follows it.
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
		internal System.Windows.Forms.RadioButton generate_Scenario;
		internal System.Windows.Forms.RadioButton read_Scenario;
		internal System.Windows.Forms.Label sensor_model_caption;
		internal System.Windows.Forms.ComboBox sensor_model;
		internal System.Windows.Forms.Label propagation_model_caption;
		internal System.Windows.Forms.ComboBox propagation_model;
		internal System.Windows.Forms.Label mobility_model_caption;
		internal System.Windows.Forms.ComboBox mobility_model;
		internal System.Windows.Forms.Button run_Simulation;
		internal System.Windows.Forms.ProgressBar progress;
		internal System.Windows.Forms.Label output;
		internal System.Windows.Forms.Timer timer;
		/// <summary>
		/// Set only by run_Simulation_Click; every timer tick reads it, so the timer must not start
		/// before it exists.
		/// </summary>
		internal NetworkModel.WirelessSensorNetwork net;
		/// <summary>
		/// The second of the round that the next tick runs.
		/// </summary>
		private int slot;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// CreateDirectory does nothing when the folder already exists, so a restart keeps
			// earlier output. The paths are relative, so the folders land in the working
			// directory.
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
			this.generate_Scenario = new System.Windows.Forms.RadioButton();
			this.read_Scenario = new System.Windows.Forms.RadioButton();
			this.sensor_model_caption = new System.Windows.Forms.Label();
			this.sensor_model = new System.Windows.Forms.ComboBox();
			this.propagation_model_caption = new System.Windows.Forms.Label();
			this.propagation_model = new System.Windows.Forms.ComboBox();
			this.mobility_model_caption = new System.Windows.Forms.Label();
			this.mobility_model = new System.Windows.Forms.ComboBox();
			this.run_Simulation = new System.Windows.Forms.Button();
			this.progress = new System.Windows.Forms.ProgressBar();
			this.output = new System.Windows.Forms.Label();
			this.timer = new System.Windows.Forms.Timer(this.components);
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
			// generate_Scenario, read_Scenario
			//
			this.generate_Scenario.Checked = true;
			this.generate_Scenario.Location = new System.Drawing.Point(12, 262);
			this.generate_Scenario.Name = "generate_Scenario";
			this.generate_Scenario.Size = new System.Drawing.Size(150, 20);
			this.generate_Scenario.Text = "Generate scenario";
			this.read_Scenario.Location = new System.Drawing.Point(170, 262);
			this.read_Scenario.Name = "read_Scenario";
			this.read_Scenario.Size = new System.Drawing.Size(140, 20);
			this.read_Scenario.Text = "Read scenario";
			//
			// sensor_model
			//
			this.sensor_model_caption.Location = new System.Drawing.Point(12, 295);
			this.sensor_model_caption.Size = new System.Drawing.Size(150, 20);
			this.sensor_model_caption.Text = "Sensor model";
			this.sensor_model.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sensor_model.Items.AddRange(new object[] {"Mica2 (914 MHz)","MicaZ (2.4 GHz)"});
			this.sensor_model.Location = new System.Drawing.Point(170, 292);
			this.sensor_model.Name = "sensor_model";
			this.sensor_model.Size = new System.Drawing.Size(140, 21);
			this.sensor_model.SelectedIndex = 0;
			//
			// propagation_model
			//
			this.propagation_model_caption.Location = new System.Drawing.Point(12, 325);
			this.propagation_model_caption.Size = new System.Drawing.Size(150, 20);
			this.propagation_model_caption.Text = "Propagation model";
			this.propagation_model.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.propagation_model.Items.AddRange(new object[] {"Two Ray Ground","Shadowing"});
			this.propagation_model.Location = new System.Drawing.Point(170, 322);
			this.propagation_model.Name = "propagation_model";
			this.propagation_model.Size = new System.Drawing.Size(140, 21);
			this.propagation_model.SelectedIndex = 0;
			//
			// mobility_model
			//
			this.mobility_model_caption.Location = new System.Drawing.Point(12, 355);
			this.mobility_model_caption.Size = new System.Drawing.Size(150, 20);
			this.mobility_model_caption.Text = "Mobility model";
			this.mobility_model.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mobility_model.Items.AddRange(new object[] {"Trajectory","Random Direction"});
			this.mobility_model.Location = new System.Drawing.Point(170, 352);
			this.mobility_model.Name = "mobility_model";
			this.mobility_model.Size = new System.Drawing.Size(140, 21);
			this.mobility_model.SelectedIndex = 0;
			//
			// run_Simulation
			//
			this.run_Simulation.Location = new System.Drawing.Point(12, 385);
			this.run_Simulation.Name = "run_Simulation";
			this.run_Simulation.Size = new System.Drawing.Size(298, 25);
			this.run_Simulation.Text = "Run Simulation";
			this.run_Simulation.Click += new System.EventHandler(this.run_Simulation_Click);
			//
			// progress
			//
			this.progress.Location = new System.Drawing.Point(12, 420);
			this.progress.Name = "progress";
			this.progress.Size = new System.Drawing.Size(298, 20);
			//
			// output
			//
			this.output.AutoSize = false;
			this.output.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.output.Location = new System.Drawing.Point(325, 12);
			this.output.Name = "output";
			this.output.Size = new System.Drawing.Size(360, 428);
			//
			// timer
			//
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			//
			// Form1
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(700, 455);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.nsensors_caption, this.nsensors, this.aspeed_caption, this.aspeed,
				this.NHR_caption, this.NHR, this.Resolution_caption, this.Resolution,
				this.curve_level_caption, this.curve_level, this.trajectory_caption, this.trajectory,
				this.generate_Trajectory, this.Simulation_Duration_caption, this.Simulation_Duration,
				this.generate_Scenario, this.read_Scenario, this.sensor_model_caption, this.sensor_model,
				this.propagation_model_caption, this.propagation_model, this.mobility_model_caption,
				this.mobility_model, this.run_Simulation,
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
			// int.Parse throws FormatException on empty or non-numeric text. Nothing here catches
			// it, so bad input stops the handler before output is cleared or any planner runs.
			int n=int.Parse(nsensors.Text);
			int s=int.Parse(aspeed.Text);
			int nhr=int.Parse(NHR.Text);
			int R=int.Parse(Resolution.Text);
			int level=int.Parse(curve_level.Text);
			output.Text="";
			// The case number is the item's position in the trajectory combo. Hilbert, Z-curve and
			// Hexagon receive curve_level in the third argument where the others receive NHR.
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

		/// <summary>
		/// Builds the network and starts its simulation thread, which moves the anchor once a
		/// second; the timer runs one round of the network each second beside it. The chosen
		/// trajectory must have been generated first, since the anchor reads its files.
		/// </summary>
		private void run_Simulation_Click(object sender, System.EventArgs e)
		{
			// Simulation_Duration has no default text, so it must hold a number before this runs
			// or int.Parse throws.
			int duration=int.Parse(Simulation_Duration.Text);
			net=new NetworkModel.WirelessSensorNetwork(int.Parse(nsensors.Text),500,500,50,50,int.Parse(aspeed.Text),duration,trajectory.SelectedIndex,int.Parse(NHR.Text),int.Parse(Resolution.Text),int.Parse(curve_level.Text),generate_Scenario.Checked,read_Scenario.Checked);
			net.mobility_model_index=mobility_model.SelectedIndex;
			// The thread runs net.RunSimulation on net's own state while timer ticks read the same
			// object on the UI thread.
			net.tSimulation=new Thread(net.RunSimulation);
			// A background thread, so closing the window ends the program.
			net.tSimulation.IsBackground=true;
			net.tSimulation.Start();
			// The bar counts seconds: one step per tick up to the duration.
			progress.Maximum=duration;
			progress.Value=0;
			// Resetting slot makes a second run start its rounds at second 0 again.
			slot=0;
			timer.Start();
		}

		/// <summary>
		/// One round of the network at now = slot: sensing, the radio channel, routing, the
		/// anchor's movement, localization and the energy left. The trace sits beside the
		/// trajectory's files.
		/// </summary>
		private void timer_Tick(object sender, System.EventArgs e)
		{
			// A null thread ends the ticking; until then every tick runs one more round.
			if(net.tSimulation==null)
			{
				timer.Stop();
				return;
			}
			// Index 2, for example, gives ".\\Hilbert_Curve", so each trajectory's trace is
			// written into its own folder.
			string path=".\\"+Folders[net.trajectoryindex];
			// With the random direction model the sensors move too, and every node that moves
			// pays for it each round.
			bool random_direction=net.mobility_model_index==1;
			// The two models keep their sensors in different lists; the chosen list is the one
			// that every step below is given.
			ArrayList sensors=random_direction?net.sensors.aSensors:net.aSensors;
			ArrayList anchors=net.Anchors.aAnchors;
			// These objects are built and dropped at once. They act through the lists and values
			// passed in, and they run in this order each tick.
			new NetworkModel.TemperatureDataGenerator(sensors,25,30,5,net.simulation_duration,slot,path);
			new NetworkModel.WirelessChannel(slot,path,net.SensorRadius,net.BSSRadius,net.AnchorRadius,sensors,net.aBase_Stations,anchors,sensor_model.SelectedIndex,propagation_model.SelectedIndex,0.95,4,2.7,512,210,40,30);
			new NetworkModel.Routing(sensors,net.aBase_Stations);
			new NetworkModel.Sensed_Data(sensors);
			NetworkModel.Trace trace=new NetworkModel.Trace();
			NetworkModel.Battery battery=new NetworkModel.Battery();
			foreach(NetworkModel.Anchor anchor in anchors)
			{
				if(random_direction)
					battery.Decrease_Mobility_Energy(anchor,1);
				trace.Movement_Trace(path,"m",slot,"A"+anchor.ID,anchor.x,anchor.y,anchor.speed,anchor.direction,anchor.ResidualEnergy);
			}
			// Each sensor places itself at the centroid of the anchor positions it has heard.
			foreach(NetworkModel.WirelessSensor sensor in sensors)
			{
				if(random_direction)
				{
					battery.Decrease_Mobility_Energy(sensor,1);
					trace.Movement_Trace(path,"m",slot,"S"+sensor.ID,sensor.x,sensor.y,sensor.speed,sensor.direction,sensor.ResidualEnergy);
				}
				// A sensor that heard no beacon keeps its previous estimate, and no localization
				// line is written for it this round.
				if(sensor.apkts.Count==0)
					continue;
				// Integer sums and division truncate: beacons at (10,20) and (15,25) sum to
				// (25,45), and dividing by 2 gives (12,22).
				int sumx=0,sumy=0;
				foreach(NetworkModel.Packet beacon in sensor.apkts)
				{
					sumx+=beacon.x;
					sumy+=beacon.y;
				}
				sensor.estx=sumx/sensor.apkts.Count;
				sensor.esty=sumy/sensor.apkts.Count;
				trace.Localization_Trace(path,"l",slot,"S"+sensor.ID,sensor.estx,sensor.esty,sensor.ResidualEnergy);
			}
			// The total residual energy is written once per round, after every node's own trace
			// line.
			new NetworkModel.Trace().Total_Residual_Energy_Trace(path,sensors,anchors,slot,net.initialenergy);
			// The simulation thread may outlast the duration by a second.
			progress.Value=Math.Min(slot+1,progress.Maximum);
			slot++;
		}
	}
}
