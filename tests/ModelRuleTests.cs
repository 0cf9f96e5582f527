using System;
using System.Collections;
using System.IO;
using System.Linq;
using Xunit;
using M = network.NetworkModel;

namespace Simulator.Tests
{
	/// <summary>
	/// The rules of the network model that the simulation rounds rest on.
	/// </summary>
	public class ModelRuleTests
	{
		[Fact]
		public void Setdest_splits_the_speed_over_both_axes_and_snaps_close_targets()
		{
			var list = new M.Anchorlist(500, 500, new Random(1));
			// The split in its comment: Δx = 30, Δy = 40 at speed 5 gives 3 and 4.
			var anchor = new M.Anchor(0, 0, 0, 50, 1000);
			list.Setdest(anchor, 30, 40, 5, 0);
			Assert.Equal(new[] { 3, 4 }, new[] { anchor.dx, anchor.dy });
			// Both axes closer than a step are snapped, and the anchor then stands still.
			anchor = new M.Anchor(0, 10, 10, 50, 1000);
			list.Setdest(anchor, 12, 13, 5, 0);
			Assert.Equal(new[] { 12, 13, 0, 0 }, new[] { anchor.x, anchor.y, anchor.dx, anchor.dy });
			// Double scan snaps one axis a call, y first, and heads along the other.
			anchor = new M.Anchor(0, 10, 10, 50, 1000);
			list.Setdest(anchor, 12, 13, 5, 1);
			Assert.Equal(new[] { 10, 13, 5, 0 }, new[] { anchor.x, anchor.y, anchor.dx, anchor.dy });
			// A far target straight below is approached at full speed.
			anchor = new M.Anchor(0, 10, 50, 50, 1000);
			list.Setdest(anchor, 10, 20, 5, 0);
			Assert.Equal(new[] { 0, -5 }, new[] { anchor.dx, anchor.dy });
		}

		[Fact]
		public void Propagation_models_follow_their_formulas()
		{
			var p = new M.Propagation_Model();
			double lambda = 0.3;
			Assert.Equal(1.0, p.Friis(0.5, 1e9, 100) / (0.5 * Math.Pow(lambda / (4 * Math.PI * 100), 2)), 12);
			Assert.Equal(1.0, p.Two_Ray_Ground(0.5, 1e9, 100) / (0.5 * Math.Pow(lambda / 4, 4) / Math.Pow(100, 4)), 12);
			// πλ/4 at 914 MHz is about 0.26 m.
			Assert.Equal(Math.PI * (3e8 / 914e6) / 4, p.Crossover_Distance(914e6), 12);
			// erfc(1) = 0.157299207050285, and the inverse is odd about 1.
			Assert.Equal(1.0, p.inv_erfc(0.157299207050285), 9);
			Assert.Equal(-1.0, p.inv_erfc(2 - 0.157299207050285), 9);
			// Q(1.644853627) = 0.05.
			Assert.Equal(1.644853627, p.inv_Q(0.05), 6);
			// Log-normal shadowing with q·σ = 0 falls as d^-n from the Friis power at 1 m.
			Assert.Equal(1.0, p.RXThresh_Shadowing(0.5, 2.7, 4, 0.5, 1e9, 10) / (p.Friis(0.5, 1e9, 1) * Math.Pow(10, -2.7)), 9);
		}

		[Fact]
		public void Rand_repeats_its_sequence_for_a_seed()
		{
			var a = new M.Rand(42, true);
			var b = new M.Rand(42, true);
			var c = new M.Rand(43, true);
			double[] first = Enumerable.Range(0, 5).Select(i => a.NextDouble).ToArray();
			Assert.Equal(first, Enumerable.Range(0, 5).Select(i => b.NextDouble).ToArray());
			Assert.NotEqual(first, Enumerable.Range(0, 5).Select(i => c.NextDouble).ToArray());
			Assert.All(first, d => Assert.InRange(d, 0, 1));
		}

		[Fact]
		public void Battery_charges_power_times_time_and_stops_at_zero()
		{
			var battery = new M.Battery();
			var sensor = new M.WirelessSensor(0, 0, 0, 50, 1);
			battery.Decrease_Tx_Energy(sensor, 10, 0.042);
			Assert.Equal(0.58, sensor.ResidualEnergy, 12);
			battery.Decrease_Rcv_Energy(sensor, 100, 0.029);
			Assert.Equal(0, sensor.ResidualEnergy);
			var bss = new M.Base_Station(0, 20, 20, 250, 1);
			battery.Decrease_Tx_Energy_BSS(bss, 4, 0.5);
			Assert.Equal(0, bss.ResidualEnergy);
		}

