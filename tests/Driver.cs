using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The jobs share the trajectory and scenario folders in the working directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Simulator.Tests
{
	/// <summary>
	/// Drives network.Form1 as a user does: fills the fields, picks a trajectory and clicks.
	/// </summary>
	static class Driver
	{
		public static network.Form1 Generate(int trajectory, int nsensors, int aspeed, int NHR, int Resolution, int curve_level)
		{
			var form = new network.Form1();
			form.Show();
			form.nsensors.Text = nsensors.ToString();
			form.aspeed.Text = aspeed.ToString();
			form.NHR.Text = NHR.ToString();
			form.Resolution.Text = Resolution.ToString();
			form.curve_level.Text = curve_level.ToString();
			form.trajectory.SelectedIndex = trajectory;
			form.generate_Trajectory.PerformClick();
			return form;
		}

		/// <summary>
		/// Clicks Run Simulation and pumps the window's messages, so that the Forms timer
		/// ticks, until the timer has stopped.
		/// </summary>
		public static void Simulate(network.Form1 form, int duration, bool read)
		{
			Start(form, duration, read);
			Wait(form, duration);
		}

		public static void Start(network.Form1 form, int duration, bool read)
		{
			form.Simulation_Duration.Text = duration.ToString();
			(read ? form.read_Scenario : form.generate_Scenario).Checked = true;
			form.run_Simulation.PerformClick();
		}

		public static void Wait(network.Form1 form, int duration)
		{
			DateTime deadline = DateTime.Now.AddSeconds(duration + 30);
			while (form.timer.Enabled && DateTime.Now < deadline)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.False(form.timer.Enabled, "the simulation did not end");
		}

		public static string[] Lines(string path)
		{
			return File.ReadAllLines(path).Where(line => line.Length > 0).ToArray();
		}
	}
}
