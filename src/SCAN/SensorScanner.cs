/*
 * Builds a serpentine sweep path for one mobile node across a square area and writes it to files.
 * RunScan derives the area side, column count, path length and run time from its inputs, shows
 * them on a label and saves them. It then walks the columns left to right, emitting ns-2 setdest
 * commands, rounded time-and-position lines and a coordinate list. The fields x, y, t and op carry
 * the walk's position, clock and collected points between loop passes.
 */
using System.Linq;
using System.Text;
using System.IO;

namespace SCAN
{
    public class SensorScanner
    {
        /// <summary>
        /// x and y start at 1, so every waypoint is offset one metre from the origin; y never
        /// changes and serves as the bottom row, while x grows by R per column.
        /// </summary>
        private int nn = 0, n = 0, R = 0, L = 0, x = 1, y = 1, yv = 0, yh = 0, vs = 0,
                    s, D = 0, stop = 0;
        /// <summary>
        /// t, x and op are set only by their initializers, so a second RunScan on the same instance
        /// continues from the previous clock, column and point list.
        /// </summary>
        private double t = 0;
        private string op = "", ns2 = "", draw = "";

        public void RunScan(int nsensors, int aspeed, int NHR, int Resolution, System.Windows.Forms.Label output,
            System.Windows.Forms.ProgressBar progress, System.Windows.Forms.TextBox Simulation_Duration)
        {
            nn = nsensors;
            s = aspeed;
            n = NHR;
            R = Resolution;

            // Example: n=4, R=10, s=5 gives L=40, vs=5 columns, D=(4+2)*40=240 and stop=48.
            L = n * R;
            vs = L / R + 1;
            D = (L / R + 2) * L;
            // Integer division truncates, so D=240 with s=7 gives 34; an s of zero throws.
            stop = (D / s);

            output.Text += "Deployment Area = " + L + " x " + L + "  m^2\n\n";
            output.Text += "Length of Vertical Segment L = " + L + "  m\n\n";
            output.Text += "Number of Vertical Segments = " + vs + "\n\n";
            output.Text += "Total Trajectory Length = " + D + " m\n\n";
            output.Text += "Simulation Time = " + stop + " sec\n\n";

            Simulation_Duration.Text = stop.ToString();

            // The summary lines above are appended to the label, so Results.xls also gets any text
            // already on it.
            using (FileStream fs = new FileStream(@".\SCAN\Results.xls", FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(output.Text);
                }
            }

            using (FileStream fs = new FileStream(@".\SCAN\STime.txt", FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(stop);
                }
            }

            using (FileStream fs = new FileStream(@".\SCAN\Speed.txt", FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(aspeed);
                }
            }

            // The start point (1,1) goes into the coordinate list, but no setdest command is
            // written for it.
            op += x + ", " + y + "\n";

            progress.Maximum = vs;
            progress.Value = 0;
            progress.Step = 1;

            for (int i = 0; i < vs; i++)
            {
                progress.Increment(1);

                // The first pass covers the first column, from the start straight up to y+L at
                // time 0, and creates SCAN.txt and SCAN_DRAW.txt; later passes append to them, so
                // this pass must come first.
                if (i == 0)
                {
                    // The node index nn-1 is the last of nn nodes counted from zero.
                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + (y + L) + ".0 " + s + ".0\"";
                    op += x + ", " + (y + L) + "\n";
                    draw = System.Math.Round(t) + " " + x + " " + (y + L);

                    using (FileStream fs = new FileStream(@".\SCAN\SCAN.txt", FileMode.Create))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(ns2);
                        }
                    }

                    using (FileStream fs = new FileStream(@".\SCAN\SCAN_DRAW.txt", FileMode.Create))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }
                    }
                }
                else
                {
                    x = x + R;
                    // Each later column gets two waypoints: first the new x on the row where the
                    // last column ended (top on odd i, bottom on even), then the opposite end.
                    // With y=1 and L=40, i=1 goes to 41 then 1, and i=2 goes to 1 then 41.
                    if (!(i % 2 == 0))
                    {
                        yv = y + L;
                        yh = y;
                    }
                    else if (i % 2 == 0)
                    {
                        yh = y + L;
                        yv = y;
                    }

                    // With L=40, R=10 and s=5, pass i=1 stamps its waypoints at 8 then 10, and
                    // pass i=2 at 18 then 20.
                    t += (double)L / s;
                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + yv + ".0 " + s + ".0\"";
                    op += x + ", " + yv + "\n";
                    // The draw line rounds t to whole seconds, while the setdest line keeps the
                    // full double.
                    draw = System.Math.Round(t) + " " + x + " " + yv;

                    using (FileStream fs = new FileStream(@".\SCAN\SCAN.txt", FileMode.Append))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(ns2);
                        }
                    }

                    using (FileStream fs = new FileStream(@".\SCAN\SCAN_DRAW.txt", FileMode.Append))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }
                    }

                    t += (double)R / s;
                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + ".0 " + yh + ".0 " + s + ".0\"";
                    op += x + ", " + yh + "\n";
                    draw = System.Math.Round(t) + " " + x + " " + yh;

                    using (FileStream fs = new FileStream(@".\SCAN\SCAN.txt", FileMode.Append))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(ns2);
                        }
                    }

                    using (FileStream fs = new FileStream(@".\SCAN\SCAN_DRAW.txt", FileMode.Append))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }
                    }
                }
            }

            // SCAN.xls is overwritten with a header and the collected comma-separated points, one
            // per line; op already ends in a newline, so WriteLine leaves a blank last line.
            using (StreamWriter sw = new StreamWriter(@".\SCAN\SCAN.xls", false, System.Text.Encoding.UTF8))
            {
                sw.WriteLine("X,SCAN");
                sw.WriteLine(op);
            }
        }
    }
}
