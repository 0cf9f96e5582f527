using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using M = network.NetworkModel;

namespace Simulator.Tests
{
	/// <summary>
	/// The random direction mobility model: mobile sensors and anchor, recorded and replayed.
	/// </summary>
	public class MobilityTests
	{
		static int[] Pair(string file)
		{
			return Driver.Lines(file)[0].Split(' ').Select(int.Parse).ToArray();
		}

		/// <summary>
		/// Every m line of the node lies k whole steps of its displacement from its start, with k
		/// growing; returns the last k.
		/// </summary>
		static int CheckSteps(string[] trace, string node, int[] start, int[] step)
		{
			int last = 0;
			foreach (Match m in trace.Select(line => Regex.Match(line, @"^m  \d+  " + node + @"  \((-?\d+),(-?\d+)\)")).Where(m => m.Success))
			{
				int k = (int.Parse(m.Groups[1].Value) - start[0]) / step[0];
				Assert.Equal(new[] { start[0] + k * step[0], start[1] + k * step[1] }, new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value) });
				Assert.True(k >= last && k >= 1, node + " moves on by its displacement");
				last = k;
			}
			return last;
		}

		[Fact]
		public void Random_direction_records_the_moves_and_replays_them()
		{
			// Speed 2 gives steps of 1 on each axis; sensors start 30..499, so none turns in a few seconds.
			var form = Driver.Generate(0, 4, 2, 4, 10, 2);
			form.mobility_model.SelectedIndex = 1;
			foreach (bool read in new[] { false, true })
			{
				File.Delete("SCAN/Trace.txt");
				Driver.Simulate(form, 3, read);
				string[] trace = Driver.Lines("SCAN/Trace.txt");
				for (int id = 0; id < 3; id++)
				{
					int[] start = Pair("scenario/topo_sen_" + id + "_.txt");
					int[] step = Pair("scenario/disp_sen_" + id + "_.txt");
					// One increment a second, from second 0 to the duration.
					string[] increments = Driver.Lines("scenario/inc_sen_" + id + "_.txt");
					Assert.InRange(increments.Length, 3, 4);
					Assert.All(increments, line => Assert.Equal(step[0] + " " + step[1], line));
					Assert.True(CheckSteps(trace, "S" + id, start, step) >= 2);
				}
				// The anchor starts at SCAN's (1, 1), outside the band, and turns in at 1 a second.
				Assert.All(Driver.Lines("scenario/inc_anch_0_.txt"), line => Assert.Equal("1 1", line));
				Assert.True(CheckSteps(trace, "A0", new[] { 1, 1 }, new[] { 1, 1 }) >= 2);
			}
			form.Close();
		}

		[Fact]
		public void Random_direction_turns_back_into_the_band()
		{
			Directory.CreateDirectory("scenario");
			var sensors = new M.Sensorlist(500, 500, new Random(7));
			var low = new M.WirelessSensor(90, 15, 15, 50, -3, -3, 0, 1000);
			var high = new M.WirelessSensor(91, 525, 525, 50, 3, 3, 0, 1000);
			sensors.aSensors.AddRange(new[] { low, high });
			sensors.Random_Direction_Update(1, 5, DateTime.Now, true, 3);
			Assert.InRange(low.dx, 1, 4);
			Assert.InRange(low.dy, 1, 4);
			Assert.InRange(high.dx, -4, -1);
			Assert.InRange(high.dy, -4, -1);
			Assert.Equal(low.dx + " " + low.dy, Driver.Lines("scenario/inc_sen_90_.txt")[0]);

			// Replay takes the recorded turn where the node is out of the band.
			var replayed = new M.Sensorlist(500, 500, new Random(8));
			var again = new M.WirelessSensor(90, 15, 15, 50, -3, -3, 0, 1000);
			replayed.aSensors.Add(again);
			replayed.Random_Direction_Update(1, 5, DateTime.Now, false, 3);
			Assert.Equal(new[] { low.dx, low.dy }, new[] { again.dx, again.dy });

			var anchors = new M.Anchorlist(500, 500, new Random(9));
			var anchor = new M.Anchor(92, 1, 600, 50, 0, 0, 0, 1000);
			anchors.aAnchors.Add(anchor);
			anchors.Random_Direction_Update(1, 5, DateTime.Now, true, 3);
			Assert.InRange(anchor.dx, 1, 4);
			Assert.InRange(anchor.dy, -4, -1);
			Assert.Equal(anchor.dx + " " + anchor.dy, Driver.Lines("scenario/inc_anch_92_.txt")[0]);
		}

		[Fact]
		public void Random_direction_speed_is_distance_over_the_whole_elapsed_time()
		{
			Directory.CreateDirectory("scenario");
			// 2 min 10 s after the start, a node that has gone 1295 m and steps 5 more averages 10 m/s.
			DateTime start = DateTime.Now.AddSeconds(-130.5);
			var sensors = new M.Sensorlist(500, 500, new Random(7));
			var sensor = new M.WirelessSensor(94, 100, 100, 50, 3, 4, 0, 1000) { distance = 1295 };
			sensors.aSensors.Add(sensor);
			sensors.Random_Direction_Update(1, 5, start, true, 3);
			var anchors = new M.Anchorlist(500, 500, new Random(9));
			var anchor = new M.Anchor(95, 100, 100, 50, 3, 4, 0, 1000) { distance = 1295 };
			anchors.aAnchors.Add(anchor);
			anchors.Random_Direction_Update(1, 5, start, true, 3);
			Assert.Equal(new double[] { 10, 10 }, new[] { sensor.speed, anchor.speed });
		}

		[Fact]
		public void Random_direction_heading_follows_the_quadrant_cases()
		{
			Directory.CreateDirectory("scenario");
			var sensors = new M.Sensorlist(500, 500, new Random(7));
			int[,] steps = { { 1, 1 }, { -1, -1 }, { -1, 1 }, { 1, -1 }, { 0, 2 }, { 0, -2 }, { 2, 0 }, { -2, 0 } };
			for (int i = 0; i < steps.GetLength(0); i++)
				sensors.aSensors.Add(new M.WirelessSensor(80 + i, 100, 100, 50, steps[i, 0], steps[i, 1], 0, 1000));
			sensors.Random_Direction_Update(1, 5, DateTime.Now, true, 3);
			double[] headings = sensors.aSensors.Cast<M.WirelessSensor>().Select(s => Math.Round(s.direction, 9)).ToArray();
			Assert.Equal(new double[] { 315, 135, 225, 45, 270, 90, 0, 180 }, headings);
		}
	}
}
