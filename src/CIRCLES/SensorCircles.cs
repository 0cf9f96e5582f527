/*
 * Plans a path of concentric circles around the centre of an n·R square, reports its length and
 * duration on a label, and writes the results to files under .\CIRCLES. The loop walks each ring
 * one degree at a time and builds the time t from arc length and speed. It appends each point as
 * an ns-2 setdest line and as a rounded time-x-y row, and gathers x, y pairs for CIRCLES.xls.
 */
using System; using System.Text; using System.IO;using System.Drawing; using System.Collections; using System.Windows.Forms; namespace CIRCLES { public class SensorCircles {int L=0,n,nc,nn,R;
double D=0,x,s;string op="";double y,t=0,stop=0;
string ns2="",draw="";public void circles (int nsensors, int aspeed, int NHR, int Resolution, Label output, ProgressBar progress, TextBox Simulation_Duration) {			   nn=nsensors;s=aspeed;n=NHR; R=Resolution; double a1=R/2d;
// nc is n/2 rounded up, and ring k has radius R/2+kR; for n=4, R=10: nc=2, with circumferences of
// about 31.42 and 94.25.
if(n%2==0) nc=n/2;else nc=(n+1)/2;L=n*R;for(int i=0;i<nc;i++){double c=2*Math.PI*a1;D+=c;a1+=R;}
// Adding nc-1 outward steps of R gives D≈135.66; at speed 2, stop=Round(67.83)=68 is taken before
// D is rounded to 136.
D+=(nc-1)*R;stop=Math.Round(D/s);D=Math.Round(D); output.Text+="Deployment Area = "+L+" x "+L+"  m^2\n\n";output.Text+="Total Trajectory Length = "+D+" m\n\n";
output.Text+="Anchor Initial Position = ( "+(L/2d+R/2d)+" , "+(L/2d)+" )\n\n";output.Text+="Simulation Time = "+stop+" sec\n";Simulation_Duration.Text=stop+"";
FileStream fs=new FileStream(@".\CIRCLES\Results.xls",FileMode.Create); StreamWriter m_streamWriter=new StreamWriter(fs,System.Text.Encoding.UTF8);
m_streamWriter.WriteLine(output.Text);m_streamWriter.Dispose();fs=new FileStream(@".\CIRCLES\STime.txt",FileMode.Create);m_streamWriter=new StreamWriter(fs,System.Text.Encoding.UTF8);
m_streamWriter.WriteLine(stop);m_streamWriter.Dispose();fs=new FileStream(@".\CIRCLES\Speed.txt",FileMode.Create);m_streamWriter=new StreamWriter(fs,System.Text.Encoding.UTF8);
m_streamWriter.WriteLine(aspeed);m_streamWriter.Dispose();op=Math.Ceiling(L/2d+R/2d)+", "+Math.Ceiling(L/2d)+"\n";draw=Math.Round(t)+" "+Math.Round(L/2d+R/2d)+" "+Math.Round(L/2d);
fs=new FileStream(@".\CIRCLES\CIRCLES_DRAW.txt",FileMode.Create);m_streamWriter=new StreamWriter(fs,System.Text.Encoding.UTF8);
m_streamWriter.WriteLine(draw);m_streamWriter.Dispose();fs=new FileStream(@".\CIRCLES\CIRCLES.txt",FileMode.Create);m_streamWriter=new StreamWriter(fs,System.Text.Encoding.UTF8);
// CIRCLES_DRAW.txt starts anew with the start point and CIRCLES.txt empty, because the loop below
// only appends to them.
m_streamWriter.Dispose();                                   progress.Maximum=nc*360;progress.Value=0;progress.Step=1;
// C is the arc length of one degree on this ring, so each step adds C/s seconds.
for(int j=0;j<nc;j++){a1=j*R+R/2d;double C=2*Math.PI*a1/360;progress.Increment(1);for(int i=0;i<360;i++){progress.Increment(1);
// The first point is skipped because it was already written; on outer rings the second step is
// timed R/s instead of C/s, to cover the outward move.
double radians=i*Math.PI/180;if(!(j==0 && i==0)){if(j>0 && i==1){t-=C/s;t+=R/s;}x=L/2d+a1*Math.Cos(radians)+1;
// Loop points are shifted by 1 on both axes, and the setdest line addresses node nn-1.
y=L/2d+a1*Math.Sin(radians)+1;ns2="$ns_ at "+t+" \"$node_("+(nn-1)+") setdest "+x+" "+y+" "+s+".0\"";op=op+x+", "+y+"\n";
draw=Math.Round(t)+" "+Math.Round(x)+" "+Math.Round(y);fs=new FileStream(@".\CIRCLES\CIRCLES_DRAW.txt",FileMode.Append);
m_streamWriter=new StreamWriter(fs,System.Text.Encoding.UTF8);m_streamWriter.WriteLine(draw);m_streamWriter.Dispose(); 
fs=new FileStream(@".\CIRCLES\CIRCLES.txt",FileMode.Append);m_streamWriter=new StreamWriter(fs,System.Text.Encoding.UTF8);
// CIRCLES.xls is comma text: a header, then the start point and one x, y line per step.
m_streamWriter.WriteLine(ns2);m_streamWriter.Dispose();t+=C/s;}}}StreamWriter xlsWriter=new StreamWriter(@".\CIRCLES\CIRCLES.xls", false,System.Text.Encoding.UTF8);
xlsWriter.WriteLine("X,CIRCLES"); xlsWriter.WriteLine(op); xlsWriter.Dispose();  }}}
