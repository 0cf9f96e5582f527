using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Simulator.Tests
{
	/// <summary>
	/// One test per trajectory, through the main window. The expected figures come from each
	/// planner's own formulas and the worked examples in its comments.
	/// </summary>
	public class TrajectoryTests
	{
		static void Check(network.Form1 form, string[] figures, string duration, string folder, string drawFile, string[] firstDraws, string xlsFile, string header, string start)
		{
			foreach (string figure in figures)
				Assert.Contains(figure, form.output.Text);
			Assert.Equal(duration, form.Simulation_Duration.Text);
			Assert.Equal(duration, Driver.Lines(folder + "/STime.txt")[0]);
			string[] draw = Driver.Lines(folder + "/" + drawFile);
			Assert.Equal(firstDraws, draw.Take(firstDraws.Length).ToArray());
			string[] xls = Driver.Lines(folder + "/" + xlsFile);
			Assert.Equal(header, xls[0]);
			Assert.Equal(start, xls[1]);
			Assert.Contains(form.output.Text.Trim(), File.ReadAllText(folder + "/Results.xls"));
			form.Close();
		}

		/// <summary>
		/// Length of the path through every waypoint of NAME.xls, the figure the planners that
		/// sum their legs one by one report as the trajectory length.
		/// </summary>
		static double WaypointLength(string xls)
		{
			double[][] points = Driver.Lines(xls).Skip(1)
				.Select(line => line.Split(',').Select(v => double.Parse(v, CultureInfo.CurrentCulture)).ToArray()).ToArray();
			double length = 0;
			for (int i = 1; i < points.Length; i++)
				length += Math.Sqrt(Math.Pow(points[i][0] - points[i - 1][0], 2) + Math.Pow(points[i][1] - points[i - 1][1], 2));
			return length;
		}

		/// <summary>
		/// Every line of a movement script that stamps each command with its departure time holds
		/// plain numbers, and the next command comes when the leg to its target has been run at
		/// the given speed.
		/// </summary>
		static void CheckScript(string file, double x, double y, double speed)
		{
			double[][] commands = Driver.Lines(file).Select(line => Regex.Match(line, @"^\$ns_ at (\S+) ""\$node_\(\d+\) setdest (\S+) (\S+) (\S+)""$"))
				.Select(m => { Assert.True(m.Success); return m.Groups.Cast<Group>().Skip(1).Select(g => double.Parse(g.Value, CultureInfo.InvariantCulture)).ToArray(); }).ToArray();
			for (int i = 0; i + 1 < commands.Length; i++)
			{
				double leg = Math.Sqrt(Math.Pow(commands[i][1] - x, 2) + Math.Pow(commands[i][2] - y, 2));
				Assert.Equal(leg / speed, commands[i + 1][0] - commands[i][0], 6);
				x = commands[i][1];
				y = commands[i][2];
			}
		}

		[Fact]
		public void Scan_sweeps_vertical_legs_of_the_field()
		{
			// n = 4, R = 10: L = 40, vs = 5, D = (40/10 + 2) * 40 = 240, at s = 2 stop = 120.
			var form = Driver.Generate(0, 20, 2, 4, 10, 2);
			Check(form, new[] { "Deployment Area = 40 x 40", "Number of Vertical Segments = 5", "Total Trajectory Length = 240 m", "Simulation Time = 120 sec" }, "120",
				"SCAN", "SCAN_DRAW.txt", new[] { "0 1 41", "20 11 41", "25 11 1" }, "SCAN.xls", "X,SCAN", "1, 1");
			Assert.Equal("$ns_ at 0 \"$node_(19) setdest 1.0 41.0 2.0\"", Driver.Lines("SCAN/SCAN.txt")[0]);

			// At s = 3 the legs take 20/3 and 10/3 s; the drawing file has them in whole seconds.
			Driver.Generate(0, 20, 3, 2, 10, 2).Close();
			CheckScript("SCAN/SCAN.txt", 1, 1, 3);
			Assert.Equal(new[] { "0 1 21", "7 11 21", "10 11 1", "17 21 1", "20 21 21" }, Driver.Lines("SCAN/SCAN_DRAW.txt"));
		}

		[Fact]
		public void Double_scan_sweeps_up_and_down_then_across()
		{
			// n = 3, R = 8: x0 = ceil(8/4) + 1 = 3, L = 28, Ls = 8, Rs = 6, D = 8*28 + 6*8 = 272, stop = 272/5 = 54.
			var form = Driver.Generate(1, 20, 5, 3, 8, 2);
			Check(form, new[] { "Deployment Area = 28 x 28", "Number of Vertical Segments = 8", "Total Trajectory Length = 272 m", "Simulation Time = 54 sec" }, "54",
				"DOUBLE_SCAN", "DOUBLE_SCAN_DRAW.txt", new[] { "0 3 1", "0 3 29" }, "DOUBLE_SCAN.xls", "X,DOUBLE_SCAN", "3, 1");
		}

		[Fact]
		public void Hilbert_curve_covers_the_field_of_its_level()
		{
			// Level 2: nr = 3, L = 30, 16 points, D = 15 * 10 = 150, stop = 150/3 = 50; each leg takes R/s = 10/3 s.
			var form = Driver.Generate(2, 20, 3, 4, 10, 2);
			Check(form, new[] { "Deployment Area = 30 x 30", "Number of Horizontal R Segments = 3", "Total Trajectory Length = 150 m", "Simulation Time = 50 sec" }, "50",
				"Hilbert_Curve", "Hilbert_Curve_Draw.txt", new[] { "0 1 1", "3 1 11", "7 11 11" }, "HILBERT.xls", "X,HILBERT CURVE Level_2", "1, 1");
			Assert.Equal("10", Driver.Lines("Hilbert_Curve/Resolution.txt")[0]);
		}

		[Fact]
		public void Circles_ring_the_field_centre()
		{
			// NHR = 5 gives 3 rings of radius 5, 15, 25: D = 2π(45) + 2*10 = 302.7, stop = Round(302.7/5) = 61.
			var form = Driver.Generate(3, 20, 5, 5, 10, 2);
			double degree = Math.PI / 180;
			string first = "0 " + Math.Round(25 + 5 * Math.Cos(degree) + 1) + " " + Math.Round(25 + 5 * Math.Sin(degree) + 1);
			Check(form, new[] { "Deployment Area = 50 x 50", "Total Trajectory Length = 303 m", "Anchor Initial Position = ( 30 , 25 )", "Simulation Time = 61 sec" }, "61",
				"CIRCLES", "CIRCLES_DRAW.txt", new[] { "0 30 25", first }, "CIRCLES.xls", "X,CIRCLES", "30, 25");
		}

		[Fact]
		public void S_curves_snake_through_columns_of_half_circles()
		{
			// n = 4, R = 10: vs = 3, area 40 x 40, D = 13π5 + 2*15 = 234.2, at s = 2 stop = 117.
			var form = Driver.Generate(4, 20, 2, 4, 10, 2);
			Check(form, new[] { "Deployment Area = 40 x 40", "Anchor Initial Position = (1 ,6)", "Total Trajectory Length = 234 m", "Simulation Time = 117 sec" }, "117",
				"S_CURVES", "S_CURVES_DRAW.txt", new[] { "0 1 6" }, "S_CURVES.xls", "X,S_CURVES", "1, 6");
		}

		[Fact]
		public void Spiral_grows_one_resolution_per_turn()
		{
			// NHR 6, R 20: n = 3, ai = 10, af = 70, b1 = 3.18, thetaf = 18.85, L = 120, D = 3π80 = 754, stop = 151.
			var form = Driver.Generate(5, 20, 5, 6, 20, 2);
			Check(form, new[] { "Number of Spiral Turns = 3", "Spiral Final Radius = 70 m", "Spiral Growth Rate = 3 m", "Spiral Final Angle = 19 radian",
				"Area = 130 x 125 m^2", "Anchor Initial Position = (70 ,70)", "Trajectory Length = 754 m", "Simulation Time = 151 sec" }, "151",
				"SPIRAL", "SPIRAL_DRAW.txt", new[] { "0 71 70" }, "SPIRAL.xls", "X,SPIRAL", "71, 70");
		}

		[Fact]
		public void Lmat_zigzags_up_rows_of_equilateral_triangles()
		{
			// R = 10: dh = 8.66, the area is 40 x Round(5 * 8.66) = 43; the first leg climbs dh in dh/s = 1.7 s.
			var form = Driver.Generate(6, 20, 5, 4, 10, 2);
			double length = WaypointLength("LMAT/LMAT.xls");
			Check(form, new[] { "Deployment Area = 40 x 43", "Trajectory Length = " + Math.Round(length) + " m", "Simulation Time = " + Math.Round(length / 5) + " sec" }, Math.Round(length / 5).ToString(),
				"LMAT", "LMAT_DRAW.txt", new[] { "0 1 10", "2 6 10" }, "LMAT.xls", "X,LMAT", "1, 1");
		}

		[Fact]
		public void Z_curve_covers_the_field_of_its_level()
		{
			// Level 2: nr = 3, L = 30.
			var form = Driver.Generate(7, 20, 5, 4, 10, 2);
			double length = WaypointLength("z_curve/Z_CURVE.xls");
			Check(form, new[] { "Deployment Area = 30 x 30", "Number of Horizontal R Segments = 3", "Trajectory Length= " + Math.Round(length) + " m", "Simulation Time = " + Math.Round(length / 5) + " sec" }, Math.Round(length / 5).ToString(),
				"z_curve", "z_curve_Draw.txt", new[] { "0 1 1", "0 11 1", "2 1 11" }, "Z_CURVE.xls", "X, Z_CURVE Level_2", "1, 1");
		}

		[Fact]
		public void Square_spiral_widens_one_cell_per_leg_pair()
		{
			// nr = 4, R = 10: L = 40, D = 2*2*10*5 + 2*2*10 = 240, stop = 48, start at the centre (21, 21).
			var form = Driver.Generate(8, 20, 5, 4, 10, 2);
			Check(form, new[] { "Deployment Area = 40 x 40", "Number of Spiral Turns = 2.25", "Anchor Initial Position = (21 ,21)", "Trajectory Length = 240 m", "Simulation Time = 48 sec" }, "48",
				"SQUARE_SPIRAL", "SQUARE_SPIRAL_DRAW.txt", new[] { "0 21 21", "0 21 31", "2 11 31" }, "SQUARE_SPIRAL.xls", "X,SQUARE_SPIRAL", "21, 21");
		}

		[Fact]
		public void Square_spiral_duration_is_whole_seconds()
		{
			// nr = 5, R = 20: D = 2*2.5*20*6 + 2*2.5*20 = 700, at s = 3 stop = 233.3.
			var form = Driver.Generate(8, 30, 3, 5, 20, 2);
			Assert.Equal("233", form.Simulation_Duration.Text);
			Assert.Equal("233", Driver.Lines("SQUARE_SPIRAL/STime.txt")[0]);
			form.Close();
		}

		[Fact]
		public void Tgs_reports_its_field_and_summed_legs()
		{
			// nr = 3, R = 10: rows √3*10/2 = 8.66 apart, so the area reads 30 x Round(6 * 8.66) = 52.
			var form = Driver.Generate(9, 20, 5, 3, 10, 2);
			double length = WaypointLength("TGS/TGS.xls");
			Check(form, new[] { "Deployment Area = 30 x 52", "Trajectory Length = " + Math.Round(length) + " m", "Simulation Time = " + Math.Round(length / 5) + " sec" }, Math.Round(length / 5).ToString(),
				"TGS", "TGS_DRAW.txt", new[] { "0 1 1" }, "TGS.xls", "X,TGS", "1, 1");
		}

		[Fact]
		public void Hexagon_rings_grow_outward_from_the_centre()
		{
			// Level 2, R 10: field 40 x Round(√3*20) = 35, D = (7 + 13) * 10 = 200, stop = 40, start (21, 18.5).
			var form = Driver.Generate(10, 20, 5, 4, 10, 2);
			Check(form, new[] { "Deployment Area = 40 x 35", "Total Trajectory Length = 200 m", "Anchor Initial Position = ( 21 , 18 )", "Simulation Time = 40 sec" }, "40",
				"Hexagon", "Hexagon_Draw.txt", new[] { "0 21 18", "0 16 27", "2 26 27" }, "Hexagon.xls", "X,Hexagon", "21, 18");
			CheckScript("Hexagon/Hexagon.txt", 21, 1 + Math.Round(Math.Sqrt(3) * 20) / 2, 5);

			// An odd resolution: every side is still R long, and the ring closes where it began.
			Driver.Generate(10, 20, 5, 4, 5, 1).Close();
			CheckScript("Hexagon/Hexagon.txt", 6, 1 + Math.Round(Math.Sqrt(3) * 5) / 2, 5);
			string[] ring = Driver.Lines("Hexagon/Hexagon.txt");
			Assert.Equal(ring[0].Split(' ').Skip(4), ring.Last().Split(' ').Skip(4));
		}

		[Fact]
		public void H_curves_cover_the_field()
		{
			var form = Driver.Generate(11, 20, 5, 4, 10, 2);
			double length = WaypointLength("H_Curves/H_Curves.xls");
			Check(form, new[] { "Deployment Area = 40 x 40", "Total Trajectory Length = " + length + " m", "Simulation Time = " + Math.Round(length / 5) + " sec" }, Math.Round(length / 5).ToString(),
				"H_Curves", "H_Curves_Draw.txt", new[] { "0 1 1", "0 1 11" }, "H_Curves.xls", "X,H_Curves", "1, 1");

			// An odd resolution at a speed it is no multiple of: half steps of 2.5 m take 1.25 s.
			form = Driver.Generate(11, 20, 2, 4, 5, 2);
			CheckScript("H_Curves/H_Curves.txt", 1, 1, 2);
			Assert.Contains("Total Trajectory Length = 120 m", form.output.Text);
			form.Close();
		}
	}
}
