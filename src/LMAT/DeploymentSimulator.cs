/*
 * Generates a serpentine waypoint path over a grid of equilateral triangles with side Resolution,
 * and writes it out as timed movement commands for one node. A single LMAT call does all the work.
 * It derives the row spacing and area, empties LMAT.txt and LMAT_DRAW.txt, then walks the path,
 * appending one line to each file per waypoint while accumulating distance D and start time t.
 * Position, time, distance and the op coordinate text live in instance fields that only the field
 * initialisers set, so a second call on the same object continues from where the first stopped.
 * After the walk it reports length and duration, then writes the summary, time, speed and
 * coordinate files.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace LMAT
{
    public class DeploymentSimulator
    {
        /// <summary>
        /// Sensor count; it is used only to form the node index nn - 1 in each movement command.
        /// </summary>
        private int nn = 0;
        /// <summary>
        /// Number of R-length steps per row (the NHR argument); it fixes the area length n * R and
        /// the number of rows.
        /// </summary>
        private int n = 0;
        private double L = 0;
        /// <summary>
        /// Current position of the moving node, starting at (1, 1); every waypoint is emitted after
        /// these are updated.
        /// </summary>
        private double x = 1;
        private double y = 1;
        /// <summary>
        /// Start time in seconds of the next movement command; it is advanced after each write by
        /// the leg length divided by s, so it tracks D / s.
        /// </summary>
        private double t = 0;
        /// <summary>
        /// Speed as an integer; with zero, the double divisions give infinite times rather than an
        /// exception.
        /// </summary>
        private int s;
        /// <summary>
        /// Running trajectory length; each leg adds its own length (dh, R / 2 or R).
        /// </summary>
        private double D = 0;
        private double stop = 0;
        /// <summary>
        /// Triangle side; dh below is the triangle height sqrt(R^2 - (R/2)^2), the vertical
        /// distance between rows. Example: R = 10 gives dh = sqrt(75), about 8.66.
        /// </summary>
        private double R;
        private double dh;
        /// <summary>
        /// Every visited point as "x, y" lines, beginning with the start point (1, 1), which is
        /// never written to the two text files, so LMAT.xls holds one more point than they do.
        /// </summary>
        private string op = "";
        /// <summary>
        /// Current setdest line and its rounded "time x y" counterpart; both are rebuilt before
        /// each pair of writes.
        /// </summary>
        private string ns2 = "";
        private string draw = "";
        

        /// <summary>
        /// Takes the node count, speed, steps per row and triangle side, and fills the label,
        /// progress bar and text box with results. Every path line is written by opening, appending
        /// and closing the file, so the LMAT folder under the working directory must already exist
        /// or the FileStream constructors throw.
        /// </summary>
        public void LMAT(int nsensors, int aspeed, int NHR, int Resolution ,Label output ,ProgressBar progress , TextBox Simulation_Duration)
        {
            nn = nsensors;
            s = aspeed;
            n = NHR;
            R = Resolution;
            dh = Math.Sqrt(R * R - Math.Pow(R / 2, 2));
            L = n * R;
            // The area width covers n + 1 row spacings. Example: n = 3, R = 10 gives L = 30 and W
            // = 4 * 8.66 = 34.64, shown as 35.
            double W = (n + 1) * dh;
            output.Text = output.Text + "Deployment Area = " + L + " x " + Math.Round(W) + "  m^2\n\n";
            // T is the number of outer passes and is always odd: n when n is odd, n + 1 when n is
            // even (n = 4 gives T = 5), so the last pass always runs a zigzag row.
            int T = n; if (n % 2 == 0) T += 1;
            // The start point is recorded only in op; no movement command is issued for it.
            op = op + x + ", " + y + "\n";
            // FileMode.Create empties both path files so the appends below start from nothing.
            using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                }
            }
            using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                }
            }
            progress.Value = 0;
            progress.Step = 1;

            // Each pass first climbs one row spacing. Example with R = 10, n = 2 from (1, 1): pass
            // 1 emits (1, 9.66), (6, 9.66), (11, 1), (16, 9.66), (21, 1), then climbs to (21,
            // 9.66).
            for (int i = 1; i <= T; i++)
            {
                progress.Increment(1);
                y = y + dh; 
                
                D = D + dh;
                // ns-2 style command: at time t, node nn - 1 heads for (x, y) at speed s; t is
                // when the previous leg ends, because t is advanced only after the write.
                ns2 = "$ns_ at "+t+" \"$node_("+(nn-1)+") setdest "+x+" "+y+" "+s+".0\"";
                op = op + x + ", " + y + "\n";
                // LMAT_DRAW.txt gets the same waypoint with time and coordinates rounded to whole
                // numbers, one line per command, so line k of both files refers to the same
                // waypoint.
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Append))
                {
                    using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(ns2);
                    }
                }

                using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Append))
                {
                    using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(draw);
                    }
                }

                t = t + dh / s;

                // Even passes contribute only the climb above; odd passes run a full row.
                if (i % 2 == 0) { }
                else
                {
                    // Row direction alternates between odd passes: rightward for i = 1, 5, 9, ...
                    // and leftward for i = 3, 7, 11, ...
                    if ((i-1)%4==0)
                    {
                        x = x + R / 2;
                    }
                    else

                        x = x - R / 2;

                    // The first half step of R / 2 along the row stays at the current height.
                    D = D + R / 2;
                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                    op = op + x + ", " + y + "\n";
                    draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                    using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Append))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(ns2);
                        }
                    }

                    using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Append))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            sw.WriteLine(draw);
                        }
                    }
                    t = t + R / 2 / s;
                    // There are 2n - 1 diagonal steps, each moving R / 2 sideways and dh up or
                    // down; the leg length sqrt((R/2)^2 + dh^2) equals R, which is why D grows by
                    // R and t by R / s.
                    for (int j = 1; j < 2*n ; j++)
                    {
                        progress.Increment(1);
                        // When n is even, the last row stops one diagonal short, and the else
                        // branch below supplies a half step and a descent instead; the progress
                        // bar has already been incremented for the skipped step.
                        if(n%2==0 && (i==T && j==(2*n-1))) break;
                        if((i-1)%4==0)
                        {
                            x = x + R / 2;
                        }
                        else
                            x = x - R / 2;

                        // Odd j goes down one spacing and even j goes back up, so after the odd
                        // count of steps the row ends on its lower line.
                        if (j % 2 != 0)
                            y = y - dh;
                        else
                            y = y + dh;
                        D = D + R;
                        ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                        op = op + x + ", " + y + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Append))
                        {
                            using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                sw.WriteLine(ns2);
                            }
                        }

                        using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Append))
                        {
                            using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                sw.WriteLine(draw);
                            }
                        }
                        t = t + R / s;
                    }

                    // Between rows the path climbs one spacing here and one more at the start of
                    // the following even pass.
                    if(i!=T)
                    {
                        y = y + dh;
                        D = D + dh;
                        ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                        op = op + x + ", " + y + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Append))
                        {
                            using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                sw.WriteLine(ns2);
                            }
                        }

                        using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Append))
                        {
                            using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                sw.WriteLine(draw);
                            }
                        }
                        t = t + dh / s;
                    }
                    else
                    {
                        // Reached only on the last pass; for odd n, the tail after the loop
                        // finishes the path instead.
                        if (n % 2 == 0)
                        {
                            if ((i - 1) % 4 == 0)
                            {
                                x = x + R / 2;
                            }
                            else
                                x = x - R / 2;

                            D = D + R / 2;
                            ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                            op = op + x + ", " + y + "\n";
                            draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                            using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Append))
                            {
                                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                                {
                                    sw.WriteLine(ns2);
                                }
                            }

                            using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Append))
                            {
                                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                                {
                                    sw.WriteLine(draw);
                                }
                            }
                            // Equal to R / 2 / s, as used for the other half steps.
                            t = t + R / (2 * s);
                            // Descends one spacing so the even-n path ends on the lower line of
                            // the last row.
                            y = y - dh;
                            D = D + dh;


                            ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                            op = op + x + ", " + y + "\n";
                            draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                            using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Append))
                            {
                                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                                {
                                    sw.WriteLine(ns2);
                                }
                            }

                            using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Append))
                            {
                                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                                {
                                    sw.WriteLine(draw);
                                }
                            }
                            t = t + dh / s;
                        }
                    }
                }
            }

            // Tail for odd n: climb two spacings above the last row, then run n steps of length R
            // back across the area.
            if(n%2!=0)
            {
                y = y + dh;
                D = D + dh;
                ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                op = op + x + ", " + y + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Append))
                {
                    using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(ns2);
                    }
                }

                using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Append))
                {
                    using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(draw);
                    }
                }
                t = t + dh / s;
                y = y + dh;
                D = D + dh;
                ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                op = op + x + ", " + y + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Append))
                {
                    using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(ns2);
                    }
                }

                using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Append))
                {
                    using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(draw);
                    }
                }
                t = t + dh / s;
                // The return runs opposite to the last row. For n = 3, 7, ... the last pass has (i
                // - 1) % 4 nonzero, so that row went left and the return goes right; for n = 1, 5,
                // ... it goes left.
                if ((n+1) % 4 == 0)
                {
                    for (int i = 1; i <= n ; i++)
                    {
                        progress.Increment(1);
                        x = x + R;
                        D = D + R;
                        ns2 = "$ns_ at " + t + " \"$node_(" + (nn-1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                        op = op + x + ", " + y + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Append))
                        {
                            using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                sw.WriteLine(ns2);
                            }
                        }

                        using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Append))
                        {
                            using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                sw.WriteLine(draw);
                            }
                        }
                        t = t + R / s;
                    }
                }
                else
                {
                    for (int i = 1; i <= n; i++)
                    {
                        progress.Increment(1);
                        x = x - R;
                        D = D + R;
                        ns2 = "$ns_ at " + t + " \"$node_(" + (nn-1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                        op = op + x + ", " + y + "\n";
                        draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                        using (FileStream fs = new FileStream(".\\LMAT\\LMAT.txt", FileMode.Append))
                        {
                            using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                sw.WriteLine(ns2);
                            }
                        }

                        using (FileStream fs = new FileStream(".\\LMAT\\LMAT_DRAW.txt", FileMode.Append))
                        {
                            using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                sw.WriteLine(draw);
                            }
                        }
                        t = t + R / s;
                    }
                }
            }

            // D and t received the same leg lengths, so stop matches the final t apart from
            // floating-point rounding.
            stop = D / s;

            // These lines are appended to whatever text the label already holds.
            output.Text = output.Text + "Trajectory Length = " + Math.Round(D) + " m\n\n";
            output.Text = output.Text + "Simulation Time = " + Math.Round(stop) + " sec\n";
            Simulation_Duration.Text = Math.Round(stop).ToString();
            progress.Maximum = T + n ;

            // Results.xls is UTF-8 text holding the whole label contents, not a spreadsheet
            // format.
            using (FileStream fs = new FileStream(".\\LMAT\\Results.xls", FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(output.Text);
                }
            }

            // STime.txt and Speed.txt each hold a single value: the rounded duration and the given
            // speed.
            using (FileStream fs = new FileStream(".\\LMAT\\STime.txt", FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(Math.Round(stop));
                }
            }

            using (FileStream fs = new FileStream(".\\LMAT\\Speed.txt", FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.WriteLine(aspeed);
                }
            }

            // Header line followed by op; since op already ends with a newline, WriteLine leaves
            // an empty final line.
            using (StreamWriter sw = new StreamWriter(".\\LMAT\\LMAT.xls", false, System.Text.Encoding.UTF8))
            {
                sw.WriteLine("X,LMAT");
                sw.WriteLine(op);
            }
        }
    }
}
