/*
 * Computes a rectangular spiral route for one mobile node over a square area and writes it out in
 * several forms. square_spiral derives the area side, path length and run time from its inputs,
 * then shows and saves a summary. It then walks the spiral leg by leg, appending a timed setdest
 * command to SQUARE_SPIRAL.txt and a "time x y" line to SQUARE_SPIRAL_DRAW.txt at each corner.
 * Every corner is also gathered in op, which is written to SQUARE_SPIRAL.xls at the end. The
 * relative SQUARE_SPIRAL folder must exist, or FileStream throws DirectoryNotFoundException.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SQUARE_SPIRAL
{
    public class SpiralPathGenerator
    {
        private double nr = 0;
        private double D = 0;
        /// <summary>
        /// Simulated clock in seconds; each leg advances it by leg length over speed, and it stamps
        /// the next command.
        /// </summary>
        private double t = 0;
        private double s;
        private int nn;
        private double n;
        private double R;
        private double L;
        private double stop = 0;
        /// <summary>
        /// op gathers every visited point as "x, y" lines, while ns2 and draw hold only the latest
        /// command and draw line.
        /// </summary>
        string op = "";
        string ns2 = "";
        string draw = "";
        double x = 0;
        double y = 0;

        public void square_spiral(int nsensors, int aspeed, int NHR, int Resolution, Label output, ProgressBar progress, TextBox Simulation_Duration)
        {
            nn = nsensors;
            s = aspeed;
            nr = NHR;
            // n counts leg pairs, so an odd nr makes it fractional, e.g. 1.5 for nr 3, which
            // carries into the turn count and D.
            n = nr / 2;
            R = Resolution;
            L = nr * R;
            // D is the summed leg length: two legs of i*R for i = 1..nr plus a closing leg of
            // nr*R. Example nr 4, R 10: n 2, D = 2*2*10*5 + 40 = 240, which matches 2*10*(1+2+3+4)
            // + 40.
            D = 2 * n * R * (2 * n + 1) + 2 * n * R;
            // Path length over speed, e.g. 240 m at 2 m/s gives 120 s; a speed of 0 yields
            // Infinity instead of throwing, because these are doubles.
            stop = D / s;
            // Even nr starts at the centre, and odd nr shifts x up and y down by R/2, so the
            // corners span exactly L plus 1 on each axis. Example nr 3, R 10: L 30, start (21,
            // 11), corners range 1..31.
            if (nr % 2 == 0)
            {
                x = L / 2 + 1;
                y = L / 2 + 1;
            }
            else
            {
                x = L / 2 + R / 2 + 1;
                y = L / 2 - R / 2 + 1;
            }
            output.Text = output.Text + "Deployment Area = " + L + " x " + L + "  m^2\n\n";
            output.Text = output.Text + "Number of Spiral Turns = " + (n + 0.25) + "\n\n";
            output.Text = output.Text + "Anchor Initial Position = (" + x + " ," + y + ")\n\n";
            output.Text = output.Text + "Trajectory Length = " + Math.Round(D) + " m\n\n";
            output.Text = output.Text + "Simulation Time = " + Math.Round(stop) + " sec\n";

            Simulation_Duration.Text = Math.Round(stop).ToString();

            // Results.xls gets the whole label text, including anything the label held before this
            // call, since lines are appended to it.
            using (StreamWriter strwriter = new StreamWriter(new FileStream(".\\SQUARE_SPIRAL\\Results.xls", FileMode.Create), Encoding.UTF8))
            {
                strwriter.WriteLine(output.Text);
            }

            using (StreamWriter strwriter = new StreamWriter(new FileStream(".\\SQUARE_SPIRAL\\STime.txt", FileMode.Create), Encoding.UTF8))
            {
                strwriter.WriteLine(Math.Round(stop));
            }

            using (StreamWriter strwriter = new StreamWriter(new FileStream(".\\SQUARE_SPIRAL\\Speed.txt", FileMode.Create), Encoding.UTF8))
            {
                strwriter.WriteLine(aspeed);
            }

            // The start point becomes the first row of op and the first draw line, stamped at the
            // current t.
            op = op + x + ", " + y + "\n";
            draw = Math.Round(t) + " " + x + " " + y;


            // Opening with FileMode.Create and writing nothing empties the command file, so the
            // appends below start from a blank file.
            using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL.txt", FileMode.Create), Encoding.UTF8))
            {
            }

            using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL_DRAW.txt", FileMode.Create), Encoding.UTF8))
            {
                strwriter.WriteLine(draw);
            }


            progress.Maximum = (int)nr;
            progress.Value = 0;
            progress.Step = 1;

            int i;
            // Pass i makes two legs of i*R, so each pass grows the legs by R. Odd i moves +y then
            // -x, and even i moves -y then +x, keeping one direction of rotation.
            for (i = 1; i <= nr; i++)
            {
                progress.Increment(1);
                if (i % 2 != 0)
                {
                    y = y + (i * R);
                    // Stamped with the time the leg begins, before t is advanced, and always
                    // addressed to node nn - 1.
                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                    op = op + x + ", " + y + "\n";
                    draw = Math.Round(t) + " " + x + " " + y;

                    using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL.txt", FileMode.Append), Encoding.UTF8))
                    {
                        strwriter.WriteLine(ns2);
                    }

                    using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL_DRAW.txt", FileMode.Append), Encoding.UTF8))
                    {
                        strwriter.WriteLine(draw);
                    }
                    // Advances the clock by this leg's travel time before the next command is
                    // stamped.
                    t = t + (i * R / s);
                    x = x - (i * R);
                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                    op = op + x + ", " + y + "\n";
                    draw = Math.Round(t) + " " + x + " " + y;

                    using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL.txt", FileMode.Append), Encoding.UTF8))
                    {
                        strwriter.WriteLine(ns2);
                    }

                    using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL_DRAW.txt", FileMode.Append), Encoding.UTF8))
                    {
                        strwriter.WriteLine(draw);
                    }
                    t = t + (i * R / s);
                }
                else
                {
                    y = y - (i * R);
                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                    op = op + x + ", " + y + "\n";
                    draw = Math.Round(t) + " " + x + " " + y;

                    using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL.txt", FileMode.Append), Encoding.UTF8))
                    {
                        strwriter.WriteLine(ns2);
                    }

                    using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL_DRAW.txt", FileMode.Append), Encoding.UTF8))
                    {
                        strwriter.WriteLine(draw);
                    }
                    t = t + (i * R / s);
                    x = x + (i * R);
                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                    op = op + x + ", " + y + "\n";
                    draw = Math.Round(t) + " " + x + " " + y;

                    using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL.txt", FileMode.Append), Encoding.UTF8))
                    {
                        strwriter.WriteLine(ns2);
                    }

                    using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL_DRAW.txt", FileMode.Append), Encoding.UTF8))
                    {
                        strwriter.WriteLine(draw);
                    }
                    t = t + (i * R / s);
                }
            }

            // After the loop i is nr + 1, so this closing leg is nr*R long and draws the outer
            // square's last side. An even nr ends on an even pass, so the leg continues in +y; an
            // odd nr continues in -y.
            if (nr % 2 == 0)
            {
                y = y + (i - 1) * R;
                ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                op = op + x + ", " + y + "\n";
                draw = Math.Round(t) + " " + x + " " + y;

                using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL.txt", FileMode.Append), Encoding.UTF8))
                {
                    strwriter.WriteLine(ns2);
                }

                using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL_DRAW.txt", FileMode.Append), Encoding.UTF8))
                {
                    strwriter.WriteLine(draw);
                }
            }
            else
            {
                y = y - (i - 1) * R;
                ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                op = op + x + ", " + y + "\n";
                draw = Math.Round(t) + " " + x + " " + y;

                using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL.txt", FileMode.Append), Encoding.UTF8))
                {
                    strwriter.WriteLine(ns2);
                }

                using (StreamWriter strwriter = new StreamWriter(new FileStream("SQUARE_SPIRAL\\SQUARE_SPIRAL_DRAW.txt", FileMode.Append), Encoding.UTF8))
                {
                    strwriter.WriteLine(draw);
                }
            }

            // Create and write the csv file
            using (StreamWriter file = new StreamWriter("SQUARE_SPIRAL\\SQUARE_SPIRAL.xls", false, Encoding.UTF8))
            {
                // Despite the .xls name, the content is comma-separated text: a header row, then
                // one "x, y" line per corner in the order visited.
                file.WriteLine("X,SQUARE_SPIRAL");
                file.WriteLine(op);
            }
        }
    }
}
