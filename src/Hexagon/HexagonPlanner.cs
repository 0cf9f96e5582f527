/*
 * Plans an anchor's path as concentric hexagonal rings around the centre of a rectangular area. It
 * reports the area, path length and duration, and writes files under .\Hexagon. hexagon sets the
 * shared fields, writes the summary files and the start point, then passes position, clock and
 * output strings by ref to the recursive hexagon_level, which walks ring 1 out to ring n and
 * appends every waypoint. After it returns, hexagon writes the gathered ns-2 setdest commands and
 * the coordinate list.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Hexagon
{
	public class HexagonPlanner
	{
		private double s;

		private int nn;

		private double Lh = 0.0;

		private double Lv = 0.0;

		/// <summary>
		/// Path length: each ring of level k costs one outward step plus 6k side steps, all R long.
		/// </summary>
		private double D = 0.0;

		/// <summary>
		/// Simulated clock in seconds, advanced by R/s after every step.
		/// </summary>
		private double t = 0.0;

		private double stop = 0.0;

		/// <summary>
		/// Rounded "x, y" lines, one per waypoint, beginning with the start point.
		/// </summary>
		private string op = "";

		/// <summary>
		/// Accumulated ns-2 "$ns_ at t setdest" commands, one per step.
		/// </summary>
		private string ns2 = "";

		/// <summary>
		/// Only the latest "t x y" line; every line is also appended to Hexagon_Draw.txt as it is
		/// made.
		/// </summary>
		private string draw = "";

		private double x = 1.0;

		private double y = 1.0;

		private int n;

		private int R;

		public void hexagon(int nsensors, int aspeed, int curve_level, int Resolution, Label output, ProgressBar progress, TextBox Simulation_Duration)
		{
			nn = nsensors;
			s = aspeed;
			n = curve_level;
			R = Resolution;
			// Example: n=2, R=10 gives Lh=40 and Lv=round(34.64)=35, and D=(7+13)*10=200, so with
			// aspeed 5 the loop and the division below give stop=40 seconds.
			Lh = 2 * n * R;
			Lv = Math.Round(Math.Sqrt(3.0) * n * R);
			int level = 1;
			while (level <= n)
			{
				D += (6 * level + 1) * R;
				level++;
			}
			stop = D / s;
			// Start point is the area's centre shifted by 1; in the example x=21 and y=18.5, which
			// Math.Round prints as 18 because it rounds halves to even.
			x += Lh / 2.0;
			y += Lv / 2.0;
			output.Text = output.Text + "Deployment Area = " + Lh + " x " + Lv + "  m^2\n";
			output.Text = output.Text + "Length of Vertical Segment Lv = " + Lv + "  m\n";
			output.Text = output.Text + "Length of Vertical Segment Lh = " + Lh + "  m\n";
			output.Text = output.Text + "Total Trajectory Length = " + D + " m\n";
			output.Text = output.Text + "Anchor Initial Position = ( " + Math.Round(x) + " , " + Math.Round(y) + " )\n";
			output.Text = output.Text + "Simulation Time = " + Math.Round(stop) + " sec\n";
			Simulation_Duration.Text = Math.Round(stop).ToString();
			// FileMode.Create truncates, so each run replaces the previous result files.
			using (FileStream stream = new FileStream(".\\Hexagon\\Results.xls", FileMode.Create))
			{
				using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
				streamWriter.WriteLine(output.Text);
			}
			using (FileStream stream = new FileStream(".\\Hexagon\\STime.txt", FileMode.Create))
			{
				using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
				streamWriter.WriteLine(Math.Round(stop));
			}
			using (FileStream stream = new FileStream(".\\Hexagon\\Speed.txt", FileMode.Create))
			{
				using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
				streamWriter.WriteLine(aspeed);
			}
			// Hexagon_Draw.txt is created here with the start point before the walk, because
			// hexagon_level only appends to it.
			draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
			using (FileStream stream = new FileStream(".\\Hexagon\\Hexagon_Draw.txt", FileMode.Create))
			{
				using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
				streamWriter.WriteLine(draw);
			}
			op = Math.Round(x) + ", " + Math.Round(y) + "\n";
			// The bar goes from 0 straight to n once the whole walk returns; hexagon_level never
			// steps it.
			progress.Maximum = n;
			progress.Value = 0;
			progress.Step = 1;
			hexagon_level(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn);
			progress.Value = n;
			using (FileStream stream = new FileStream(".\\Hexagon\\Hexagon.txt", FileMode.Create))
			{
				using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
				streamWriter.WriteLine(ns2);
			}
			using FileStream xlsStream = new FileStream(".\\Hexagon\\Hexagon.xls", FileMode.Create);
			using StreamWriter xlsWriter = new StreamWriter(xlsStream, Encoding.UTF8);
			// A header row, then op's comma-separated coordinate rows, written as text despite the
			// .xls name.
			xlsWriter.WriteLine("X,Hexagon");
			xlsWriter.WriteLine(op);
		}

		/// <summary>
		/// Recursing first finishes all inner rings, so rings are traced innermost outward. n must
		/// be 0 or more, since only exactly zero ends the recursion. Each ring: one step up-left
		/// off the previous ring, then six sides of n steps (right, down-right, down-left, left,
		/// up-left, up-right) whose displacements cancel, ending where the ring began.
		/// </summary>
		private static void hexagon_level(int n, ref double x, ref double y, int R, double s, ref double t, ref string ns2, ref string op, ref string draw, int nn)
		{
			if (n == 0)
			{
				return;
			}
			hexagon_level(n - 1, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn);
			// The diagonal moves have length R because (R/2)^2 + (√3R/2)^2 = R^2, so every step,
			// straight or diagonal, takes R/s seconds.
			x -= R / 2.0;
			y += Math.Sqrt(3.0) * R / 2.0;
			// The last node index (nn - 1) is the one being moved.
			ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
			op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
			draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
			using (FileStream stream = new FileStream(".\\Hexagon\\Hexagon_Draw.txt", FileMode.Append))
			{
				using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
				streamWriter.WriteLine(draw);
			}
			// Each command carries the time its step starts, and t advances afterwards, so the
			// next command is due when the anchor should arrive. s always holds an integer speed,
			// so it prints without decimals and the appended ".0" turns 5 into "5.0".
			t += R / s;
			for (int i = 1; i <= n; i++)
			{
				x += R;
				ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
				op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
				draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
				using (FileStream stream = new FileStream(".\\Hexagon\\Hexagon_Draw.txt", FileMode.Append))
				{
					using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
					streamWriter.WriteLine(draw);
				}
				t += R / s;
			}
			for (int i = 1; i <= n; i++)
			{
				x += R / 2.0;
				y -= Math.Sqrt(3.0) * R / 2.0;
				ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
				op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
				draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
				using (FileStream stream = new FileStream(".\\Hexagon\\Hexagon_Draw.txt", FileMode.Append))
				{
					using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
					streamWriter.WriteLine(draw);
				}
				t += R / s;
			}
			for (int i = 1; i <= n; i++)
			{
				x -= R / 2.0;
				y -= Math.Sqrt(3.0) * R / 2.0;
				ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
				op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
				draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
				using (FileStream stream = new FileStream(".\\Hexagon\\Hexagon_Draw.txt", FileMode.Append))
				{
					using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
					streamWriter.WriteLine(draw);
				}
				t += R / s;
			}
			for (int i = 1; i <= n; i++)
			{
				x -= R;
				ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
				op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
				draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
				using (FileStream stream = new FileStream(".\\Hexagon\\Hexagon_Draw.txt", FileMode.Append))
				{
					using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
					streamWriter.WriteLine(draw);
				}
				t += R / s;
			}
			for (int i = 1; i <= n; i++)
			{
				x -= R / 2.0;
				y += Math.Sqrt(3.0) * R / 2.0;
				ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
				op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
				draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
				using (FileStream stream = new FileStream(".\\Hexagon\\Hexagon_Draw.txt", FileMode.Append))
				{
					using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
					streamWriter.WriteLine(draw);
				}
				t += R / s;
			}
			for (int i = 1; i <= n; i++)
			{
				x += R / 2.0;
				y += Math.Sqrt(3.0) * R / 2.0;
				ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
				op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
				draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
				using (FileStream stream = new FileStream(".\\Hexagon\\Hexagon_Draw.txt", FileMode.Append))
				{
					using StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
					streamWriter.WriteLine(draw);
				}
				t += R / s;
			}
		}
	}
}
