/*
 * Generates an S-shaped sweep path for one mobile node and writes it out as timed waypoints.
 * s_curves first derives the strip count, area size, path length and run time from its inputs, and
 * reports them in the label and in small text files. It then walks the path in one-degree arc
 * steps: an opening quarter arc, a column of alternating semicircles per strip (climbing on even
 * strips, descending on odd ones), and a closing quarter arc chosen by the parities of vs and n.
 * The four static helpers each trace one semicircle, update the caller's x, y, t and op through
 * ref parameters, and append every point to S_CURVES_DRAW.txt and S_CURVES.txt. Form1 is a bare
 * form with only designer plumbing.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace S_CURVES
{

    public class SCurveGenerator
    {

        /// <summary>
        /// nn, n, R and s hold the inputs of the last call; vL, vs, hL, D and stop are derived from
        /// them in s_curves.
        /// </summary>
        int nn = 0 ;
        int n = 0 ;
        int R = 0 ;
        int vL = 0 ;

        int hL = 0 ;
        /// <summary>
        /// x, y and t are the current waypoint and its time. s_curves does not reset them or op, so
        /// a second call on the same instance continues from the previous end time and appends to
        /// the earlier points.
        /// </summary>
        double x = 1;
        double y = 1 ;
        double t = 0;
        int vs = 0;
        int s;
        double D=0 ,stop = 0;

        /// <summary>
        /// op collects every waypoint as a rounded "x, y" line and is written to S_CURVES.xls at
        /// the end. ns2 and draw hold only the latest line for each output file.
        /// </summary>
        string op = "" ;
        string ns2 = ""  ;
        // File Path ".\S_CURVES"   //

        string draw = "";
        // *********** MAIN FUNCTION *******************//
        public void s_curves(int nsensors,int aspeed,int NHR,int Resolution,Label output ,ProgressBar progress ,TextBox Simulation_Duration)
        {
            
            nn = nsensors;
            s = aspeed;
            n = NHR;
            R = Resolution;

            // ra is the turning radius, half the resolution. Each semicircle spans 2*ra = R of
            // height, so vL = n*R fits n semicircles per strip.
            double ra = (double) R / 2;
            vL = n * R;

            // vs = ceil(n*R / 1.5R) = ceil(n / 1.5), because strip centres lie 3*ra = 1.5R apart
            // in x. With n=4 and R=10, vs = ceil(2.67) = 3, and hL below is 30 + 20/2 = 40, the
            // same as vL.
            vs = (int) Math.Ceiling (  vL/ (1.5 * R));
            // (vs - 1) * R / 2 is integer division, so an odd product is truncated: vs=2 and R=5
            // give 10 + 2 = 12.
            hL = vs * R + ((vs - 1) * R / 2);

            // The length is vs*n semicircles of pi*ra each, plus pi*ra for the opening and closing
            // quarter arcs, plus vs-1 straight moves of 1.5R between strips. With n=4 and R=10
            // this is 13*pi*5 + 2*15, about 234 m.
            D =( vs * n + 1 ) * Math.PI * ra + (vs - 1) * (3 *R /2.0);

            // The run time is rounded to whole seconds, e.g. 234.2 / 2 gives 117 for speed 2. D is
            // a double, so a speed of 0 gives infinity instead of throwing.
            stop = Math.Round ( D /s);

            // The text is appended to whatever the label already shows, so Results.xls below
            // receives the earlier text too.
            output.Text = output.Text  + "Deployment Area = "+hL+" x "+vL+"  m^2\n\n";

            // The reported start equals the first waypoint of the opening arc at T=180, which is
            // (1, ra+1) while x still holds its initial 1.
            output.Text = output.Text + "Anchor Initial Position = (" + x +" ,"  + ((double)R/2 +1)+ ")\n\n";

            output.Text = output.Text  +"Total Trajectory Length = " + Math.Round(D)+" m\n\n";

            output.Text = output.Text  + "Simulation Time = " + stop +" sec\n";

            Simulation_Duration.Text = stop.ToString();

            // The relative paths resolve against the current working directory, and the S_CURVES
            // folder must exist there or FileStream throws. Results.xls holds plain text despite
            // its extension.
            using (FileStream fs0 = new FileStream(@".\S_CURVES\Results.xls", FileMode.Create))
            {
                using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                {

                    sw0.WriteLine (  output.Text);
                }
            }


            using (FileStream fs0 = new FileStream(@".\S_CURVES\STime.txt", FileMode.Create))
            {
                using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                {
                    sw0.WriteLine(stop);
                }
            }

            using (FileStream fs0 = new FileStream(@".\S_CURVES\Speed.txt", FileMode.Create))
            {
                using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                {
                    sw0.WriteLine(aspeed);
                }
            }


            // Creating and closing these two files empties them, so the per-point Append writes
            // below start from blank files.
            using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES_DRAW.txt", FileMode.Create))
            {
                using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                {
                }
            }

            using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES.txt", FileMode.Create))
            {
                using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                {
                }
            }

            // ProgressBar.Increment stops at Maximum, and the end of the method forces the bar
            // full whatever the loops added.
            int max = 1000;
            progress.Value = 0; //set value = 0
            progress.Maximum = max; //set maximum 
            progress.Step = 1;//set step = 1
            progress.PerformStep();

            //ROUND TOP LEFT CORNER

            double r, T;
            // r is the arc length of one degree on a circle of radius ra, so r/s is the time for
            // one step. For example, ra=5 gives about 0.087 m, and with s=2 that is about 0.044 s.
            r = 2 * Math.PI * ra / 360;

            T = 180;

            // This quarter arc around (ra+1, ra+1) runs from (1, ra+1) at T=180 down toward (ra+1,
            // 1), with 90 points of 10 bar units each. Here t is advanced before each point is
            // written, while the later loops advance it after.
            while (T < 270)
            {
                progress.Increment(10);

                double radians = T * Math.PI / 180;
                x = ra + ra * Math.Cos(radians) + 1;
                y = ra + ra * Math.Sin(radians) + 1;

                t = t + (r / s);

                // Each line is an ns-2 style movement command for node index nsensors - 1, with
                // the speed printed as an integer followed by .0.
                ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                // Both output files are reopened in Append mode for every point.
                using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES_DRAW.txt", FileMode.Append))
                {
                    using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                    {
                        sw0.WriteLine(draw);
                    }
                }

                using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES.txt", FileMode.Append))
                {
                    using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                    {
                        sw0.WriteLine(ns2);
                    }
                }
                T++;

            }

            /*Second Part*/
            for (int i = 0; i < vs; i++)
            {
                progress.Increment(1);
                // Even strips climb from y = 1 and odd strips descend from y = vL + 1, so
                // consecutive strips run in opposite directions.
                if (i % 2 == 0)
                {
                    // j takes the values 1, 5, 9 and so on below 2n, and each pass covers 4*ra of
                    // height with two semicircles. With n=4, j = 1 and 5 give four semicircles;
                    // with n=3, j = 5 equals 2n-1, so only three are drawn.
                    for (int j = 1; j < 2 * n; j += 4)
                    {
                        progress.Increment(1);
                        // The callee's parameters are declared (nn, i, j), so there i receives
                        // this j (the row value) and j receives this i (the strip index).
                        ubc_curve(ref x,ref y,ref t, ra ,s, ref op, ref ns2, nn, j, i ,ref draw);
                        // This equality holds only for odd n, where the strip ends after a single
                        // right-bulging semicircle.
                        if (j != 2 * n - 1)
                        {
                            uc_curve(ref x, ref y, ref t, ra, s, ref op, ref ns2, nn, j, i, ref draw);
                        }

                    }
                }
                else
                {
                    for (int j = 1; j < 2 * n; j += 4)
                    {
                        progress.Increment(1);
                        // These mirror the climbing pair from the top edge and use vL to measure y
                        // downward.
                        dbc_curve(ref x, ref y, ref t, ra, s,ref op,ref ns2,vL, nn, j, i, ref draw);
                        if (j != 2 * n - 1)
                        {
                            dc_curve(ref x, ref y, ref t, ra, s, ref op, ref ns2, vL, nn, j, i, ref draw);
                        }


                    }
                }
            }

            /*  Third Round*/

            if (vs % 2 != 0 && n % 2 != 0)
            {
                // Exactly one of the four branches runs, since all parity pairs are covered. For
                // vs odd and n odd, the last strip climbs and ends at the top of a right-bulging
                // semicircle, so this arc turns left from (centre, vL+1) toward (centre - ra, vL -
                // ra + 1).
                T = 90;
                while (T < 180)
                {
                    progress.Increment(1);
                    double radians = T * Math.PI / 180;
                    x = 3 * (vs - 1) * ra + ra + ra * Math.Cos(radians) + 1;
                    y = (vL - ra) + ra * Math.Sin(radians) + 1;

                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                    op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                    draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                    using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES_DRAW.txt", FileMode.Append))
                    {
                        using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                        {
                            sw0.WriteLine(draw);
                        }
                    }

                    using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES.txt", FileMode.Append))
                    {
                        using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                        {
                            sw0.WriteLine(ns2);
                        }
                    }
                    t = t + (r / s);
                    T++;

                }
            }

            else if (vs % 2 == 0 && n % 2 != 0)
            {
                // For vs even and n odd, the last strip descends and ends at the bottom of a
                // right-bulging semicircle, so the arc runs from (centre, 1) toward the left, to
                // (centre - ra, ra + 1).
                T = 270;
                while (T > 180)
                {
                    progress.Increment(1);
                    double radians = T * Math.PI / 180;
                    x = 3 * (vs - 1) * ra + ra + ra * Math.Cos(radians) + 1;
                    y = ra + ra * Math.Sin(radians) + 1;

                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                    op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                    draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                    using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES_DRAW.txt", FileMode.Append))
                    {
                        using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                        {
                            sw0.WriteLine(draw);
                        }
                    }

                    using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES.txt", FileMode.Append))
                    {
                        using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                        {
                            sw0.WriteLine(ns2);
                        }
                    }
                    t = t + (r / s);
                    T--;

                }

            }

            else if (vs % 2 == 0 && n % 2 == 0)
            {
                // For vs even and n even, the descent ends at the bottom of a left-bulging
                // semicircle, so the arc turns right, toward (centre + ra, ra + 1).
                T = 270;
                while (T < 360)
                {
                    progress.Increment(1);
                    double radians = T * Math.PI / 180;
                    x = 3 * (vs - 1) * ra + ra + ra * Math.Cos(radians) + 1;
                    y = ra + ra * Math.Sin(radians) + 1;

                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                    op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                    draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                    using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES_DRAW.txt", FileMode.Append))
                    {
                        using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                        {
                            sw0.WriteLine(draw);
                        }
                    }

                    using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES.txt", FileMode.Append))
                    {
                        using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                        {
                            sw0.WriteLine(ns2);
                        }
                    }
                    t = t + (r / s);
                    T++;

                }

            }
            else if (vs % 2 != 0 && n % 2 == 0)
            {
                // For vs odd and n even, the climb ends at the top of a left-bulging semicircle,
                // so the arc turns right, toward (centre + ra, vL - ra + 1).
                T = 90;
                while (T > 0)
                {
                    progress.Increment(1);
                    double radians = T * Math.PI / 180;
                    x = 3 * (vs - 1) * ra + ra + ra * Math.Cos(radians) + 1;
                    y = vL - ra + ra * Math.Sin(radians) + 1;

                    ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                    op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                    draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                    using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES_DRAW.txt", FileMode.Append))
                    {
                        using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                        {
                            sw0.WriteLine(draw);
                        }
                    }

                    using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES.txt", FileMode.Append))
                    {
                        using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                        {
                            sw0.WriteLine(ns2);
                        }
                    }
                    t = t + (r / s);
                    T--;

                }

            }
            // S_CURVES.xls is comma-separated text: a header line, then every waypoint from op.
            // The false argument overwrites any earlier file.
            using (StreamWriter sw = new StreamWriter(@".\S_CURVES\S_CURVES.xls", false, Encoding.UTF8))
            {

                sw.WriteLine("X,S_CURVES");
                sw.WriteLine(op);
            }
            // Increment stops at Maximum, so this step and the direct assignment leave the bar
            // full.
            progress.Increment(max - progress.Value);
            progress.Value = max;

        }


        /// <summary>
        /// Traces a right-bulging semicircle upward as T goes from -90 to 89, centred at
        /// (3*j*radius + radius + 1, i*radius + 1). With radius 5, j=0 and i=1, it runs from (6, 1)
        /// through (11, 6) to near (6, 11). Each point is written with the current t, then t grows
        /// by one degree of travel time.
        /// </summary>
        static void ubc_curve(ref double x, ref double y, ref double t, double radius , int s , ref string op, ref string ns2, int nn , int i ,int j, ref string draw)
        {

            double r = 2 * Math.PI * radius / 360;

            for (double T = -90; T < 90; ++T)
            {
                // At the second point of a strip's first semicircle (i == 1), on any strip but
                // strip 0, the one-degree step just added is replaced by 3*radius/s. That is the
                // travel time across the 3*radius gap between strip columns, and strip 0 skips it
                // because it follows the opening arc.
                if (T == -89 && i==1 && j!=0)
                {
                    t = t - (r /s);
                    t = t + ( 3 * radius / s);
                }
                double radians = T * Math.PI / 180;
                x = 3 * j * radius + radius + radius * Math.Cos(radians) + 1;
                y = i * radius + radius * Math.Sin(radians) + 1;

                ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES_DRAW.txt", FileMode.Append))
                {
                    using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                    {
                        sw0.WriteLine(draw);
                    }
                }

                using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES.txt", FileMode.Append))
                {
                    using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                    {
                        sw0.WriteLine(ns2);
                    }
                }
                t = t + (r / s);
            }
        }

        /// <summary>
        /// Traces a left-bulging semicircle that climbs from (centre, (i+1)*radius + 1) at T=270 to
        /// near the top at T=91. Its centre sits two radii above ubc_curve's centre, so it starts
        /// where the matching ubc_curve ended.
        /// </summary>
        static void uc_curve(ref double x, ref double y, ref double t, double radius, int s, ref string op, ref string ns2, int nn, int i, int j, ref string draw)
        {

            double r = 2 * Math.PI * radius / 360;

            for ( double T = 270 ; T > 90  ; --T )
            {
                double radians = T * Math.PI / 180;
                x = 3 * j * radius + radius + radius * Math.Cos(radians) + 1;
                y = ( i + 2 ) * radius + radius * Math.Sin(radians) + 1;

                ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES_DRAW.txt", FileMode.Append))
                {
                    using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                    {
                        sw0.WriteLine(draw);
                    }
                }

                using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES.txt", FileMode.Append))
                {
                    using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                    {
                        sw0.WriteLine(ns2);
                    }
                }
                t = t + (r / s);
            }
        }

        /// <summary>
        /// Mirrors ubc_curve for odd strips, with the same parameter roles: a right-bulging
        /// semicircle descending from (centre, vL - i*radius + radius + 1) at T=90 to near the
        /// bottom at T=-89.
        /// </summary>
        static void dbc_curve(ref double x, ref double y, ref double t, double radius, int s, ref string op, ref string ns2,int vL, int nn, int i ,int j, ref string draw)
        {

            double r = 2 * Math.PI * radius / 360;

            for (double T = 90; T > -90; --T)
            {
                // This is the same strip-change timing as in ubc_curve. No strip check is needed
                // because only the odd-strip branch calls this method.
                if (T == 89 && i ==1)
                {
                    t = t - (r/s);
                    t = t + ( 3 * radius /s);
                }
                double radians = T * Math.PI / 180;
                x = 3 * j * radius + radius + radius * Math.Cos(radians) + 1;
                y = vL - i * radius + radius * Math.Sin(radians) + 1;

                ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"";
                op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES_DRAW.txt", FileMode.Append))
                {
                    using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                    {
                        sw0.WriteLine(draw);
                    }
                }

                using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES.txt", FileMode.Append))
                {
                    using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                    {
                        sw0.WriteLine(ns2);
                    }
                }
                t = t + (r / s);

            }

        }


        /// <summary>
        /// Traces a left-bulging semicircle descending as T goes from 90 to 269 around y = vL -
        /// (i+2)*radius + 1, starting at the point where the preceding dbc_curve ended.
        /// </summary>
        static void dc_curve(ref double x, ref double y, ref double t, double radius, int s, ref string op, ref string ns2,int vL, int nn, int i ,int j, ref string draw)
        {

            double r = 2 * Math.PI * radius / 360;

            for (double T = 90; T < 270; ++T)
            {
                double radians = T * Math.PI / 180;
                x = 3 * j * radius + radius + radius * Math.Cos(radians) + 1;
                y = vL - ( i + 2 ) * radius + radius * Math.Sin(radians) + 1;

                ns2 = "$ns_ at " + t + " \"$node_(" + (nn - 1) + ") setdest " + x + " " + y + " " + s + ".0\"\n";
                op = op + Math.Round(x) + ", " + Math.Round(y) + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES_DRAW.txt", FileMode.Append))
                {
                    using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                    {
                        sw0.WriteLine(draw);
                    }
                }

                using (FileStream fs0 = new FileStream(@".\S_CURVES\S_CURVES.txt", FileMode.Append))
                {
                    using (StreamWriter sw0 = new StreamWriter(fs0, Encoding.UTF8))
                    {
                        sw0.WriteLine(ns2);
                    }
                }
                t = t + (r / s);

            }

        }


    }


    /*Form1*/


    public class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// This is the designer component container. InitializeComponent creates it but adds
        /// nothing to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container is released only when called through Dispose(true), and the base Form then
        /// does its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the scaling mode and the title are set, and no controls are created.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
    }
}
