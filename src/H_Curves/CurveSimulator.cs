/*
 * Builds a back-and-forth waypoint path for one mobile node across an n by n grid of R-metre
 * cells, starting at (1, 1). It writes the path out as timed ns-2 style setdest commands, a
 * coordinate list and a time/position trace. H_Curves chooses a sequence of the static movement
 * helpers from n's remainder modulo 4. It passes the instance's position, clock, distance and text
 * buffers by ref, so each helper continues from where the previous one stopped. After the path is
 * built, the totals are shown on the form and saved to several files under .\H_Curves.
 */
using System;

namespace H_Curves
{

    public class CurveSimulator
    {

        /// <summary>
        /// Running path length in metres. Each leg adds its own length, so after the walk it is the
        /// total used to compute stop.
        /// </summary>
        double D = 0.0;
        /// <summary>
        /// Simulation clock in seconds. Each waypoint is stamped with the value before the leg's
        /// travel time is added, so a command's time is when that leg starts.
        /// </summary>
        double t = 0.0;
        /// <summary>
        /// s is the speed taken from the int aspeed. stop is only set at the end, as D / s.
        /// </summary>
        double s, stop = 0.0;
        int n = 0;
        /// <summary>
        /// Number of sensors. The helpers only use it to write node index nn - 1 into every
        /// command.
        /// </summary>
        int nn;
        /// <summary>
        /// Current position, which starts at (1, 1). H_Curves does not reset it, and it does not
        /// reset t, D or ns2 either. A second call on the same instance continues from where the
        /// last walk ended.
        /// </summary>
        double x = 1.0, y = 1.0;
        int R;
        /// <summary>
        /// Comma-separated list of rounded waypoints, later written below the header line of
        /// H_Curves.xls.
        /// </summary>
        string op = "";
        /// <summary>
        /// Accumulated command script. Each waypoint adds one line of the form: $ns_ at t
        /// "$node_(nn-1) setdest x y s.0".
        /// </summary>
        string ns2 = "";
        /// <summary>
        /// Most recent "time x y" trace line, rounded. Each helper overwrites it and appends it to
        /// H_Curves_Draw.txt.
        /// </summary>
        string draw = "";


        /// <summary>
        /// Runs one full simulation. It copies the inputs into fields, walks the path chosen by n,
        /// then reports length and duration on the label and textbox and writes the result files.
        /// The relative paths need a .\H_Curves directory under the working directory, because
        /// FileStream cannot create missing folders.
        /// </summary>
        public void H_Curves(int nsensors, int aspeed, int NHR, int Resolution, System.Windows.Forms.Label output, System.Windows.Forms.ProgressBar progress, System.Windows.Forms.TextBox Simulation_Duration)
        {
            nn = nsensors;
            s = aspeed;
            R = Resolution;
            n = NHR;


            // Side length is n * R, so n = 4 with R = 10 reports an area of 40 x 40.
            output.Text = output.Text + "Deployment Area = " + (n * R) + " x " + (n * R) + "  m^2\n\n";

            using (var fs = new System.IO.FileStream(".\\H_Curves\\Speed.txt", System.IO.FileMode.Create))
            using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                sw.WriteLine(aspeed);
            }

