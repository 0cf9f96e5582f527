/*
 * Builds a zig-zag path over a square grid of points for one mobile node and writes it out for a
 * network simulation. The public z_curve method picks a layout by curve level and chains the
 * private shape methods. Each shape chains four three-leg primitives, and every leg moves x and y
 * by R along an axis or a diagonal. All methods share one running state passed by ref: position,
 * elapsed time t, total length D, and three text buffers. Each leg appends an ns-2 setdest
 * command, an "x, y" table row and a rounded "t x y" line in z_curve_Draw.txt; at the end the
 * totals go to the form and to the other files under .\z_curve.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace Z_CURVE
{
	/// <summary>
	/// Holds the path state in fields for the public entry point. The private static helpers get
	/// that state by ref and update it in place, so the order of calls is the order of the path.
	/// </summary>
	public class ZCurveGenerator
	{
		/// <summary>
		/// nn is the sensor count from the form; only nn - 1 is used, as the node index in every
		/// setdest command. nr is the number of R-long segments along one side of the area, built
		/// up in z_curve.
		/// </summary>
		private int nn=0,nr=0;
		/// <summary>
		/// R is the length of one axis leg, and diagonal legs are Math.Sqrt(2)·R. L = nr·R is the
		/// side of the deployment area and is only reported.
		/// </summary>
		private double R=0,L=0;
		/// <summary>
		/// Curve level; it selects the branch in z_curve and is written into the header of
		/// Z_CURVE.xls.
		/// </summary>
		private int n=1;
		/// <summary>
		/// Running path length: each axis leg adds R and each diagonal adds Math.Sqrt(2)·R. The
		/// simulation time is derived from it, not from t.
		/// </summary>
		private double D =0;
		/// <summary>
		/// Node speed; every leg's duration is its length divided by s. With s = 0 the double
		/// divisions give infinity or NaN instead of throwing.
		/// </summary>
		private double s;
		/// <summary>
		/// Current position (starting at 1, 1) and the time at which the next leg begins; stop
		/// holds D / s once the path is complete.
		/// </summary>
		private double x=1,y=1,t=0,stop=0;
		/// <summary>
		/// Buffers built leg by leg: op collects "x, y" rows and ns2 collects setdest commands.
		/// draw holds only the latest "t x y" line before it is appended to the drawing file.
		/// </summary>
		private string op="",ns2="",draw="";
		/// <summary>
		/// Generates the whole path for curve_level and reports it. The fields are not reset here,
		/// so a second call on the same instance continues from the position, time, length and
		/// buffers left by the first. A curve_level below 1 runs none of the branches, and the path
		/// stays as the single start point.
		/// </summary>
		public void z_curve(int nsensors, int aspeed, int curve_level, int Resolution, Label output, ProgressBar progress,TextBox Simulation_Duration)
			{
			nn = nsensors;
			s=aspeed;
			n= curve_level;
			int k=1;
			// nr follows nr = 2·nr + 1 once per level, so from 0 it goes 1, 3, 7, 15 for levels 1
			// to 4. The grid then has nr + 1 points per side: 2, 4, 8 and 16.
			while (k<=n)
			{
				nr=2*nr+1;
				k=k+1;
			}
			R=Resolution;
			// Example: level 3 with Resolution 10 gives nr = 7 and L = 70, reported as 70 x 70
			// m^2.
			L= nr*R;
			output.Text= output.Text + "Deployment Area = " + L +" x " + L + "  m^2\n\n";
			output.Text= output.Text + "Number of Horizontal R Segments = " + nr + "\n\n";
			// The start point opens the table, but no setdest command is emitted for it, so the
			// first command already targets the end of the first leg.
			op=op+x+", "+y+"\n";
			// The starting point is the first line of the drawing file, as it is of the table.
			draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

			// Opening with FileMode.Create truncates the drawing file so this run's appends follow
			// the starting point. The .\z_curve folder must already exist or this throws.
			using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Create))
			using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
				w.WriteLine(draw);
			}
				////////////////////////////////////////////////////////////// first level
		
			if (n==1)  //one R-segment
			{
				int steps=100;
				progress.Value = 0;
				progress.Maximum=steps;
				progress.Step = 1;
				progress.PerformStep();

					// Level 1 is a single bz_curve primitive: three legs over the 2 x 2 points
					// from (1, 1) to (1 + R, 1 + R). The progress bar shows one step and is then
					// set straight to its maximum.
					bz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn,ref D,ref draw );
					
				progress.Value=steps;
			}
			// Level 2: one right_shape covers the 4 x 4 points of a 3R x 3R square and ends at its
			// top-left corner, (1, 1 + 3R). With R = 10 and speed 5 the length is (9 + 6√2)·10 ≈
			// 174.85 m, and the time rounds to 35 s.
			if (n==2)  //two R-segments
			{
				int steps = 100;
				progress.Value=0;
				progress.Maximum=steps;
				progress.Step=1;
				progress.PerformStep();

					right_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
				
				progress.Value=steps;

			}
			//////////////////////////////////////////////////// second level npm
			if (n==3)   //three R-segments   
			{
				// Level 3 joins four 4 x 4-point blocks of an 8 x 8 grid in a U: bottom-left,
				// top-left, top-right, then bottom-right, with a one-R axis leg between blocks.
				// Each shape starts at the corner where the previous connector ends.
				int steps = 100;
				progress.Value=0;
				progress.Maximum=steps;
				progress.Step=1;
				progress.Increment(10);

					// Bottom-left block, ending at (1, 1 + 3R).
					right_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
                // Connector up into the top-left block. It is written inline with the same four
                // outputs a helper writes for each leg.
                y = y + R;
                D = D + R;
                // The command is stamped with t before this leg's duration is added, so it fires
                // when the node should have reached the previous point.
                ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                op = op + x + ", " + y + "\n";
                draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
					{
					w.WriteLine(draw);
				}
				progress.Increment(10);

				t=t+R/s;
					// Top-left block, entered at its bottom-left corner. up_shape moves net +3R in
					// x and finishes on that block's bottom row.
					up_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
                x = x + R;
                D = D + R;
                ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                op = op + x + ", " + y + "\n";
                draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
					{
					w.WriteLine(draw);
				}
				progress.Increment(10);

				t=t+R/s;

					// Top-right block. Afterwards the node stands at (1 + 7R, 1 + 4R), and the
					// next leg steps down to the top-right corner of the bottom-right block.
					up_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
                y = y - R;
                D = D + R;
                ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                op = op + x + ", " + y + "\n";
                draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
					{
					w.WriteLine(draw);
				}
				progress.Increment(10);

				t=t+R/s;

					// leftu_shape starts at a block's top-right corner and finishes 3R lower, so
					// the path ends at (1 + 7R, 1), the bottom-right corner of the area.
					leftu_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
				
				progress.Value=steps;

			}				
		
			//////////////////////////////////////////////////////////////////// first and second level >= 4
			if (n>=4) 
			{

				// Level 4 and up tile the area with 4 x 4-point blocks, one shape per block: a
				// column up the left side, the top row left to right, then passes that snake
				// through the rest. Traced for level 4 (16 blocks): column 0 rows 0 to 2, row 3
				// all columns, row 2 columns 3 and 2, column 1 rows 2 to 0, column 2 row 0, row 1
				// columns 2 and 3, and last column 3 row 0. Every loop bound grows by 4 per level
				// above 4.
				int steps = 100;
				progress.Value= 0;
				progress.Maximum=steps;
				progress.Step=1;
		
				// Runs 3 + 4(n - 4) right_shape blocks up the left column, each followed by +R in
				// y into the next block's bottom-left corner. For level 4 that is 3 blocks,
				// leaving the node at (1, 1 + 12R).
				for (int step =1; step<=3+(n-4)*4;step++)
				{
				
					progress.Increment(1);
					right_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
                    y = y + R;
                    D = D + R;
                    ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                    op = op + x + ", " + y + "\n";
                    draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                    using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
					using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
						{
						w.WriteLine(draw);
					}
					t=t+R/s;
				}
				// Runs 4 + 4(n - 4) up_shape blocks across the top row, left to right.
				for (int step =1;step<=4+(n-4)*4;step++)
				{
					progress.Increment(1);	
				
					up_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
                    // Between blocks the connector goes +R in x; after the last block it goes −R
                    // in y instead, dropping to the top-right corner of the block below. Level 4:
                    // after four blocks the node is at (1 + 15R, 1 + 12R), and the drop leaves it
                    // at (1 + 15R, 1 + 11R).
                    if (step < 4 + (n - 4) * 4)
                    {
                        x = x + R;
                        D = D + R;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                        op = op + x + ", " + y + "\n";
                        draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                        using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
						using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
							{
							w.WriteLine(draw);
						}
					}
					else
					{
                        y = y - R;
                        D = D + R;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                        op = op + x + ", " + y + "\n";
                        draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                        using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
						using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
							{
							w.WriteLine(draw);
						}
					}
					t=t+R/s;	
				}

					
				// Each pass makes four runs of shapes, and each run is 2 shorter than in the
				// previous pass because down grows by 2. Level 4 gets one pass (down = 0); level 5
				// gets three (down = 0, 2, 4).
				for (int down =0; down<(n-4)*4+1;down+=2)
				{				
					progress.Increment(1);	
					// Run a: down_shape blocks going left along a row. Each block is entered at
					// its top-right corner and left at its top-left, followed by −R in x to the
					// next block. Level 4, first pass: two blocks, from (1 + 15R, 1 + 11R) to (1 +
					// 7R, 1 + 11R).
					for (int step =1;step<=2+(n-4)*4-down;step++)
					{
						progress.Increment(1);	
						down_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
                        x = x - R;
                        D = D + R;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                        op = op + x + ", " + y + "\n";
                        draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                        using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
							using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
							{
								w.WriteLine(draw);
							}
						t=t+R/s;
					}
				
						
					// Run b: leftu_shape blocks going down a column, each entered at its top-right
					// corner.
					for (int step =1;step<=(3+(n-4)*4-down);step++)
					{					
						progress.Increment(1);	
						leftu_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
						// −R in y between blocks; after the last block, +R in x moves to the
						// bottom-left corner of the next column. Level 4: three blocks down column
						// 1, ending at (1 + 8R, 1).
						if (step<3+(n-4)*4-down)
						{
                            y = y - R;
                            D = D + R;
                            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                            op = op + x + ", " + y + "\n";
                            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
							using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
								{
								w.WriteLine(draw);
							}
						}
						else
						{
                            x = x + R;
                            D = D + R;
                            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                            op = op + x + ", " + y + "\n";
                            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
							using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
								{
								w.WriteLine(draw);
							}
						}
						t=t+R/s;
						
					}
					// Run c: right_shape blocks going up, each followed by +R in y. Level 4: one
					// block, column 2 row 0, ending at (1 + 8R, 1 + 4R).
					for (int step =1;step<=1+(n-4)*4-down;step++)
					{						
						progress.Increment(1);	
						right_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
                        y = y + R;
                        D = D + R;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                        op = op + x + ", " + y + "\n";
                        draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                        using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
							using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
							{
								w.WriteLine(draw);
							}
						t=t+R/s;
					}
					// Run d: up_shape blocks going right, with +R in x between them and −R in y
					// after the last. Level 4: columns 2 and 3 of row 1, ending at (1 + 15R, 1 +
					// 3R).
					for (int step =1;step<=2+(n-4)*4-down;step++)

					{					
						progress.Increment(1);	
						up_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
						if (step<2+(n-4)*4-down)
						{
                            x = x + R;
                            D = D + R;
                            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                            op = op + x + ", " + y + "\n";
                            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
							using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
								{
								w.WriteLine(draw);
							}
						}
						else
						{
                            y = y - R;
                            D = D + R;
                            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                            op = op + x + ", " + y + "\n";
                            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
							using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
								{
								w.WriteLine(draw);
							}
						}
						t=t+R/s;
					}
					// Adds one more R/s at the end of every pass, after run d has already advanced
					// t for its last leg. This shifts the times stamped on later commands but does
					// not change D.
					t=t+R/s;
				}
					// Takes back one R/s. For level 4, which has a single pass, t therefore ends
					// as if the extra had not been added. stop is computed from D, so it is
					// unaffected either way.
					t=t-R/s;

					// Last block: leftu_shape from the top-right corner reached by run d, ending
					// at (1 + 15R, 1) for level 4, the bottom-right corner of the area.
					leftu_shape(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
				
				progress.Value = steps;
			}
		
			// Simulation time is total length over speed. Example: level 1 with R = 10 and speed 5
			// gives D ≈ 34.14 and stop ≈ 6.83, which is shown and saved as 7.
			stop=D/s;
            output.Text = output.Text + "Trajectory Length= " + Math.Round(D) + " m\n\n";
            output.Text = output.Text + "Simulation Time = " + Math.Round(stop) + " sec\n\n";

            // The rounded time goes back into the form's duration box as text.
            Simulation_Duration.Text = "" + System.Math.Round(stop);


            // Saves the whole label text as plain UTF-8 text, including anything the label held
            // before this call. FileMode.Create replaces any earlier file.
            using (var stream = new FileStream(@".\z_curve\Results.xls", FileMode.Create))
                using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
                {
                    w.WriteLine(output.Text);
				}

            // STime.txt and Speed.txt each hold one number: the rounded time and the speed as
            // entered.
            using (var stream = new FileStream(@".\z_curve\STime.txt", FileMode.Create))
                using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
                    {
                    w.WriteLine(Math.Round(stop));
				}

            using (var stream = new FileStream(@".\z_curve\Speed.txt", FileMode.Create))
                using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
                    {
                    w.WriteLine(aspeed);
				}

            //save ns2 file
                using (StreamWriter w = new StreamWriter(@".\z_curve\Z_CURVE.txt", false, System.Text.Encoding.UTF8))
                {
                    // ns2 already ends with a newline, so WriteLine leaves one empty line at the
                    // end. The false argument makes the writer overwrite the file rather than
                    // append.
                    w.WriteLine(ns2);
                }
                using (StreamWriter w = new StreamWriter(@".\z_curve\Z_CURVE.xls", false, System.Text.Encoding.UTF8))
                    {
                    // The table starts with a header naming the level, followed by one "x, y" row
                    // per point, with the start point first.
                    w.WriteLine("X, " + "Z_CURVE" + " Level_" + n);
                    w.WriteLine(op);
                }

		}

		/// <summary>
		/// Z-shaped primitive: +R in x, a diagonal back to (x, y + R), then +R in x, for a net move
		/// of (+R, +R) over the four corners of one R x R cell. From (1, 1) with R = 10 it writes
		/// (11, 1), (1, 11), (11, 11). Every leg follows the same order: move, add the length to D,
		/// append the command and table row at the current t, write the draw line, then add length
		/// / s to t.
		/// </summary>
		private static void bz_curve(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{

			x=x+R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            // Math.Round rounds halves to even, so a time of 2.5 is drawn as 2 and 3.5 as 4; the
            // table and command lines keep full precision.
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
			x=x-R;
			y=y+R;
			// Diagonal legs are √2·R long and take √2·R / s. With R = 10 and s = 5 that is about
			// 14.14 m and 2.83 s, against 10 m and 2 s for an axis leg.
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			x=x+R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
			t=t+R/s;
		}
		
		
		/// <summary>
		/// Same three-leg pattern as bz_curve turned half a turn: −R in x, diagonal (+R, −R), −R in
		/// x, for a net move of (−R, −R).
		/// </summary>
		private static void btz_curve(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			x=x-R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
			x=x+R;
			y=y-R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			x=x-R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
		}
		
		
		/// <summary>
		/// +R in x, diagonal (−R, −R), +R in x, for a net move of (+R, −R): bz_curve mirrored top
		/// to bottom.
		/// </summary>
		private static void tz_curve(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			
			x=x+R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
			x=x-R;
			y=y-R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			x=x+R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
		}
		
		/// <summary>
		/// This private static overload shares its name with the public method; calls with the ref
		/// argument list bind here. Legs: −R in x, diagonal (+R, +R), −R in x, for a net move of
		/// (−R, +R).
		/// </summary>
		private static void z_curve(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			x=x-R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
			x=x+R;
			y=y+R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			x=x-R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
		}
		
		
		/// <summary>
		/// Column-first variant: +R in y, diagonal (+R, −R), +R in y, for a net move of (+R, +R).
		/// </summary>
		private static void uz_curve(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			y=y+R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
			x=x+R;
			y=y-R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			y=y+R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
		}
		
		
		/// <summary>
		/// −R in y, diagonal (+R, +R), −R in y, for a net move of (+R, −R).
		/// </summary>
		private static void dz_curve(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			y=y-R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
			x=x+R;
			y=y+R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			y=y-R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
		}
		/// <summary>
		/// −R in y, diagonal (−R, +R), −R in y, for a net move of (−R, −R).
		/// </summary>
		private static void dbz_curve(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			y=y-R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
			x=x-R;
			y=y+R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			y=y-R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
		}
		
		
		/// <summary>
		/// +R in y, diagonal (−R, −R), +R in y, for a net move of (−R, +R).
		/// </summary>
		private static void ubz_curve(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			y=y+R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
			x=x-R;
			y=y-R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			y=y+R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
		}
		
		/// <summary>
		/// Covers a 4 x 4 block of points with four primitives joined by three legs, starting at
		/// its bottom-left corner and ending at its top-left, a net move of (0, +3R). bz_curve, a
		/// (+R, −R) diagonal and bz_curve cover the bottom cells, +R in y climbs, then z_curve, a
		/// (−R, −R) diagonal and z_curve return over the top cells. Each block adds 15 legs, 9R +
		/// 6√2·R of length in all.
		/// </summary>
		private static void right_shape(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{

            bz_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref D, ref draw);
			// Connector from the first cell's top-right point, down and to the right, to the
			// bottom-left point of the next cell.
			x=x+R;
			y=y-R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;

                bz_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref D, ref draw);
                // Straight step up from (x0 + 3R, y0 + R) to (x0 + 3R, y0 + 2R), the bottom-right
                // point of the upper half.
                y = y + R;
                D = D + R;
                ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                op = op + x + ", " + y + "\n";
                draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;

				// This z_curve and the following (−R, −R) diagonal walk the top cells from right
				// to left, finishing at (x0, y0 + 3R).
				z_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			x=x-R;
			y=y-R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;

				z_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
		}

		private static void left_shape(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			z_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			x=x-R;
			y=y-R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			z_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			y=y+R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
				
				bz_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref D, ref draw);
                x = x + R;
                y = y - R;
                D = D + Math.Sqrt(2) * R;
                ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

                op = op + x + ", " + y + "\n";
                draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

                using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;

			bz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);

		}

		
		/// <summary>
		/// Covers a 4 x 4 block from its top-right corner to its bottom-right corner, a net move of
		/// (0, −3R). btz_curve pairs go left over the top cells, −R in y drops, then tz_curve pairs
		/// go right over the bottom cells. In the level 3 and level 4+ layouts it is the shape that
		/// walks a column downwards.
		/// </summary>
		private static void leftu_shape(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			btz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			x=x-R;
			y=y+R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			btz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			y=y-R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
				tz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			x=x+R;
			y=y+R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			tz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
		}
			

		/// <summary>
		/// Covers a 4 x 4 block from its bottom-left to its bottom-right corner, a net move of
		/// (+3R, 0). uz_curve pairs go up the left cells, +R in x crosses, and dz_curve pairs come
		/// down the right cells. Callers follow it with +R in x to reach the next block to the
		/// right.
		/// </summary>
		private static void up_shape(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			uz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			x=x-R;
			y=y+R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			uz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			x=x+R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
				dz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			x=x-R;
			y=y-R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
				dz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
		}
		/// <summary>
		/// Covers a 4 x 4 block from its top-right to its top-left corner, a net move of (−3R, 0).
		/// dbz_curve pairs go down the right cells, −R in x crosses, and ubz_curve pairs climb the
		/// left cells. Run a in the level 4+ branch chains these leftwards along a row.
		/// </summary>
		private static void down_shape(ref double x, ref double y, ref double t, ref double R, ref double s,
			ref string op, ref string ns2, int nn, ref double D, ref string draw)
		{
			dbz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			x=x+R;
			y=y-R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
			dbz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			x=x-R;
			D=D+R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+R/s;
				ubz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
			x=x+R;
			y=y+R;
			D=D+Math.Sqrt(2)*R;
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + "\"\n";

            op = op + x + ", " + y + "\n";
            draw = (Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y));

            using (var stream = new FileStream(@".\z_curve\z_curve_Draw.txt", FileMode.Append))
				using (StreamWriter w = new StreamWriter(stream, System.Text.Encoding.UTF8))
				{
					w.WriteLine(draw);
				}
				t=t+Math.Sqrt(2)*R/s;
				ubz_curve(ref x, ref y, ref t, ref R, ref s,ref op, ref ns2,nn, ref D, ref draw);
		}
	}
}
