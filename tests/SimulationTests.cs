using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Simulator.Tests
{
	/// <summary>
	/// Runs the network simulation from the main window, as a user does after generating a
	/// trajectory.
	/// </summary>
	public class SimulationTests
	{
		/// <summary>
		/// Three sensors beside SCAN's first leg (x = 1, y from 1 to 41) and two far from it.
		/// </summary>
		static readonly int[,] Topology = { { 5, 10 }, { 10, 25 }, { 3, 35 }, { 300, 300 }, { 450, 100 } };

		static void WriteTopology()
		{
			Directory.CreateDirectory("scenario");
			string rows = "";
			for (int i = 0; i < Topology.GetLength(0); i++)
				rows += Topology[i, 0] + "," + Topology[i, 1] + "\n";
			File.WriteAllText("scenario/sensor_topology.xls", rows);
		}

		[Fact]
		public void Run_moves_the_anchor_up_scans_first_leg_and_traces_the_network()
		{
			WriteTopology();
			var form = Driver.Generate(0, Topology.GetLength(0) + 1, 5, 4, 10, 2);
			File.Delete("SCAN/Trace.txt");
			Driver.Simulate(form, 3, true);
			Assert.Equal(3, form.progress.Value);
			string[] trace = Driver.Lines("SCAN/Trace.txt");

			Assert.Contains(trace, line => line.StartsWith("st  0  S0  "));
			Assert.Contains(trace, line => Regex.IsMatch(line, @"^s  [\d.E-]+  BSS0  S0  -----  \d+  NEG  210  "));
			Assert.Contains(trace, line => Regex.IsMatch(line, @"^r  [\d.E-]+  S0  BSS0  -----  \d+  ACK  40  "));

			int[] ys = trace.Select(line => Regex.Match(line, @"^m  \d+  A\d+  \((\d+),(\d+)\)")).Where(m => m.Success)
				.Select(m => { Assert.Equal("1", m.Groups[1].Value); return int.Parse(m.Groups[2].Value); }).ToArray();
			Assert.True(ys.Length >= 3, "one m line a slot");
			for (int i = 1; i < ys.Length; i++)
				Assert.True(ys[i] >= ys[i - 1] && (ys[i] - 1) % 5 == 0, "the anchor goes up in steps of its speed: " + string.Join(" ", ys));
			Assert.True(ys.Last() > 1);

			// Sensors beside the leg hear the anchor and place themselves on it; far ones don't.
			Match l = trace.Select(line => Regex.Match(line, @"^l  \d+  S0  \((\d+),(\d+)\)")).First(m => m.Success);
			Assert.Equal("1", l.Groups[1].Value);
			Assert.DoesNotContain(trace, line => line.StartsWith("l ") && (line.Contains("  S3  ") || line.Contains("  S4  ")));

			string[] energy = Driver.Lines("SCAN/Network_Percentage_Residual_Energy.xls");
			Assert.Equal("slot,Residual Energy %", energy[0]);
			for (int slot = 0; slot < energy.Length - 1; slot++)
			{
				string[] row = energy[slot + 1].Split(',');
				Assert.Equal(slot.ToString(), row[0]);
				Assert.InRange(double.Parse(row[1]), 0, 99.9999999);
			}
			Assert.Equal(ys.Length, energy.Length - 1);
			form.Close();
		}

		[Fact]
		public void A_generated_scenario_is_placed_again_when_read()
		{
			var form = Driver.Generate(0, 8, 5, 4, 10, 2);
			Driver.Simulate(form, 1, false);
			string[] rows = Driver.Lines("scenario/sensor_topology.xls");
			Assert.Equal(7, rows.Length);
			string[] generated = form.net.aSensors.Cast<network.NetworkModel.WirelessSensor>().Select(s => s.x + "," + s.y).ToArray();
			Assert.Equal(rows, generated);

			Driver.Simulate(form, 1, true);
			Assert.Equal(generated, form.net.aSensors.Cast<network.NetworkModel.WirelessSensor>().Select(s => s.x + "," + s.y).ToArray());
			form.Close();
		}

		[Theory]
		// Hexagon, level 2, R 10: the centre is (1 + 20, 1 + 35/2) = (21, 18.5).
		[InlineData(10, 4, 10, 21, 18)]
		// CIRCLES, NHR 3, R 15: where Generate scenario puts it, (ceil 30, ceil 22.5).
		[InlineData(3, 3, 15, 30, 23)]
		public void Read_from_the_sheet_starts_at_the_whole_start_point(int trajectory, int NHR, int Resolution, int x, int y)
		{
			WriteTopology();
			var form = Driver.Generate(trajectory, Topology.GetLength(0) + 1, 5, NHR, Resolution, 2);
			Driver.Start(form, 1, true);
			Assert.True(System.Threading.SpinWait.SpinUntil(() => form.net.Anchors.aAnchors.Count > 0, TimeSpan.FromSeconds(10)), "the anchor was not deployed");
			Driver.Wait(form, 1);
			// The thread may step the anchor toward its first waypoint at once, so deploy it again.
			form.net.Anchors.aAnchors.Clear();
			form.net.Anchors.deploy(0, 0, 1, 5, 0, trajectory, Resolution, NHR, false, 2);
			var anchor = (network.NetworkModel.Anchor)form.net.Anchors.aAnchors[0];
			Assert.Equal(x, anchor.x);
			Assert.Equal(y, anchor.y);
			form.Close();
		}
	}
}