		[Fact]
		public void Delay_is_bits_over_rate_plus_distance_over_light()
		{
			var delay = new M.Delay();
			Assert.Equal(4096 / 250000.0, delay.txtime(512, 250000), 15);
			Assert.Equal(1e-6, delay.propagation_delay(300), 15);
			Assert.Equal(320 / 38000.0 + 1e-6, delay.total_txtime(40, 38000, 300), 15);
		}

		static string Channel(ArrayList sensors, ArrayList anchors, int propagation, ArrayList stations = null)
		{
			Directory.CreateDirectory("channel");
			File.Delete("channel/Trace.txt");
			stations = stations ?? new ArrayList { new M.Base_Station(0, 20, 20, 250, 10000) };
			new M.WirelessChannel(0, ".\\channel", 50, 250, 50, sensors, stations, anchors, 0, propagation, 0.95, 4, 2.7, 512, 210, 40, 30);
			return File.Exists("channel/Trace.txt") ? File.ReadAllText("channel/Trace.txt") : "";
		}

		[Fact]
		public void Channel_connects_sensors_near_a_base_station_and_no_others()
		{
			var near = new M.WirelessSensor(0, 60, 60, 50, 1000);
			var far = new M.WirelessSensor(1, 900, 900, 50, 1000);
			string trace = Channel(new ArrayList { near, far }, new ArrayList(), 0);
			Assert.Single(near.Slot);
			Assert.Contains("s  0  BSS0  S0  -----  0  NEG  210", trace);
			Assert.Contains("S0  BSS0  -----  0  ACK  40", trace);
			Assert.Empty(far.Slot);
			Assert.DoesNotContain("S1", trace);

			// A sensor out of the stations' reach wins no slot, so it sends no MAC packet to a
			// neighbour, even when it is checked after one that won a slot.
			var edge = new M.WirelessSensor(0, 190, 190, 50, 1000);
			var beyond = new M.WirelessSensor(1, 215, 215, 50, 1000);
			Channel(new ArrayList { beyond, edge }, new ArrayList(), 0);
			Assert.Single(edge.Slot);
			Assert.Single(beyond.sConnection);
			Assert.Empty(edge.sConnection);
		}

		[Fact]
		public void Channel_delivers_anchor_beacons_within_the_anchor_radius()
		{
			var anchor = new M.Anchor(0, 30, 30, 50, 1000);
			var inside = new M.WirelessSensor(0, 60, 60, 50, 1000);
			var outside = new M.WirelessSensor(1, 130, 30, 50, 1000);
			foreach (int propagation in new[] { 0, 1 })
			{
				string trace = Channel(new ArrayList { inside, outside }, new ArrayList { anchor }, propagation);
				Assert.Single(inside.aConnection);
				Assert.Contains("A0  S0  -----", trace);
				Assert.Empty(outside.aConnection);
			}
			new M.Routing(new ArrayList { inside, outside }, new ArrayList());
			var beacon = (M.Packet)inside.apkts[0];
			Assert.Equal(new[] { 30, 30 }, new[] { beacon.x, beacon.y });
		}

		[Fact]
		public void Channel_sends_an_alarm_at_the_threshold_temperature()
		{
			var hot = new M.WirelessSensor(0, 60, 60, 50, 1000) { temperature = 30 };
			var mild = new M.WirelessSensor(1, 70, 70, 50, 1000) { temperature = 29 };
			var hotter = new M.WirelessSensor(2, 80, 80, 50, 1000) { temperature = 35 };
			var station = new M.Base_Station(0, 20, 20, 250, 10000);
			var sensors = new ArrayList { hot, mild, hotter };
			string trace = Channel(sensors, new ArrayList(), 0, new ArrayList { station });
			Assert.Contains("S0  BSS0  -----  1  Alarm  512", trace);
			Assert.DoesNotContain("S1  BSS0  -----  1  Alarm", trace);
			// Every alarm of the round reaches the station's routing.
			new M.Routing(sensors, new ArrayList { station });
			Assert.Equal(new[] { 2, 0 }, station.bpkts.Cast<M.Packet>().Select(p => p.ID));
		}
	}
}
