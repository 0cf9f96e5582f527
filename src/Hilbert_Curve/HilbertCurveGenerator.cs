/*
 * Walks one node along a Hilbert-curve path over a square grid of spacing R, for levels 1 to 5. It
 * records the walk three ways: timed movement commands, an "x, y" coordinate list, and a "time x
 * y" drawing file. hilbert_curve resets the walk, works out the area, path length and duration,
 * then runs one chain of composite figures for the chosen level. Each composite is four smaller
 * figures joined by single R moves, down to four three-move primitives. Every method shares
 * position, clock and text buffers through ref parameters bound to the class fields, so each move
 * updates the object directly. The drawing file is written move by move, while the buffered
 * command and coordinate text reach disk only after the whole walk.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace Hilbert_Curve
{
    public class HilbertCurveGenerator
    {
        /// <summary>
        /// Taken from nsensors. Every setdest line addresses node nn - 1, the only use of this
        /// value.
        /// </summary>
        private int nn = 0;
        /// <summary>
        /// Becomes 2^n - 1 after the loop in hilbert_curve, for example 7 at level 3. It is
        /// multiplied by R to give the side length L.
        /// </summary>
        private int nr = 0;
        /// <summary>
        /// Step length in meters. Every move shifts x or y by exactly this much, and the primitives
        /// receive it by ref as res.
        /// </summary>
        private int R = 0;
        /// <summary>
        /// Only reported in the output label and Results.xls. The walk never reads it.
        /// </summary>
        private int L = 0;
        /// <summary>
        /// The level actually drawn, which is curve_level capped at 5. It selects the branch in
        /// hilbert_curve and appears in the HILBERT.xls header.
        /// </summary>
        private int n = 1;
        /// <summary>
        /// Only reported and used to derive stop. The walk itself never reads it.
        /// </summary>
        private int D = 0;                                 //Trajectory Length [meters]
        /// <summary>
        /// Current x of the walk, reset to 1 on each call. For levels 1 to 5 it stays between 1 and
        /// 1 + L.
        /// </summary>
        private int x = 1;
        /// <summary>
        /// Current y of the walk, reset to 1 on each call. It has the same range as x.
        /// </summary>
        private int y = 1;
        /// <summary>
        /// t grows by R / s per move, so it may hold a fraction of a second. The drawing file gets
        /// it rounded to whole seconds.
        /// </summary>
        private double t = 0; //Time

        /// <summary>
        /// Never more than the final t, because t adds up to about D / s as a double while stop
        /// truncates. With D = 150 and s = 4, t ends at 37.5.
        /// </summary>
        private int stop = 0;     //Simulation Time
        /// <summary>
        /// Serves both as the divisor of each step time and as the speed written into every setdest
        /// line. It is printed as an integer followed by ".0".
        /// </summary>
        private int s;         //Speed
        /// <summary>
        /// Gets one "x, y" line per visited point, the start point included. It is written to
        /// HILBERT.xls after the walk.
        /// </summary>
        private string op = "";
        /// <summary>
        /// Gets one setdest command per move; the start point has none. It is written to
        /// HILBERT.txt after the walk.
        /// </summary>
        private string ns2 = "";
        /// <summary>
        /// Holds only the latest "time x y" line. Each move overwrites it and appends it to
        /// Hilbert_Curve_Draw.txt straight away.
        /// </summary>
        private string draw = "";


        /// <summary>
        /// Fills output and Simulation_Duration and writes every result file under .\Hilbert_Curve,
        /// relative to the working directory, so that folder must exist. aspeed must not be zero,
        /// because stop = D / s would throw DivideByZeroException. Levels 1 to 4 emit the path of
        /// that level. Any level of 5 or more is taken as level 5. A level below 1 runs no branch,
        /// so only the start point is written.
        /// </summary>
        public void hilbert_curve(int nsensors, int aspeed, int curve_level, int Resolution, Label output, ProgressBar progress, TextBox Simulation_Duration)
        {
            // Every field the walk reads is reset or recomputed here, so repeated calls start
            // again at (1, 1) at time 0 with empty buffers.
            nn = nsensors;
            s = aspeed;
            // With curve_level = 7, n becomes 5, and nr, D, the branch and the header all use
            // level 5.
            n = Math.Min(curve_level, 5);
            nr = 0;
            x = 1;
            y = 1;
            t = 0;
            op = "";
            ns2 = "";

            // Each pass doubles nr and adds one, giving 1, 3, 7, 15 and 31 for levels 1 to 5. The
            // path visits (nr + 1)^2 = 4^n grid points.
            for (int i = 1; i <= n; i++)                     //The number of vertical and horizontal R segments
                nr = 2 * nr + 1;
            
            R = Resolution;
            // With n = 3 and R = 10, nr = 7 and L = 70, so the walk covers x and y from 1 to 71.
            L = nr * R;                                      //The length of the deployment area [meters]
            // The path has 4^n points, so 4^n - 1 moves of R. For example n = 2 and R = 10 give
            // D = 15 * 10 = 150 m. The cast truncates the double from Math.Pow, which is exact for
            // these small powers.
            D = ((int)Math.Pow(4, n) - 1) * R;

            // Integer division truncates. For example D = 150 and s = 4 give stop = 37 seconds.
            stop = D / s;                                    //Simulation Time [seconds]

            // These lines are added to whatever the label already shows, and that combined text is
            // what Results.xls receives below.
            output.Text += "Deployment Area = " + L + " x " + L + "  m^2\n\n";
            output.Text += "Number of Horizontal R Segments = " + nr + "\n\n";
            output.Text += "Total Trajectory Length = " + D + " m\n\n";
            output.Text += "Simulation Time = " + stop + " sec\n";  //stop-sec

            // The box gets the truncated whole-second value, the same number written to STime.txt.
            Simulation_Duration.Text = stop.ToString();

            //Logs
            using (var stream = new FileStream(@".\Hilbert_Curve\Results.xls", FileMode.Create))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(output.Text);
            }

            // STime.txt and Speed.txt each hold one number: stop and the unchanged aspeed.
            using (var stream = new FileStream(@".\Hilbert_Curve\STime.txt", FileMode.Create))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(stop);
            }

            using (var stream = new FileStream(@".\Hilbert_Curve\Speed.txt", FileMode.Create))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(aspeed);
            }


            // The start point goes into op and the draw file but gets no setdest line, so ns2
            // begins with the first move.
            op += x + ", " + y + "\n";

            // Math.Round rounds to even by default. With a step time of 2.5, the times 2.5 and 7.5
            // are written as 2 and 8.
            draw = Math.Round(t) + " " + x + " " + y;
            // Create empties the draw file. Every later write during the walk opens it with
            // Append, so this write must come first or lines from an earlier run would stay in the
            // file.
            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Create))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }

            // These are separate ifs, but n has one value, so at most one branch runs. Level 1 is
            // one bc_curve; with R = 10 it goes (1, 1), (11, 1), (11, 11), (1, 11).
            if (n == 1)
            {
                // Each branch resets the bar to the range 0 to 100 and sets it to 100 when its
                // walk returns. The steps in between only mark progress through the figures.
                int progressMax = 100;
                progress.Value = 0;
                progress.Maximum = progressMax;
                progress.Step = 1;

                progress.PerformStep();
                // The fields are passed by ref, so when the call returns, the object's x, y, t,
                // op, ns2 and draw hold the end state of the walk.
                bc_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                progress.Value = progressMax;
            }

            if (n == 2)
            {
                int progressMax = 100;
                progress.Value = 0;
                progress.Maximum = progressMax;
                progress.Step = 1;

                progress.PerformStep();

                // Level 2 is right_shape alone: 15 moves from (1, 1), ending at (1, 1 + 3R).
                right_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                progress.Value = progressMax;
            }

            if (n == 3)
            {
                int progressMax = 100;
                progress.Value = 0;
                progress.Maximum = progressMax;
                progress.Step = 1;

                progress.Increment(10);

                // Level 3 is q4_figure alone: 63 moves, ending 7R north of the start at (1, 1 +
                // 7R).
                q4_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                progress.Value = progressMax;
            }

            // Level 4 chains four level-3 figures with three joins, 4 * 63 + 3 = 255 moves.
            // Relative to the start: q3 ends at (7R, 0), a join goes to (8R, 0), q4 to (8R, 7R), a
            // join to (8R, 8R), q4 to (8R, 15R), a join to (7R, 15R), and q2 ends at (0, 15R).
            if (n == 4)
            {
                int progressMax = 100;
                progress.Value = 0;
                progress.Maximum = progressMax;
                progress.Step = 1;

                progress.Increment(10);

                q3_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                // Each joining move between figures is one R step. It takes R / s seconds, the same
                // as the moves inside the primitives.
                t += (double)R / s;                           //Period of time to move one R

                // Each join goes from the end point of one figure to the start point of the next,
                // so the direction here depends on the figures on both sides of it.
                x += R;
                // The anchor is node nn - 1, the last index when nodes are numbered from 0 and the
                // sensors come first. setdest gives the target x, y and speed in the
                // movement-script format the simulator reads.
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(10);

                q4_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                y += R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(10);

                q4_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                x -= R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(10);

                // q2_figure is the last figure here, and no join follows it. The walk ends at (1,
                // 1 + 15R).
                q2_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);
                // The marks add up to 70 before the bar is set to 100.
                progress.Increment(30);
                progress.Value = progressMax;

            }

            // Level 5 chains sixteen level-3 figures with fifteen joins, 16 * 63 + 15 = 1023
            // moves, ending at (1, 1 + 31R). The figures fill the four 16 by 16 point quadrants in
            // turn: lower left, lower right, upper right, upper left. The joins below give
            // positions relative to the start.
            if (n >= 5)
            {
                int progressMax = 100;
                progress.Value = 0;
                progress.Maximum = progressMax;
                progress.Step = 1;
                progress.Increment(7);

                q4_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // q4 has ended at (0, 7R). This join climbs to (0, 8R) for the first q3.
                y += R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q3_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join east from (7R, 8R) to (8R, 8R).
                x += R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q3_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join from (15R, 8R) down to (15R, 7R), so that q1 can descend to (15R, 0).
                y -= R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q1_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Crosses from the lower-left quadrant to the lower-right one, from (15R, 0) to
                // (16R, 0).
                x += R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q3_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join east from (23R, 0) to (24R, 0).
                x += R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }


                progress.Increment(7);

                q4_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join north from (24R, 7R) to (24R, 8R).
                y += R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q4_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join west from (24R, 15R) to (23R, 15R), so that q2 can run west to (16R, 15R).
                x -= R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q2_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Leaves the lower-right quadrant, from (16R, 15R) up to (16R, 16R).
                y += R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q3_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join east from (23R, 16R) to (24R, 16R).
                x += R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q4_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join north from (24R, 23R) to (24R, 24R).
                y += R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q4_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join west from (24R, 31R) to (23R, 31R).
                x -= R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q2_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Enters the upper-left quadrant, from (16R, 31R) to (15R, 31R).
                x -= R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q1_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join south from (15R, 24R) to (15R, 23R).
                y -= R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q2_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join west from (8R, 23R) to (7R, 23R).
                x -= R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(7);

                q2_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                t += (double)R / s;                           //Period of time to move one R

                // Join north from (0, 23R) to (0, 24R). The last q4 then climbs to (0, 31R).
                y += R;
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

                progress.Increment(5);

                // No join follows this figure, so the walk ends where it returns.
                q4_figure(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

                

                progress.Value = progressMax;
            }

            //Logs
            using (StreamWriter output_writer = new StreamWriter(@".\Hilbert_Curve\HILBERT.txt", false, Encoding.UTF8))
            {
                // The false argument overwrites any earlier HILBERT.txt. ns2 already ends in a
                // newline, so WriteLine leaves one empty line at the end.
                output_writer.WriteLine(ns2);
            }

            using (StreamWriter output_writer = new StreamWriter(@".\Hilbert_Curve\HILBERT.xls", false, Encoding.UTF8))
            {
                // The header row names the level n that was drawn. The op rows that follow are
                // "x, y" pairs separated by a comma and a space.
                output_writer.WriteLine("X,HILBERT CURVE Level_" + n);
                output_writer.WriteLine(op);
            }

            using (var stream = new FileStream(@".\Hilbert_Curve\Resolution.txt", FileMode.Create))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                // Records R, the step used for every move of this run.
                writer.WriteLine(R);
            }
        }                

        /// <summary>
        /// Level-3 figure: up_shape, right_shape, right_shape and down_shape, joined east, north
        /// and west, for 63 moves ending 7R north of its start. Relative path: up_shape to (3R, 0),
        /// join to (4R, 0), right_shape to (4R, 3R), join to (4R, 4R), right_shape to (4R, 7R),
        /// join to (3R, 7R), and down_shape to (0, 7R).
        /// </summary>
        void q4_figure(ref int x, ref int y, ref double t, ref int R, ref int s,  ref string op, ref string ns2, int nn, ref string draw)
        {
            up_shape(ref x, ref y, ref t, ref R, ref s,  ref op, ref ns2, nn, ref draw);

            // Every join in the composites follows the same steps: advance t by one step time,
            // shift one coordinate by R, then record the new point in ns2, op and the draw file,
            // just as the primitives do.
            t = t + (double)R / s;                           //Period of time to move one R

            x = x + R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;


            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }

            right_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y + R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            right_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x - R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            down_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);
        }

        /// <summary>
        /// Level-3 figure: right_shape, up_shape, up_shape and left_shape, joined north, east and
        /// south, ending 7R east of its start. Relative path: (0, 3R), (0, 4R), (3R, 4R), (4R, 4R),
        /// (7R, 4R), (7R, 3R), then left_shape down to (7R, 0).
        /// </summary>
        void q3_figure(ref int x, ref int y, ref  double t, ref int R, ref int s, ref string op, ref string ns2, int nn, ref string draw)
        {
            right_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y + R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            up_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x + R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            up_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y - R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            left_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);
        }

        /// <summary>
        /// Level-3 figure: left_shape, down_shape, down_shape and right_shape, joined south, west
        /// and north, ending 7R west of its start. Relative path: (0, -3R), (0, -4R), (-3R, -4R),
        /// (-4R, -4R), (-7R, -4R), (-7R, -3R), then right_shape up to (-7R, 0).
        /// </summary>
        void q2_figure(ref int x, ref int y, ref double t, ref int R, ref int s,  ref string op, ref string ns2, int nn, ref string draw)
        {
            left_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y - R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            down_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x - R;
            // Splitting "$ns_ " and "at " gives the same text as the other setdest lines.
            ns2 += "$ns_ " + "at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            down_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y + R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            right_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

        }

        /// <summary>
        /// Level-3 figure: down_shape, left_shape, left_shape and up_shape, joined west, south and
        /// east, ending 7R south of its start. Relative path: (-3R, 0), (-4R, 0), (-4R, -3R), (-4R,
        /// -4R), (-4R, -7R), (-3R, -7R), then up_shape east to (0, -7R).
        /// </summary>
        void q1_figure(ref int x, ref int y, ref double t, ref int R, ref int s, ref string op, ref string ns2, int nn, ref string draw)
        {
            down_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x - R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            left_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y - R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            left_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x + R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            up_shape(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);
        }

        /// <summary>
        /// Level-2 figure: n_curve, bc_curve, bc_curve and u_curve, joined east, north and west,
        /// for 15 moves ending 3R north. With R = 10 from (1, 1), the joins land on (21, 1), (21,
        /// 21) and (11, 31), and the figure ends at (1, 31).
        /// </summary>
        void right_shape(ref int x, ref int y, ref double t, ref int R, ref int s, ref string op, ref string ns2, int nn, ref string draw)
        {
            n_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x + R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            bc_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y + R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            bc_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x - R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            u_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);
        }

        /// <summary>
        /// Level-2 figure: bc_curve, n_curve, n_curve and c_curve, joined north, east and south,
        /// ending 3R east. Relative path: (0, R), (0, 2R), (R, 2R), (2R, 2R), (3R, 2R), (3R, R),
        /// then c_curve down to (3R, 0).
        /// </summary>
        void up_shape(ref int x, ref int y,  ref double t, ref int R, ref int s, ref string op, ref string ns2, int nn, ref string draw)
        {
            bc_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y + R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            n_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x + R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            n_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y - R;
            ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            c_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);
        }

        /// <summary>
        /// Level-2 figure: u_curve, c_curve, c_curve and n_curve, joined west, south and east,
        /// ending 3R south. Relative path: (-R, 0), (-2R, 0), (-2R, -R), (-2R, -2R), (-2R, -3R),
        /// (-R, -3R), then n_curve to (0, -3R).
        /// </summary>
        void left_shape(ref int x, ref int y, ref double t, ref int R, ref int s, ref string op, ref string ns2, int nn, ref string draw)
        {
            u_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x - R;
            ns2 += "$ns_ " + "at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            c_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y - R;
            ns2 += "$ns_ " + "at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            c_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x + R;
            ns2 += "$ns_ " + "at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            n_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

        }

        /// <summary>
        /// Level-2 figure: c_curve, u_curve, u_curve and bc_curve, joined south, west and north,
        /// ending 3R west. Relative path: (0, -R), (0, -2R), (-R, -2R), (-2R, -2R), (-3R, -2R),
        /// (-3R, -R), then bc_curve to (-3R, 0).
        /// </summary>
        void down_shape(ref int x, ref int y, ref double t, ref int R, ref int s, ref string op, ref string ns2, int nn, ref string draw)
        {
            c_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y - R;
            ns2 += "$ns_ " + "at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            u_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            x = x - R;
            ns2 += "$ns_ " + "at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            u_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

            t = t + (double)R / s;                           //Period of time to move one R

            y = y + R;
            ns2 += "$ns_ " + "at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + s + ".0\"\n";

            op += x + ", " + y + "\n";

            draw = Math.Round(t) + " " + x + " " + y;

            using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                writer.WriteLine(draw);
            }


            bc_curve(ref x, ref y, ref t, ref R, ref s, ref op, ref ns2, nn, ref draw);

        }

        /// <summary>
        /// Three moves of res: west, south, east. The anchor ends one res south of where it started.
        /// With res = 10 from (21, 21) it visits (11, 21), (11, 11), (21, 11).
        /// </summary>
        void c_curve(ref int x, ref int y,  ref double t, ref int res, ref int speed, ref string op, ref string ns2, int nn, ref string draw)
        {
            // The loop index picks the direction of each of the three moves. Time, buffers and the
            // draw file are then updated the same way after each move.
            for (int i = 1; i <= 3; i++)
            {
                t = t + (double)res / speed;                 //Period of time to move one R
                if (i == 1)
                    x = x - res;                     //Move West
                else if (i == 2)
                    y = y - res;                     //Move South
                else if (i == 3)
                    x = x + res;                     //Move East

                // With nn = 5, speed = 4 and res = 10, the first move from (21, 21) at t = 2.5
                // gives: $ns_ at 2.5 "$node_(4) setdest 11.0 21.0 4.0".
                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + speed + ".0\"\n";

                op += x + ", " + y + "\n";

                // The draw line gets t rounded to whole seconds, while the ns2 line above keeps
                // the exact t.
                draw = Math.Round(t) + " " + x + " " + y;

                // The draw file is opened and closed once per move, so its lines reach disk as the
                // walk goes on, while ns2 and op stay in memory until hilbert_curve writes them.
                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

            }
        }

        /// <summary>
        /// Three moves of res: south, west, north. The anchor ends one res west of where it started.
        /// </summary>
        void u_curve(ref int x, ref int y, ref double t, ref int res, ref int speed, ref string op, ref string ns2, int nn, ref string draw)
        {
            // With res = 10 from (21, 21), the moves visit (21, 11), (11, 11) and (11, 21).
            for (int i = 1; i <= 3; i++)
            {
                // This uses the same step time as the other primitives, res / speed.
                t = t + (double)res / speed;
                if (i == 1)
                    y = y - res;
                else if (i == 2)
                    x = x - res;
                else if (i == 3)
                    y = y + res;

                ns2 += "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + speed + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;

                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

            }
        }

        /// <summary>
        /// Three moves of res: north, east, south. The anchor ends one res east of where it started.
        /// </summary>
        void n_curve(ref int x, ref int y, ref double t, ref int res, ref int speed, ref string op, ref string ns2, int nn, ref string draw)
        {
            // With res = 10 from (1, 1), the moves visit (1, 11), (11, 11) and (11, 1).
            for (int i = 1; i <= 3; i++)
            {
                t = t + (double)res / speed;
                if (i == 1)
                    y = y + res;
                else if (i == 2)
                    x = x + res;
                else if (i == 3)
                    y = y - res;

                ns2 += "$ns_ " + "at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + speed + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;

                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

            }
        }

        /// <summary>
        /// Three moves of res: east, north, west. The anchor ends one res north of where it started.
        /// This is also the whole level-1 path.
        /// </summary>
        void bc_curve(ref int x, ref int y, ref double t, ref int res, ref int speed, ref string op, ref string ns2, int nn, ref string draw)
        {
            // With res = 10 from (1, 1), the moves visit (11, 1), (11, 11) and (1, 11), which
            // traces three sides of one grid square.
            for (int i = 1; i <= 3; i++)
            {
                // A level-1 walk with R = 10 and s = 4 takes three steps of 2.5 s, ending at t =
                // 7.5, while stop = 30 / 4 truncates to 7.
                t = t + (double)res / speed;
                if (i == 1)
                    x = x + res;
                else if (i == 2)
                    y = y + res;
                else if (i == 3)
                    x = x - res;

                ns2 += "$ns_ " + "at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + y + ".0 " + speed + ".0\"\n";

                op += x + ", " + y + "\n";

                draw = Math.Round(t) + " " + x + " " + y;

                using (var stream = new FileStream(@".\Hilbert_Curve\Hilbert_Curve_Draw.txt", FileMode.Append))
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.WriteLine(draw);
                }

            }
        }


    }
}
