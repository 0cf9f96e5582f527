/*
 * Computes an Archimedean spiral path for one mobile node from a speed, a count that sets
 * half-turns and a spacing. spiral reports the spiral's geometry in a label and writes results
 * under .\SPIRAL. It first derives turns, radii, growth rate and final angle. It then steps the
 * angle by 0.01 radian, accumulating travel time from point-to-point distances and appending one
 * timed command line and one drawing line per point.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace SPIRAL
{
    public class SpiralSimulation
    {
        private double nr = 0, theta0 = 0, D = 0, t = 0, stop = 0;
        private string op = "", ns2 = "", draw = "";
		private double x = 0, y = 0, s, ai, n;
        private int nn;
        private double R, b1, af, L;

        private double thetaf;

        public void spiral(int nsensors, int aspeed, int NHR, int Resolution,Label output,ProgressBar progress,TextBox Simulation_Duration)
        {  
            nn=nsensors;
            s = aspeed; nr = NHR; R = Resolution;  

            // n is a double, so an odd NHR gives a half turn: NHR 5 gives n = 2.5.
            n = nr/ 2;  

            ai = R/2; 
            output.Text += "Number of Spiral Turns = " + n + "\n"; 
            af = ai + n * R; 
           
            output.Text += "Spiral Final Radius = " + Math.Round(af) + " m\n"; 
            // Since af - ai equals n·R, b1 reduces to R/(2π) and thetaf to 2πn; with NHR 4 and
            // Resolution 100, n = 2, ai = 50, af = 250, b1 ≈ 15.9 and thetaf ≈ 12.57.
            b1 = (af -ai) / (2 * Math.PI * n); 

            output.Text +="Spiral Growth Rate = " +  Math.Round(b1) +  " m\n"; 
         
            thetaf = (af -ai) / b1; 
           
            output.Text +="Spiral Final Angle = "  + Math.Round(thetaf) + " radian\n"; 
            L = 2*n*R; 
            output.Text += "Area = " + Math.Round(L+R/2) + " x " + Math.Round(L+R/4) + " m^2\n";

            if(nr%2==0)
            output.Text += "Anchor Initial Position = (" + Math.Round(L/2+R/2) + " ," + Math.Round(L/2+R/2) + ")\n";
            else
            output.Text += "Anchor Initial Position = (" + Math.Round(L/2+R) + " ," + Math.Round(L/2) + ")\n";

            // Length is turns times the mean circumference π(af + ai); in the example above D ≈
            // 1885 m, so at speed 10 the run lasts about 188 s.
            D = n * Math.PI * (af+ai); 
          
            output.Text += "Trajectory Length = " + Math.Round(D) + " m\n";
            stop = D / s;
            output.Text += "Simulation Time = " + Math.Round(stop) + " sec\n";
            Simulation_Duration.Text = Math.Round(stop).ToString();

            using (FileStream file = new FileStream(@".\SPIRAL\Results.xls", FileMode.Create))
            using (StreamWriter tr = new StreamWriter(file, Encoding.UTF8))
            {

                tr.WriteLine(output.Text);
            }
            using (FileStream file = new FileStream(@".\SPIRAL\STime.txt", FileMode.Create))
            using (StreamWriter tr = new StreamWriter(file, Encoding.UTF8))
                {
                    tr.WriteLine(Math.Round(stop));
                }
            using (FileStream file = new FileStream(@".\SPIRAL\Speed.txt", FileMode.Create))
            using (StreamWriter tr = new StreamWriter(file, Encoding.UTF8))
            {
                tr.WriteLine(aspeed);
            }
            
            double x2 = 0, y2 = 0, pathlength = 0;
            // Opening these two files with Create empties them, so the appends inside the loop
            // start from nothing on each call.
            using (FileStream file = new FileStream(@".\SPIRAL\SPIRAL_DRAW.txt", FileMode.Create))
            using (StreamWriter tr = new StreamWriter(file, Encoding.UTF8)) { }
            using (FileStream file = new FileStream(@".\SPIRAL\SPIRAL.txt", FileMode.Create))
            using (StreamWriter tr = new StreamWriter(file, Encoding.UTF8)) { }
           
            // The bar's maximum matches the roughly 100·thetaf steps of 0.01 radian taken below.
            progress.Maximum = (int)Math.Round(100 * thetaf);
            progress.Value = 0;
            progress.Step = 1;
          
            for (double theta = theta0; theta < thetaf; theta += 0.01)
            {
               
                progress.Increment(1);
                if(nr%2 != 0)
                {
                    x = L / 2 + R / 2 + ((ai + b1 * theta) * Math.Cos(theta));
                    y = L / 2 + ((ai + b1 * theta) * Math.Sin(theta));
                }
                else
                {
                    x = L / 2 + ((ai + b1 * theta) * Math.Cos(theta))+1;
                    y = L / 2 + R / 2 + ((ai + b1 * theta) * Math.Sin(theta));
                }
				// At the first point there is no previous position, so pathlength keeps 0 and time
				// does not advance.
				if(theta > theta0)
					pathlength = Math.Sqrt((Math.Pow((x - x2), 2) + Math.Pow(y - y2, 2)));
               
				// Time grows by the straight chord between successive points divided by speed, so
				// t is the arrival time at each point.
				t = t + (pathlength / s);
              	// Builds an ns-2 style setdest command that moves node nn-1 to the unrounded point
              	// at speed s.
              	ns2 = "$ns_ at " + t + " \"$node_(" + (nn-1) + ") setdest " + ( x) + " " + (y) + " " + s + ".0\"";
                op = op + Math.Round(x) + ", " + Math.Round(y)  + "\n";
                draw = Math.Round(t) + " " + Math.Round(x) + " " + Math.Round(y);
                using (FileStream file = new FileStream(@".\SPIRAL\SPIRAL_DRAW.txt", FileMode.Append))
                using (StreamWriter tr = new StreamWriter(file, Encoding.UTF8)) { tr.WriteLine(draw); }
                
               
                using (FileStream file = new FileStream(@".\SPIRAL\SPIRAL.txt", FileMode.Append))
                using (StreamWriter tr = new StreamWriter(file, Encoding.UTF8)) { tr.WriteLine(ns2); }

                x2 = x;
                y2 = y;
            }
            // SPIRAL.xls is rewritten once after the loop, with a header followed by all rounded
            // points collected in op.
            using (StreamWriter tr = new StreamWriter(@".\SPIRAL\SPIRAL.xls", false, Encoding.UTF8)) { tr.WriteLine("X,SPIRAL"); tr.WriteLine(op); }


        }

    }
}