            // With the initial state this is "0 1 1": time 0 at the start point.
            draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
            // FileMode.Create truncates the trace. Every helper then reopens it in Append mode, so
            // this must run before any movement or lines from an earlier run would remain.
            using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Create))
            using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                sw.WriteLine(draw);
            }


            // Resets the coordinate list to the start point. This is the only buffer that H_Curves
            // clears.
            op = x + ", " + y + "\n";
            // The progress bar counts up to n, but the loops below increment it only once per
            // pass. The final value is forced to n afterwards.
            progress.Maximum = n;
            progress.Value = 0;
            progress.Step = 1;
            // For n = 1 with R = 10 the path is (1,11), then (11,11), then back down to (11,1),
            // giving D = 30.
            if (n == 1)
            {
                h_curve(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                y_down(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
            }
            else
            {
                // Handles n that is a multiple of 4, and also n = 2 and n = 3. For n = 0 this
                // branch is taken but the loop runs zero times, so no waypoints are produced and D
                // stays 0.
                if (n % 4 == 0 || n == 2 | n == 3)
                {
                    // For multiples of 4 this runs n / 4 passes. For n = 2 and n = 3 the condition
                    // stays true, so termination depends on the break at the bottom.
                    for (int i = 1; (i <= n / 4) || (n == 2) || n == 3; i++)
                    {
                        progress.Increment(1);
                        h_curve(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);

                        // Even n ends a rightward zigzag at its starting height, so a second step
                        // up is added before turning back.
                        if (n % 2 == 0)
                        {
                            y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        }

                        // Trace for n = 3: h_curve, y_up, h_curve_half_odd, then the loop exits,
                        // because the n != 3 block is skipped and the break follows.
                        if (n != 2)
                        {
                            if (n % 2 == 0)
                                h_curve_half_even(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                            else
                                h_curve_half_odd(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        }

                        // Trace for n = 2: h_curve, y_up, y_up, line_left, break. The half-offset
                        // return and the extra y_up are both skipped.
                        if (n != 3)
                        {

                            if (n != 2)
                            {
                                y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                            }

                            // For n = 4 the single pass is h_curve, y_up, y_up, h_curve_half_even,
                            // y_up, y_up, line_right. The closing straight run is added only on
                            // the last pass (i == n / 4).
                            if (n % 4 == 0)
                            {
                                y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                                if (i == n / 4)
                                    line_right(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                            }
                            else
                                line_left(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);

                        }
                        if (n == 2 || n == 3)
                            break;
                    }
                }
                else if (n % 2 != 0 && n >= 5)
                {
                    // max_32 becomes n only when n has the form 4k + 1 (5, 9, 13 and so on). For n
                    // of the form 4k + 3 it stays 0.
                    int max_32 = 0;
                    for (int i = 5; i < 1000000; i = i + 4)
                    {
                        if (n == i)
                        {
                            max_32 = i;
                            break;
                        }
                    }

                    // max_12 ends as (n - 1) / 4 when n is 4k + 1, for example 2 for n = 9.
                    // Otherwise the search runs to the cap of 1000000, and the loop below is
                    // skipped by its n == max_32 test.
                    int max_12 = 0;

                    for (max_12 = 0; max_12 < 1000000; max_12++)
                    {
                        if (n == 4 * max_12 + 1)
                            break;
                    }



                    // Each pass climbs one full zigzag right and returns half-offset left. For n =
                    // 5 (max_12 = 1): h_curve, y_up, h_curve_half_odd, y_up, then the final
                    // h_curve and y_down.
                    for (int i = 1; i <= max_12 && n == max_32; i++)
                    {
                        progress.Increment(1);
                        h_curve(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);

                        h_curve_half_odd(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);

                        y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        // Only on the last pass does the path cross once more to the right and
                        // step down, instead of starting another pair.
                        if (n == 4 * i + 1)
                        {
                            h_curve(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                            y_down(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        }
                    }

                    // max_33 becomes n only when n has the form 4k + 3 (7, 11 and so on). This
                    // keeps the next loop from running when n is 4k + 1.
                    int max_33 = 0;
                    for (int i = 7; i < 1000000; i = i + 4)
                    {
                        if (n == i)
                        {
                            max_33 = i;
                            break;
                        }
                    }

                    int max_13 = 0;

                    for (max_13 = 0; max_13 < 1000000; max_13++)
                    {
                        // The increment before break makes max_13 equal (n - 3) / 4 + 1, so n = 7
                        // gives 2 passes.
                        if (n == 4 * max_13 + 3)
                        {
                            max_13++;
                            break;
                        }
                    }

                    // Here i is advanced by hand at the end of the body, so the break below can
                    // exit after the half-offset return and before its trailing y_up. For n = 7,
                    // pass 1 is h_curve, y_up, h_curve_half_odd, y_up, and pass 2 is h_curve,
                    // y_up, h_curve_half_odd, then stop.
                    for (int i = 1; i <= max_13 && n == max_33;)
                    {
                        progress.Increment(1);
                        h_curve(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);

                        h_curve_half_odd(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        if (i == max_13)
                            break;
                        y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        i++;
                    }
                }
                else if (n % 4 == 2 && n >= 6)
                {
                    // max_34 becomes n only for n = 6, 10, 14 and so on, which is the form 4k + 2
                    // from 6 upward.
                    int max_34 = 0;
                    for (int i = 6; i < 1000000; i = i + 4)
                    {
                        if (n == i)
                        {
                            max_34 = i;
                            break;
                        }
                    }

                    // max_14 ends as (n - 2) / 4, for example 1 for n = 6.
                    int max_14 = 0;
                    for (max_14 = 0; max_14 < 1000000; max_14++)
                    {
                        if (n == 4 * max_14 + 2)
                            break;
                    }


                    // Even n needs two steps up between each rightward and leftward zigzag,
                    // because the even-length zigzag ends at its starting height.
                    for (int i = 1; i <= max_14 && n == max_34; i++)
                    {
                        progress.Increment(1);
                        h_curve(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        h_curve_half_even(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);

                        // On the last pass a final rightward zigzag and two steps up are followed
                        // by a straight run of n cells back to the left. For n = 6 that run takes
                        // x from 61 back to 1 when R = 10.
                        if (n == 4 * i + 2)
                        {
                            h_curve(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                            y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                            y_up(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                            line_left(n, ref x, ref y, R, s, ref t, ref ns2, ref op, ref draw, nn, ref D);
                        }
                    }
                }
            }
            progress.Value = n;
            // Every leg adds length / s to t and length to D, so stop equals the final t. With D =
            // 300 and s = 5, stop is 60. A speed of 0 makes this division, and every R / s step,
            // an infinite double.
            stop = D / s;
            output.Text = output.Text + "Total Trajectory Length = " + D + " m\n\n";
            output.Text = output.Text + "Simulation Time = " + Math.Round(stop) + " sec\n\n";
            Simulation_Duration.Text = Math.Round(stop).ToString();

            // Saves the label's entire text, including anything it held before this call, not just
            // the lines added here.
            using (var fs = new System.IO.FileStream(".\\H_Curves\\Results.xls", System.IO.FileMode.Create))
            using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                sw.WriteLine(output.Text);
            }


            using (var fs = new System.IO.FileStream(".\\H_Curves\\STime.txt", System.IO.FileMode.Create))
            using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                sw.WriteLine(Math.Round(stop));
            }

            // op lines use ", " as the separator and are written as plain UTF-8 text despite the
            // .xls extension.
            using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves.xls", System.IO.FileMode.Create))
            using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                sw.WriteLine("X,H_Curves");
                sw.WriteLine(op);
            }

            // Writes the whole command script built up in ns2 during the walk.
            using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves.txt", System.IO.FileMode.Create))
            using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                sw.WriteLine(ns2);
            }

        }

        /// <summary>
        /// Single leg of R metres downward. Like every helper, it records the waypoint in ns2, op
        /// and the trace file, then advances t by R / s.
        /// </summary>
        private static void y_down(int n, ref double x, ref double y, int R, double s, ref double t, ref string ns2, ref string op, ref string draw, int nn, ref double D)
        {
            y = y - R;
            D = D + R;
            // Command for the last sensor index, nn - 1.
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            // Math.Round uses banker's rounding here, so a half-cell x such as 23.5 prints as 24
            // but 22.5 prints as 22. ns2 keeps the exact value.
            op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
            draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
            using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
            using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                sw.WriteLine(draw);
            }
            t = t + R / s;
        }

        /// <summary>
        /// Single leg of R metres upward, in the same format as y_down.
        /// </summary>
        private static void y_up(int n, ref double x, ref double y, int R, double s, ref double t, ref string ns2, ref string op, ref string draw, int nn, ref double D)
        {
            y = y + R;
            D = D + R;
            // s is a whole number because it came from an int, so it prints without decimals and
            // the ".0" suffix gives, for example, 5.0.
            ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
            op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
            draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
            using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
            using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                sw.WriteLine(draw);
            }
            t = t + R / s;
        }

        /// <summary>
        /// Zigzags right across n columns. Each column is one vertical leg, up for odd i and down
        /// for even i, followed by one rightward leg of R, so it emits 2n waypoints and adds 2nR to
        /// D. With n = 2, R = 10 and a start at (1,1): (1,11), (11,11), (11,1), (21,1). Odd n
        /// finishes R higher than it started, and even n finishes at the starting height.
        /// </summary>
        private static void h_curve(int n, ref double x, ref double y, int R, double s, ref double t, ref string ns2, ref string op, ref string draw, int nn, ref double D)
        {
            for (int i = 1; i <= n; i++)
            {
                if ((i % 2) == 0)
                    y = y - R;
                else
                    y = y + R;
                D = D + R;
                ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(draw);
                }

                // Travel time is charged after the waypoint is logged, so the next command starts
                // when this leg ends.
                t = t + R / s;
                x = x + R;
                D = D + R;
                ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(draw);
                }

                t = t + R / s;
            }
        }

        /// <summary>
        /// Zigzags left across n columns, offset by half a cell at each end. It goes left R/2, then
        /// for i = 2..n steps up (even i) or down (odd i) and left R, then down and left R/2 at i =
        /// n + 1. The horizontal total is nR and the vertical legs cancel for even n. With n = 4
        /// and R = 10 from x = 41 it visits x = 36, 26, 16, 6, 1, returning to x = 1.
        /// </summary>
        private static void h_curve_half_even(int n, ref double x, ref double y, int R, double s, ref double t, ref string ns2, ref string op, ref string draw, int nn, ref double D)
        {
            for (int i = 1; i <= n + 1; i++)
            {
                // The first and last iterations differ only in that the last also takes the
                // closing downward leg before its half step.
                if (i == 1 || i == (n + 1))
                {
                    if (i == (n + 1))
                    {
                        y = y - R;
                        D = D + R;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                        op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                        using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }
                        t = t + R / s;
                    }
                    x = x - R / 2.0;
                    D = D + R / 2.0;
                    ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                    op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                    draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                    using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                    using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(draw);
                    }

                    // A half-cell leg takes half the time, R / (2s).
                    t = t + R / (2 * s);
                }
                else
                {
                    // Vertical direction alternates, starting upward at i = 2. For even n this
                    // gives n/2 ups and n/2 - 1 downs before the final down.
                    if ((i % 2) == 0)
                    {
                        y = y + R;
                        D = D + R;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                        op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                        using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }

                        t = t + R / s;
                    }
                    else
                    {
                        y = y - R;
                        D = D + R;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                        op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                        using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }

                        t = t + R / s;
                    }

                    x = x - R;
                    D = D + R;
                    ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                    op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                    draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                    using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                    using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(draw);
                    }

                    t = t + R / s;
                }
            }
        }

        /// <summary>
        /// Zigzags left across n columns with half-cell ends, for odd n. It goes left R/2, then for
        /// i = 2..n+1 takes a vertical leg (up for even i) and a left leg of R, with only R/2 on
        /// the last one. For n = 3 and R = 10 from x = 31 it visits x = 26, 16, 6, 1. It ends R
        /// above where it started, because the n vertical legs include one more up than down.
        /// </summary>
        private static void h_curve_half_odd(int n, ref double x, ref double y, int R, double s, ref double t, ref string ns2, ref string op, ref string draw, int nn, ref double D)
        {
            for (int i = 1; i <= n + 1; i++)
            {
                if (i == 1)
                {
                    x = x - R / 2.0;
                    D = D + R / 2.0;
                    ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                    op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                    draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                    using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                    using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(draw);
                    }

                    t = t + R / (2 * s);
                }
                else
                {
                    // The vertical leg comes before the horizontal one in every column after the
                    // first, so each column edge is traversed in full.
                    if ((i % 2) == 0)
                    {
                        y = y + R;
                        D = D + R;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                        op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                        using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }

                        t = t + R / s;
                    }
                    else
                    {
                        y = y - R;
                        D = D + R;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                        op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                        using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }

                        t = t + R / s;
                    }
                    // Only the final column ends with a half step, so the total horizontal travel
                    // is R/2 + (n - 1)R + R/2 = nR.
                    if (i == (n + 1))
                    {
                        x = x - R / 2.0;
                        D = D + R / 2.0;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                        op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                        using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }
                        t = t + R / (2 * s);
                    }
                    else
                    {
                        x = x - R;
                        D = D + R;
                        ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                        op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                        using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }
                        t = t + R / s;
                    }

                }
            }
        }

        /// <summary>
        /// Straight run of n legs of R to the right. Each leg is logged separately, so n waypoints
        /// are added rather than one long move.
        /// </summary>
        private static void line_right(int n, ref double x, ref double y, int R, double s, ref double t, ref string ns2, ref string op, ref string draw, int nn, ref double D)
        {
            for (int i = 1; i <= n; i++)
            {
                x = x + R;
                D = D + R;
                ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(draw);
                }
                t = t + R / s;
            }
        }
        /// <summary>
        /// Straight run of n legs of R to the left. For n = 2 and R = 10 starting at x = 21, it
        /// passes x = 11 and ends at x = 1.
        /// </summary>
        private static void line_left(int n, ref double x, ref double y, int R, double s, ref double t, ref string ns2, ref string op, ref string draw, int nn, ref double D)
        {
            for (int i = 1; i <= n; i++)
            {
                x = x - R;
                D = D + R;
                ns2 = ns2 + "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (var fs = new System.IO.FileStream(".\\H_Curves\\H_Curves_Draw.txt", System.IO.FileMode.Append))
                using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(draw);
                }
                t = t + R / s;
            }
        }
    }
}
