/*
 * Builds one node's zigzag path as a chain of waypoints and writes it as ns-2 movement commands,
 * as a list of comma-separated points and as a log of rounded time, x and y values. Generate
 * derives the step sizes from the resolution and number of rows, then calls nr1 once. For any
 * other row count than 1 it then loops over diagonal legs, each followed by nr_odd or nr_even, and
 * ends with a vertical leg or nr_odd_finish. The static helpers work on the instance fields
 * through ref parameters and add legs in call order. Each waypoint is appended to TGS_DRAW.txt at
 * once, while the command script, point list, label text, time and speed files are written at the
 * end.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SensorDeployment
{
	public class TrajectoryGenerator
	{
		/// <summary>
		/// Speed from aspeed; every leg's time is its length divided by this, and it is written
		/// after each setdest followed by ".0", which reads as a decimal because aspeed is an int.
		/// </summary>
		private double s;
		/// <summary>
		/// Only nn - 1 is used, as the node index in every setdest line.
		/// </summary>
		private int nn;
		private double R;
		private double L;
		/// <summary>
		/// sqrt(3)·R/2, the height of an equilateral triangle of side R, so a (±R/2, ±vs) leg is
		/// exactly R long and a (±R, ±2·vs) leg exactly 2R long; that is why D and t add R or 2R
		/// for them.
		/// </summary>
		private double vs;

		/// <summary>
		/// These start values are set only at construction; Generate never resets them, so a second
		/// call on the same instance continues from the previous position, time, length and text.
		/// </summary>
		private double nr = 0;
		private double D = 0;
		/// <summary>
		/// Time at which the next setdest is issued: each leg writes its command at the current t,
		/// then t grows by that leg's length over s.
		/// </summary>
		private double t = 0;
		private double stop = 0;
		/// <summary>
		/// One "x, y" line per waypoint, starting with the (1, 1) origin.
		/// </summary>
		private string op = "";
		private string ns2 = "";
		private string draw = "";
		private double x = 1;
		private double y = 1;
		
        /// <summary>
        /// A speed of zero makes every leg time and the simulation time infinite, because they
        /// divide by s.
        /// </summary>
        public void Generate(int nsensors,int aspeed,int NHR,int Resolution,Label output,ProgressBar progress,TextBox Simulation_Duration)
        {
            nn = nsensors;
            s = aspeed;
            nr = NHR;
            R = Resolution;
            // With R = 10, vs ≈ 8.66 and 2·vs ≈ 17.32.
            vs = Math.Sqrt(3) * R / 2.0;

            // L appears only in the area text: with R = 10 it is round(34.64) = 35 for one row and
            // round(51.96) = 52 otherwise.
            if (nr == 1)
            {
                L = Math.Round(4 * vs);
            }
        
            else
            {
                L = Math.Round(6 * vs);
            }
		    // Generate appends to output.Text, so any text already in the label stays and is later
		    // written to Results.xls too.
		    output.Text += "Deployment Area = " + (nr * R) + " x " + L + "  m^2\n\n";
        
            // The origin is recorded at t = 0 before any leg, so draw starts as "0 1 1".
            op += x + ", " + y + "\n";
			draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
			// FileMode.Create with no writes empties TGS.txt; its script is written at the end.
			// Every path is relative to the working directory, and the TGS folder must exist or
			// the FileStream constructor throws before any waypoint is made.
			using (FileStream fileStream = new FileStream(@".\TGS\TGS.txt", FileMode.Create))
	    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
		 {
		 }

			// TGS_DRAW.txt starts with the origin line and each later waypoint is appended as soon
			// as it is made.
			using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Create))
		    using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
		 {
		   streamWriter.WriteLine(draw);
		 }
            
            
            
            // Set on the pass after which only one more pass runs.
            bool finish = false;
            // For nr below 4, j stays 1 and is never read.
            int j = 1;

            // Both loops solve for j: even nr gives j = (nr − 2) / 2 (nr = 6 → 2), odd nr gives
            // (nr − 3) / 2 (nr = 7 → 2). For nr above 2003 nothing matches and j ends at 1001.
            if (nr >= 4)
            {
                if (nr % 2 == 0)
                {
                    for (j = 1; j <= 1000; j++)
                    {
                        if (2 * j + 2 == nr)
                            break;

                    }
                }
                else
                {
                    for (j = 1; j <= 1000; j++)
                    {
                        if (2 * j + 3 == nr)
                            break;
                    }
                }
            }
            // Here I adjust the progress bar
            int progressbarvalue = 100;
            
            // The bar runs 0 to 100 in steps of 10; Increment stops at the maximum, so long paths
            // just fill it, and it is set to 100 at the end.
            progress.Value = 0;
            progress.Maximum = progressbarvalue;
            progress.Step = 1;
			
			// First 4 NHR  --------------------------------------------------------------------------------------
            progress.Increment(10);
            // With R = 10 the six legs go from (1, 1) to (11, 1), (6, 9.66), (1, 18.32), (1,
            // 35.64), (6, 26.98) and (11, 18.32), adding 5R + 2·vs ≈ 67.32 to D.
            nr1(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw, ref D, vs);
            // nr1 advances t after every leg but its last, so that leg's R / s is added here.
            t += R / s;
            progress.Increment(10);
            
			#region "34 NHR"

            // Any nr other than 1 enters, including 0 and negative values, which take the nr_odd
            // branch once and leave through the nr < 4 test.
            if (nr != 1)
            {

                while (true)
                {
                    // Diagonal of (+R, −2·vs), length 2R, back to the y = 1 row, e.g. from (11,
                    // 18.32) to (21, 1).
                    x = x + R;
                    y = y - 2 * vs;
                    D = D + 2 * R;
                    ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                    op += x + ", " + y + "\n";
                    draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
		    	  using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
		    	 {
		   			streamWriter.WriteLine(draw);
				 }
                progress.Increment(10);
                
                t += 2 * R / s;
				  
                    // Precedence reads this as nr == 2 || (even && finish): nr = 2 takes nr_even
                    // on its only pass, larger even nr take it only on the pass after finish is
                    // set, and every other pass runs nr_odd.
                    if (nr == 2 || (nr % 2) == 0 && finish)
                    {
                        nr_even(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw, ref D, vs);
                        // Both helpers end with a 2R leg whose time they do not add, so it is
                        // added here.
                        t += 2 * R / s;
                    }

                    else 
                    {
                        nr_odd(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw, ref D, vs);
                        t += 2 * R / s;
                    }
                    if (finish)
                    {
                        break;

                    }
                    // nr of 2 or 3, and 0 or below, make exactly one pass.
                    if (nr < 4)
                    {
                        break;
                    }
                    progress.Increment(10);
                    // Traces: nr = 4 has j = 1, so finish is set after one nr_odd pass and the
                    // second pass runs nr_even; nr = 5 also makes two passes, both nr_odd; nr = 6
                    // makes three, ending with nr_even. For nr ≥ 4 there are j + 1 passes.
                    j = j - 1;
                    if (nr == 4 || j == 0)
                        //second to last line to complete the cycle for 3 NHR or 4 NHR or for j=0
                        finish = true;
                    

                }
            }
            #endregion
				
                #region "Finish"
				
				
                // One row and even counts end with a single 2·vs climb; odd counts end with
                // nr_odd_finish. Negative odd nr also reach the else, since C# % keeps the sign
                // (−1 % 2 is −1).
                if (nr == 1 || (nr % 2) == 0)
                {

                    y = y + 2 * vs;
                    D = D + 2 * vs;
                    ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                    op += x + ", " + y + "\n";
                    draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
                
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
		    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
		    	{
		   			streamWriter.WriteLine(draw);
				}
					progress.Increment(10);				
                }
                else
                {
                    nr_odd_finish(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw, ref D, vs);
                }
            #endregion
            progress.Increment(10);
            // Here I fill the progress bar
            progress.Value = progressbarvalue;
			// Here I set the duration of the simulation and the printing of info & file create
            output.Text += "Trajectory Length = " + Math.Round(D) + " m\n\n";
            // stop is the arrival time at the last waypoint: every leg but the last has added its
            // length / s to t, and D holds all legs.
            stop = D / s;
            output.Text += "Simulation Time = " + Math.Round(stop) + " sec\n\n";
            Simulation_Duration.Text = Math.Round(stop).ToString();
            // Results.xls receives the label text as plain UTF-8 text.
            using (FileStream fileStream = new FileStream(@".\TGS\Results.xls", FileMode.Create))
    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    	{
        	streamWriter.WriteLine(output.Text);
    	}
            // STime.txt holds the same rounded seconds shown in Simulation_Duration.
            using (FileStream fileStream = new FileStream(@".\TGS\STime.txt", FileMode.Create))
    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    	{
        	streamWriter.WriteLine(Math.Round(stop));
    	}
            using (FileStream fileStream = new FileStream(@".\TGS\Speed.txt", FileMode.Create))
    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    	{
        	streamWriter.WriteLine(aspeed);
    	}
			// Overwrites TGS.txt with the whole ns-2 script in one write.
			using (StreamWriter tr = new StreamWriter(@".\TGS\TGS.txt", false, Encoding.UTF8))
            {

               tr.WriteLine(ns2);
            }
            using (StreamWriter tr = new StreamWriter(@".\TGS\TGS.xls", false, Encoding.UTF8))
            {
                // A header line, then the comma-separated points from op.
                tr.WriteLine("X,TGS");
                tr.WriteLine(op);
            }
        }

        //First 4 NHR

        private static void nr1(ref double x, ref double y, ref double t, ref double R, ref double s, ref string op, ref string ns2, int nn, ref string draw, ref double D, double vs)
        {
            // Static, so it reaches Generate's fields only through ref; R and s are passed by ref
            // but only read. Each leg moves x and y, adds its length to D, writes a setdest, op
            // line and draw line, then advances t, except the last.
            x = x + R;
            D = D + R;
            // The command is issued at t, the start of the leg, and names the leg's end point as
            // its destination.
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            // Math.Round rounds halves to even, so a t of 2.5 is logged as 2.
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
			// Each waypoint opens, appends to and closes the file, so the log is complete up to
			// the last finished leg.
			using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    	{
        	streamWriter.WriteLine(draw);
    	}
            t += R / s;

            // (−R/2, +vs) has length R, so D and t each grow by R.
            x = x - R / 2;
            y = y + vs;
            D = D + R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
			using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    	{
        	streamWriter.WriteLine(draw);
    	}
            t += R / s;

            x = x - R / 2;
            y = y + vs;
            D = D + R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
			using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    	{
        	streamWriter.WriteLine(draw);
    	}
            t += R / s;

            // A straight climb of 2·vs, timed as 2·vs / s below.
            y = y + 2 * vs;
            D = D + 2 * vs;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
			using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    	{
        	streamWriter.WriteLine(draw);
    	}
            
            
            t += 2 * vs / s;

            x = x + R / 2;
            y = y - vs;
            D = D + R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
			using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    	{
        	streamWriter.WriteLine(draw);
    	}
            t += R / s;

            // Last leg; its R / s is added by Generate.
            x = x + R / 2;
            y = y - vs;
            D = D + R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
			using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    	using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    	{
        	streamWriter.WriteLine(draw);
    	}
        }

        private static void nr_even(ref double x, ref double y, ref double t, ref double R, ref double s, ref string op, ref string ns2,
                                    int nn, ref string draw, ref double D, double vs)
        {
            // With R = 10 from (21, 1): up to (21, 18.32), two left-up diagonals to (11, 35.64)
            // and (1, 52.96), right to (11, 52.96), then down-right to (21, 35.64).
            y = y + 2 * vs;
            D = D + 2 * vs;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    		}
            t += 2 * vs / s;

            x = x - R;
            y = y + 2 * vs;
            D = D + 2 * R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    		}
            t += 2 * R / s;

            x = x - R;
            y = y + 2 * vs;
            D = D + 2 * R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    		}
            t += 2 * R / s;

            // A horizontal leg of R, so D and t grow by R rather than 2R.
            x = x + R;
            D = D + R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    		}
            t += R / s;

            // Last leg; Generate adds its 2R / s and then ends the loop.
            x = x + R;
            y = y - 2 * vs;
            D = D + 2 * R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    			}
        }

        private static void nr_odd(ref double x, ref double y, ref double t, ref double R, ref double s, ref string op,
                                   ref string ns2, int nn, ref string draw, ref double D, double vs)
        {
            // With R = 10 from (21, 1): right to (31, 1), three left-up diagonals to (1, 52.96),
            // right to (11, 52.96), two right-down diagonals to (31, 18.32); Generate's next
            // diagonal then drops to (41, 1).
            x = x + R;
            D = D + R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    		}
            t += R / s;
			
            x = x - R;
            y = y + 2 * vs;
            D = D + 2 * R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    			}
            t += 2 * R / s;
			
            x = x - R;
            y = y + 2 * vs;
            D = D + 2 * R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    			}
            t += 2 * R / s;
			
            x = x - R;
            y = y + 2 * vs;
            D = D + 2 * R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    			}
            t += 2 * R / s;
			
            // Horizontal R leg at the top row.
            x = x + R;
            D = D + R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    		}
            t += R / s;
			
            x = x + R;
            y = y - 2 * vs;
            D = D + 2 * R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    			}
            t += 2 * R / s;
			
            // Last of seven legs; its 2R / s is added by Generate.
            x = x + R;
            y = y - 2 * vs;
            D = D + 2 * R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    			}
        }

		// NHR are odd and final stage
        private static void nr_odd_finish(ref double x, ref double y, ref double t, ref double R, ref double s,
                                          ref string op, ref string ns2, int nn, ref string draw, ref double D, double vs)
        {
            // For nr = 3 and R = 10 it starts at (31, 18.32), climbs to (31, 35.64), goes left-up
            // to (21, 52.96) and right to (31, 52.96).
            y = y + 2 * vs;
            D = D + 2 * vs;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    			}
            t += 2 * vs / s;
			
            x = x - R;
            y = y + 2 * vs;
            D = D + 2 * R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    		{
        		streamWriter.WriteLine(draw);
    			}
            t += 2 * R / s;
			
            // Final waypoint; t is not advanced after it, since the total time comes from D.
            x = x + R;
            D = D + R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op += x + ", " + y + "\n";
            draw = Math.Round(t)+" "+Math.Round(x)+" "+(Math.Round(y));
					using (FileStream fileStream = new FileStream(@".\TGS\TGS_DRAW.txt", FileMode.Append))
    			using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
    			{
        			streamWriter.WriteLine(draw);
    			}
        }
    }
}
