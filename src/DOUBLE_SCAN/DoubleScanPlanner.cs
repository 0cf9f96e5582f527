/*
 * Plans a two-pass scan path for one mobile node over a square area and writes it out. double_scan
 * derives the side length, leg counts, path length and run time, shows them in the label and saves
 * them, then walks an up/down column pass and, after a short diagonal shift, a left/right row
 * pass. Each waypoint becomes an ns-2 setdest line in DOUBLE_SCAN.txt, a "time x y" line in
 * DOUBLE_SCAN_DRAW.txt and an "x, y" line kept in op for DOUBLE_SCAN.xls. All paths are relative
 * and need an existing DOUBLE_SCAN folder.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace DOUBLE_SCAN
{
	public class DoubleScanPlanner
	{
		private int nn=0;
		private int n=0;
		private int R=0;
		private int L=0;
		private int yv=0;
		private int yh=0;
		private int xi=0;
		private int xd=0;
		/// <summary>
		/// Start time of the next setdest; each step adds the duration of the leg just ordered.
		/// Like yh and xi, it is never reset, so a second call on one instance continues from the
		/// last call's values.
		/// </summary>
		private double t=0;
		private int vs=0;
		private int Rs=0;
		private int Ls=0;
		private int D=0;
		private int stop=0;
		private string op="";
		private string ns2="";
		private string draw="";
		private int s=0;

		public void double_scan(int nsensors,int aspeed,int NHR,int Resolution,Label output,ProgressBar progress,System.Windows.Forms.TextBox Simulation_Duration)
		{

			nn=nsensors;
			s=aspeed;
			n=NHR;
			R=Resolution;
			// With R=40 the path starts at (11, 1).
			int x=(int)Math.Ceiling(R/4.0)+1;
			int y=1;


			// Example n=2, R=40, s=5: L=100, vs=3, Rs=4, Ls=6, D=760 m, stop=152 s. These are
			// integer divisions, so s=0 throws and fractions are dropped.
			L=n*R+R/2;
			vs=n+1;
			Rs=2*n;
			Ls=2*vs;
			D=Ls*L+Rs*R;
			stop=D/s;
		
			// Text is appended, so earlier label text is kept and also saved to Results.xls.
			output.Text=output.Text+"Deployment Area = "+L+" x "+L+"  m^2\n\n";
			output.Text=output.Text+"Length of Vertical Segment L = "+L+"  m\n\n";
			output.Text=output.Text+"Number of Vertical Segments = "+Ls+"\n\n";
			output.Text=output.Text+"Total Trajectory Length = "+D+" m\n\n";
			output.Text=output.Text+"Simulation Time = "+stop+" sec\n\n";
			Simulation_Duration.Text=stop.ToString();

			using(FileStream fs6=new FileStream(".\\DOUBLE_SCAN\\Results.xls",FileMode.Create))
				using(StreamWriter stw6=new StreamWriter(fs6,Encoding.UTF8))
				{
					stw6.WriteLine(output.Text);
				}

			using(FileStream fs7=new FileStream(".\\DOUBLE_SCAN\\STime.txt",FileMode.Create))
				using(StreamWriter stw7=new StreamWriter(fs7,Encoding.UTF8))
				{
					stw7.WriteLine(stop);
				}

			using(FileStream fs8=new FileStream(".\\DOUBLE_SCAN\\Speed.txt",FileMode.Create))
				using(StreamWriter stw8=new StreamWriter(fs8,Encoding.UTF8))
				{
					stw8.WriteLine(aspeed);
				}

			op=x+", "+y+"\n";
			progress.Maximum=(2*vs);
			progress.Value=0;
			progress.Step=1;

			for(int i=0;i<vs;i++)
			{
				//Up Down Trajectory
				progress.Increment(1);
				// The first column recreates both path files and sends the node straight up L at
				// time t.
				if(i==0)
				{
					draw=t+" "+x+" "+y;
				
					using(FileStream fs9=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN_DRAW.txt",FileMode.Create))
						using(StreamWriter stw7=new StreamWriter(fs9,Encoding.UTF8))
						{
							stw7.WriteLine(draw);
						}
				
					// Every command moves the same node, index nsensors-1.
					ns2="$ns_ at "+t+".0 \"$node_("+(nn-1)+") setdest "+x+".0 "+(y+L)+".0 "+s+".0\"";
					op=op+x+", "+(y+L)+"\n";

					draw=t+" "+x+" "+(y+L);

					using(FileStream fsS=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN.txt",FileMode.Create))
						using(StreamWriter stwS=new StreamWriter(fsS,Encoding.UTF8))
						{
							stwS.WriteLine(ns2);
						}


					using(FileStream fs10=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN_DRAW.txt",FileMode.Append))
						using(StreamWriter stw10=new StreamWriter(fs10,Encoding.UTF8))
						{
							stw10.WriteLine(draw);
						}				
				}
				else {
					
					// Later columns step R right, then odd i crosses at the top and goes down,
					// even i crosses at the bottom and goes up.
					x=x+R;
				
				if(i%2!=0)
				{
					yv=y+L;
					yh=y;
				} else	if(i%2==0)
						{
							yh=y+L;
							yv=y;
						}
				
				// L/s and R/s are integer divisions; in the example the i=1 moves start at t=20
				// and t=28.
				t=t+(L/s);
				ns2="$ns_ at "+t+".0 \"$node_("+(nn-1)+") setdest "+x+".0 "+yv+".0 "+s+".0\"";
				op=op+x+", "+yv+"\n";
					
				draw=t+" "+x+" "+yv;

				using(FileStream fsS=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN.txt",FileMode.Append))
					using(StreamWriter stwS=new StreamWriter(fsS,Encoding.UTF8))
					{
						stwS.WriteLine(ns2);
					}

				using(FileStream fs10=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN_DRAW.txt",FileMode.Append))
					using(StreamWriter stw10=new StreamWriter(fs10,Encoding.UTF8))
					{
						stw10.WriteLine(draw);
					}	

				t=t+R/s;

				ns2="$ns_ at "+t+".0 \"$node_("+(nn-1)+") setdest "+x+".0 "+yh+".0 "+s+".0\"";
				op=op+x+", "+yh+"\n";
					
				draw=t+" "+x+" "+yh;
				
				using(FileStream fsS=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN.txt",FileMode.Append))
					using(StreamWriter stwS=new StreamWriter(fsS,Encoding.UTF8))
					{
						stwS.WriteLine(ns2);
					}

				using(FileStream fs10=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN_DRAW.txt",FileMode.Append))
					using(StreamWriter stw10=new StreamWriter(fs10,Encoding.UTF8))
					{
						stw10.WriteLine(draw);
					}				

				}
		
				
			}

			// L/R equals n, so this tests whether vs is even: the last column then ended at the
			// bottom and y rises R/4, otherwise it falls. In the example the node moves to (101,
			// 91).
			t=t+(L/s);
			x=x+R/4;
			if((L/R+1)%2==0)
				y=yh+R/4;
			else
				y=yh-R/4;
			
			ns2="$ns_ at "+t+".0 \"$node_("+(nn-1)+") setdest "+x+".0 "+y+".0 "+s+".0\"";
			op=op+x+", "+y+"\n";
			draw=t+" "+x+" "+y;

			using(FileStream fsS=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN.txt",FileMode.Append))
				using(StreamWriter stwS=new StreamWriter(fsS,Encoding.UTF8))
				{
					stwS.WriteLine(ns2);
				}


			using(FileStream fs10=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN_DRAW.txt",FileMode.Append))
				using(StreamWriter stw10=new StreamWriter(fs10,Encoding.UTF8))
				{
					stw10.WriteLine(draw);
				}
			//Left Right Trajectory

		
			for(int i=0;i<vs;i++)
			{	
					progress.Increment(1);
					if(i==0)
					{
						// Waits for the diagonal of length sqrt(2)*R/4: round(2.83)=3 s in the
						// example. x then flips to the row's far side, 101 to 1.
						t=t+Math.Round(Math.Sqrt(2.0)*R/(4.0*s));
						if(L>x)
							x=L-x;
						else
							x=x-L;

					
					ns2="$ns_ at "+t+".0 \"$node_("+(nn-1)+") setdest "+x+".0 "+y+".0 "+s+".0\"";
					op=op+x+", "+y+"\n";

					draw=t+" "+x+" "+y;
					using(FileStream fsS=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN.txt",FileMode.Append))
						using(StreamWriter stwS=new StreamWriter(fsS,Encoding.UTF8))
						{
							stwS.WriteLine(ns2);
						}

					using(FileStream fs10=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN_DRAW.txt",FileMode.Append))
						using(StreamWriter stw10=new StreamWriter(fs10,Encoding.UTF8))
						{
							stw10.WriteLine(draw);
						}					
						
					}
					else
						{
							// Rows step R in the shift's vertical direction; odd i drops at x and
							// runs to x+L, even i drops at the far end and runs back. Example
							// rows: y=51, then y=11.
							if((L/R+1)%2==0)
								y=y+R;
							else
								y=y-R;
						
						
							if(i%2!=0) {
								xd=x;
								xi=x+L;
							}
							else if(i%2==0)
							{
								xd=xi;
								xi=x;
							}
						
							t=t+(L/s);
						
							ns2="$ns_ at "+t+".0 \"$node_("+(nn-1)+") setdest "+xd+".0 "+y+".0 "+s+".0\"";
							op=op+xd+", "+y+"\n";

							draw=t+" "+xd+" "+y;
							using(FileStream fsS=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN.txt",FileMode.Append))
								using(StreamWriter stwS=new StreamWriter(fsS,Encoding.UTF8))
								{
									stwS.WriteLine(ns2);
								}

							using(FileStream fs10=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN_DRAW.txt",FileMode.Append))
								using(StreamWriter stw10=new StreamWriter(fs10,Encoding.UTF8))
								{
									stw10.WriteLine(draw);
								}

							t=t+R/s;

							ns2="$ns_ at "+t+".0 \"$node_("+(nn-1)+") setdest "+xi+".0 "+y+".0 "+s+".0\"";
							op=op+xi+", "+y+"\n";
						
							draw=t+" "+xi+" "+y;
							using(FileStream fsS=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN.txt",FileMode.Append))
								using(StreamWriter stwS=new StreamWriter(fsS,Encoding.UTF8))
								{
									stwS.WriteLine(ns2);
								}

							using(FileStream fs10=new FileStream(".\\DOUBLE_SCAN\\DOUBLE_SCAN_DRAW.txt",FileMode.Append))
								using(StreamWriter stw10=new StreamWriter(fs10,Encoding.UTF8))
								{
									stw10.WriteLine(draw);
								}
					
					}

			}
				
				
			// Overwrites DOUBLE_SCAN.xls with a header and all waypoints, the start point first.
			using(StreamWriter inp=new StreamWriter(".\\DOUBLE_SCAN\\DOUBLE_SCAN.xls",false,Encoding.UTF8))
			{
				inp.WriteLine("X,DOUBLE_SCAN");
				inp.WriteLine(op);
			}

		}
	}
}
