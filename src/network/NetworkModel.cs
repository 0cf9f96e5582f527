/*
 * Simulates a wireless sensor field. WirelessSensorNetwork places static sensors, either at random
 * or from a scenario file, and five fixed base stations. A worker loop then moves one anchor, and
 * in random direction mode a separate set of mobile sensors, about once per wall-clock second.
 * Random direction moves either record per-second velocity increments to scenario files or replay
 * them. Trajectory moves steer the anchor toward timed waypoints read from per-trajectory files.
 * WirelessChannel's constructor runs one communication round at once: a link counts only when
 * Propagation_Model's received power clears near and far thresholds, Battery charges energy, Delay
 * supplies timestamps and Trace appends log lines. Routing turns the connections that round
 * recorded into packet snapshots, and temperatures set by TemperatureDataGenerator decide which
 * sensors raise alarms.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Threading;

namespace network
{ 
	/// <summary>
	/// Acts only as a container for the nested simulation types; an instance carries no state of
	/// its own.
	/// </summary>
	public class NetworkModel
	{ 
	    public NetworkModel()
	    { 
		    
	    }
		/// <summary>
		/// Owns the node lists, the shared random source and the run settings, and builds the
		/// static network in its constructor; RunSimulation then drives mobility on a separate
		/// thread.
		/// </summary>
		public class WirelessSensorNetwork
		{
			/// <summary>
			/// Static sensors built by BuildNetwork; they never move and are distinct from the
			/// mobile sensors kept in sensors.aSensors.
			/// </summary>
			public ArrayList aSensors;
			/// <summary>
			/// Mobile sensors for the random direction model, deployed lazily by MoveSensors on its
			/// first call.
			/// </summary>
			public NetworkModel.Sensorlist sensors;
			public ArrayList aAnchors;
			/// <summary>
			/// Holds the moving anchor, created on the first MoveAnchor call rather than in the
			/// constructor.
			/// </summary>
			public NetworkModel.Anchorlist Anchors;
			public ArrayList aBase_Stations;
			/// <summary>
			/// Both build paths and MoveSensors stop at NoSensors-1 nodes, so a value of 100 yields
			/// 99 sensors.
			/// </summary>
			public int NoSensors;
			public int MaxSpeed;
			public int simulation_duration;
			/// <summary>
			/// The same instance is handed to Sensorlist and Anchorlist, so every random draw in a
			/// run comes from one clock-seeded sequence.
			/// </summary>
			private Random r;
			/// <summary>
			/// Chooses one of the twelve trajectory cases (0 to 11) used by Anchorlist for both the
			/// start point and the waypoint file.
			/// </summary>
			public int trajectoryindex;
			public int NHR;
			public int Resolution;
			public int curve_level;
			/// <summary>
			/// The constructor does not set this, so it stays 0 and selects the trajectory model
			/// unless a caller assigns 1, which switches both anchor and sensors to random
			/// direction movement.
			/// </summary>
			public int mobility_model_index;
			public DateTime timeStart;
			/// <summary>
			/// BuildNetwork acts only when exactly one of these two flags is true; with both true
			/// or both false, aSensors stays empty. The mobility code reads only generate_Scenario,
			/// recording when it is true and replaying when it is false.
			/// </summary>
			private bool generate_Scenario;
			private bool read_Scenario;
			/// <summary>
			/// MaxX and MaxY are replaced by constructor arguments, but the base station layout and
			/// the 20/520 turning band in the mobility code use fixed coordinates regardless of
			/// them.
			/// </summary>
			public int MaxX=500;
			public int MaxY=500;
			public int SensorRadius=50;
			public int AnchorRadius=50;
			/// <summary>
			/// The base station energy and radius are not constructor parameters, so every station
			/// starts with these values.
			/// </summary>
			public double BSSinitialenergy=10000;
			public int BSSRadius=250;
			public double initialenergy=1000;
			/// <summary>
			/// RunSimulation resets this to null when its loop ends.
			/// </summary>
			public Thread tSimulation=null;
		
		   	/// <summary>
		   	/// The Random must exist before the two lists that take it, and BuildNetwork runs last
		   	/// because it reads the flags and fills the lists created just before it.
		   	/// </summary>
		   	public WirelessSensorNetwork(int NoSensors,int maxX,int maxY,int SensorRadius,int AnchorRadius,int MaxSpeed,int simulation_duration,int trajectoryindex,int NHR,int Resolution,int curve_level,bool generate_Scenario,bool read_Scenario)
		   	{
				this.NoSensors=NoSensors;
				MaxX=maxX;
				MaxY=maxY;
				this.SensorRadius=SensorRadius;
				this.AnchorRadius=AnchorRadius;
				this.MaxSpeed=MaxSpeed;
				this.simulation_duration=simulation_duration;
				this.trajectoryindex=trajectoryindex;
				this.NHR=NHR;
				this.Resolution=Resolution;
				this.curve_level=curve_level;
				this.generate_Scenario=generate_Scenario;
				this.read_Scenario=read_Scenario;
			    // Casting Ticks to int keeps only the low 32 bits of the 64-bit tick count, which
			    // are enough to vary the seed from run to run.
			    r=new Random((int)DateTime.Now.Ticks);
			    sensors=new Sensorlist(MaxX,MaxY,r);
			    Anchors=new Anchorlist(MaxX,MaxY,r);
				aSensors=new ArrayList();
				aAnchors=new ArrayList();
				aBase_Stations=new ArrayList();
			    BuildNetwork();
			}
		   	/// <summary>
		   	/// Fills aSensors either by drawing fresh positions and saving them, or by reading a
		   	/// saved topology. It then adds the five base stations in both cases.
		   	/// </summary>
		   	public void BuildNetwork() 
			{
				int id=0;
				string topology="";
				int x,y;
				WirelessSensor sensor;
				Base_Station BSS;
				if(generate_Scenario && !read_Scenario)
				{
					//Sensor Creation
					while(aSensors.Count<NoSensors-1)
					{
						// Next(MaxX-10) returns 0 to MaxX-11, so adding 5 keeps x within 5 to
						// MaxX-6; with MaxX 500 that is 5 to 494.
						x=r.Next(MaxX-10)+5;
						y=r.Next(MaxY-10)+5;
						// Lines accumulate as "x,y" pairs and are written once after the loop, in
						// the same comma format the read branch splits.
						topology=topology+x+","+y+"\n";
						sensor=new WirelessSensor(id,x,y,SensorRadius,initialenergy);
						// id always equals aSensors.Count here, so Insert appends and a sensor's
						// ID matches its list position.
						aSensors.Insert(id,sensor);
						id++;
					}
					// FileMode.Create truncates any earlier topology. The path is relative to the
					// working directory, and FileStream throws if the scenario folder does not
					// exist.
					using(FileStream fs = new FileStream(".\\scenario\\sensor_topology.xls", FileMode.Create))    
					{ 
						using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
						{   
							// WriteLine adds a newline after the last "\n", leaving a blank final
							// line; the reader stops after NoSensors-1 lines, so it never reaches
							// that line.
							sw.WriteLine(topology);
						} 
					}
				}
				else if(!generate_Scenario && read_Scenario)
				{
					int index=0;
					// One row per sensor holding x in column 0 and y in column 1.
					int[,] positions=new int[NoSensors-1,2];
					using(StreamReader sr=new StreamReader(".\\scenario\\sensor_topology.xls"))
					{
						for(int line=0;line<NoSensors-1;line++)
						{
							// ReadLine returns null at end of file, so a file with fewer than
							// NoSensors-1 lines makes Split throw, and a malformed number makes
							// int.Parse throw.
							string[] parts=sr.ReadLine().Split(',');
							for(int col=0;col<2;col++)
								positions[line,col]=int.Parse(parts[col]);
						}
					}
					while(aSensors.Count<NoSensors-1)
					{
						x=positions[index,0];
						y=positions[index,1];
						// Replayed sensors get IDs equal to their line index, the same IDs the
						// generating run assigned.
						sensor=new WirelessSensor(index,x,y,SensorRadius,initialenergy);
						aSensors.Insert(index,sensor);
						index++;
					}
				}

				//BSS
				int bssIndex=0;
				// The five stations sit at the four corners (20,20), (520,20), (20,520), (520,520)
				// and at the centre (270,270), with IDs 0 to 4 in that order.
				while(aBase_Stations.Count<5)
				{
					if(bssIndex==0)
					{
						BSS=new Base_Station(bssIndex,20,20,BSSRadius,BSSinitialenergy);
						aBase_Stations.Insert(bssIndex,BSS);
					}
					else if(bssIndex==1)
					{
						BSS=new Base_Station(bssIndex,520,20,BSSRadius,BSSinitialenergy);
						aBase_Stations.Insert(bssIndex,BSS);
					}
					else if(bssIndex==2)
					{
						BSS=new Base_Station(bssIndex,20,520,BSSRadius,BSSinitialenergy);
						aBase_Stations.Insert(bssIndex,BSS);
					}
					else if(bssIndex==3)
					{
						BSS=new Base_Station(bssIndex,520,520,BSSRadius,BSSinitialenergy);
						aBase_Stations.Insert(bssIndex,BSS);
					}
					else if(bssIndex==4)
					{
						BSS=new Base_Station(bssIndex,270,270,BSSRadius,BSSinitialenergy);
						aBase_Stations.Insert(bssIndex,BSS);
					}
					bssIndex++;	
				}
			}
			/// <summary>
			/// Blocking loop meant for a worker thread. It makes one anchor step (and, with the
			/// random direction model, one sensor step) per wall-clock second until
			/// simulation_duration seconds have passed.
			/// </summary>
			public void RunSimulation()
			{
				// timeStart is also handed to every mobility update, and each update derives its
				// own elapsed second from it.
				timeStart=DateTime.Now;
				int elapsed=0;
				while(elapsed<simulation_duration)
				{
					// Seconds plus Minutes*60 gives whole elapsed seconds, for example 1 minute 5
					// seconds becomes 65. The hours component is not counted.
					TimeSpan span=new TimeSpan(DateTime.Now.Ticks-timeStart.Ticks);
					if(span.Minutes==0)
						elapsed=span.Seconds;
					else
						elapsed=span.Seconds+span.Minutes*60;
					// Sensors move before the anchor within each tick, and both read the same
					// timeStart.
					if(mobility_model_index==1)
						MoveSensors();
					MoveAnchor();
					// elapsed is measured from the clock rather than counted, so the work done in
					// a tick adds to the one-second sleep.
					Thread.Sleep(1000);
				}
				// Clearing the reference is the only sign on this object that the run has
				// finished.
				tSimulation=null;
			}
			/// <summary>
			/// Deploys the single anchor on the first call, then advances it one step with
			/// whichever mobility model is selected.
			/// </summary>
			public void MoveAnchor()
			{
				int index=0;
				// The loop runs only while the list is empty, so the first call creates exactly
				// one anchor with ID 0 and later calls skip straight to the update.
				while(Anchors.aAnchors.Count<1)
				{
					Anchors.deploy(index,AnchorRadius,1,MaxSpeed,initialenergy,trajectoryindex,Resolution,NHR,generate_Scenario,curve_level);
					index++;
				}

				// minspeed is fixed at 1, so random direction speeds are drawn from 1 up to
				// MaxSpeed-1.
				if(mobility_model_index==1)
					Anchors.Random_Direction_Update(1,MaxSpeed,timeStart,generate_Scenario,simulation_duration);
				else
					Anchors.trajectory_Model_Update(trajectoryindex,MaxSpeed,timeStart,Resolution);
			}
			/// <summary>
			/// Random direction model: deploys the mobile sensors on the first call, the way
			/// MoveAnchor deploys the anchor, then moves every sensor one step.
			/// </summary>
			public void MoveSensors()
			{
				// Each deploy call uses the current Count as the ID, giving IDs 0, 1, 2 and so on,
				// which name the per-sensor scenario files.
				while(sensors.aSensors.Count<NoSensors-1)
					sensors.deploy(sensors.aSensors.Count,SensorRadius,1,MaxSpeed,initialenergy,generate_Scenario);
				sensors.Random_Direction_Update(1,MaxSpeed,timeStart,generate_Scenario,simulation_duration);
			}
		}
		//Sensor list
		public class Sensorlist
		{
			/// <summary>
			/// Mobile sensors added by deploy and moved by Random_Direction_Update.
			/// </summary>
			public ArrayList aSensors;
			public ArrayList aAnchors;
			private int iMaxX;
			private int iMaxY;
			private Random r;

			/// <summary>
			/// r is the caller's instance, so draws here interleave with those made by the network
			/// and the anchor list.
			/// </summary>
			public Sensorlist(int iMaxX,int iMaxY,Random r)
			{
				this.iMaxX=iMaxX;
				this.iMaxY=iMaxY;
				this.r=r;
				aSensors=new ArrayList();
				aAnchors=new ArrayList();
			}
			/// <summary>
			/// Adds one mobile sensor, either with a random position and diagonal velocity saved to
			/// its own two files, or with a position and velocity read back from those files.
			/// </summary>
			public void deploy(int ID,int Radius,int minspeed,int maxspeed,double initialenergy,bool generate_scenario)
			{
				// The four values map to the four diagonal sign pairs, so every initial velocity
				// has both components non-zero; for example, 2 gives signx -1 and signy +1.
				int direction=r.Next(4);
				int signx=0;
				int signy=0;
				if(direction==0)
				{
					signx=1;
					signy=1;
				}
				else if(direction==1)
				{
					signx=1;
					signy=-1;
				}
				else if(direction==2)
				{
					signx=-1;
					signy=1;
				}
				else if(direction==3)
				{
					signx=-1;
					signy=-1;
				}
				int x,y,dx,dy;
				string position;
				string displacement;
				if(generate_scenario)
				{
					// Next(30,500) returns 30 to 499 whatever iMaxX and iMaxY hold.
					x=r.Next(30,500);
					y=r.Next(30,500);
					// Random.Next excludes its upper bound, so with minspeed 1 and maxspeed 5 each
					// component magnitude is 1 to 4. A maxspeed below minspeed throws
					// ArgumentOutOfRangeException.
					dx=signx*r.Next(minspeed,maxspeed);
					dy=signy*r.Next(minspeed,maxspeed);
					this.aSensors.Add(new WirelessSensor(ID,x,y,Radius,dx,dy,0,initialenergy));
					// Stored space-separated, matching the Split(' ') in the replay branch.
					position=x+" "+y;
					displacement=dx+" "+dy;
					// The ID in the file name gives each sensor its own position and displacement
					// files, so replay must use the same IDs.
					using(FileStream fs = new FileStream(".\\scenario\\topo_sen_"+ID+"_.txt", FileMode.Create))    
					{ 
						using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
						{   
							sw.WriteLine(position);
						} 
					}
					using(FileStream fs = new FileStream(".\\scenario\\disp_sen_"+ID+"_.txt", FileMode.Create))    
					{ 
						using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
						{   
							sw.WriteLine(displacement);
						} 
					}
				}
				else
				{
					// Replay reads only the first line of each file, so files from a generating
					// run with the same IDs must already exist.
					using(StreamReader sr=new StreamReader(".\\scenario\\topo_sen_"+ID+"_.txt"))
					{
						position=sr.ReadLine();
						string[] parts=position.Split(' ');
						x=int.Parse(parts[0]);
						y=int.Parse(parts[1]);
					}
					using(StreamReader sr=new StreamReader(".\\scenario\\disp_sen_"+ID+"_.txt"))
					{
						displacement=sr.ReadLine();
						string[] parts=displacement.Split(' ');
						dx=int.Parse(parts[0]);
						dy=int.Parse(parts[1]);
					}
					// The replayed sensor gets the same position and starting velocity the
					// generating run drew.
					this.aSensors.Add(new WirelessSensor(ID,x,y,Radius,dx,dy,0,initialenergy));
				}
			}
			/// <summary>
			/// Advances every mobile sensor one step, updates its odometer and average speed, turns
			/// it back at the field edge (recording or replaying that choice), and recomputes its
			/// heading.
			/// </summary>
			public void Random_Direction_Update(int minspeed,int maxspeed,DateTime startTime,bool generate_scenario,int simulation_duration)
			{
				// span is taken once before the loop, so every sensor in this call sees the same
				// elapsed second and uses the same increment row index.
				TimeSpan span=new TimeSpan(DateTime.Now.Ticks-startTime.Ticks);
				int elapsed=0;
				foreach(WirelessSensor n in aSensors)
				{
					// The step uses the velocity chosen on the previous call (or at deploy), so a
					// turn decided below takes effect one step later.
					n.x+=n.dx;
					n.y+=n.dy;
					if(span.Minutes==0)
						elapsed=span.Seconds;
					else
						elapsed=span.Seconds+span.Minutes*60;
					// Each step adds its length truncated to an int, so dx=3, dy=4 adds 5 while
					// dx=1, dy=1 adds 1. distance and Seconds are both int, so the speed below
					// uses integer division, for example 55/10 gives 5.
					n.distance+=(int)Math.Sqrt(n.dx*n.dx+n.dy*n.dy);
					// Speed is total distance over elapsed seconds. At second 0 the divisor is
					// 60, which avoids dividing by zero.
					if(span.Minutes==0 && span.Seconds!=0)
						n.speed=n.distance/span.Seconds;
					else
						n.speed=n.distance/(elapsed==0?60:elapsed);
					// A component changes only once the node is already past 20 or 520 on that
					// axis; a new magnitude from r.Next(minspeed,maxspeed) pointing back inward is
					// drawn. Inside the band the velocity is kept, so a node at x=18 gets a
					// positive dx while one at x=300 keeps its old dx.
					if(generate_scenario)
					{
						//Do not go out of the field
						if(n.x<20)
							n.dx=r.Next(minspeed,maxspeed);
						else if(n.x>520)
							n.dx=-r.Next(minspeed,maxspeed);
					
						// The y axis is checked independently, so a node beyond a corner can turn
						// on both axes in one step.
						if(n.y<20)
							n.dy=r.Next(minspeed,maxspeed);
						else if(n.y>520)
							n.dy=-r.Next(minspeed,maxspeed);

						// The increment is logged after the edge check, so each row holds the
						// velocity the next step will use.
						string increment=n.dx+" "+n.dy;
						// Only a call made while elapsed is 0 truncates the file; every other call
						// appends.
						if(elapsed==0)
						{
							//Start a new increment file
							using(FileStream fs = new FileStream(".\\scenario\\inc_sen_"+n.ID+"_.txt", FileMode.Create))    
							{ 
								using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
								{   
								} 
							}
						}
						// One row is appended per sensor per call, so with one call per second the
						// row number tracks elapsed, which is the index replay uses.
						using(FileStream fs = new FileStream(".\\scenario\\inc_sen_"+n.ID+"_.txt", FileMode.Append))    
						{ 
							using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
							{   
								sw.WriteLine(increment);
							} 
						}
					}
					else
					{
						int dx=0;
						int dy=0;
						// The replay buffer holds a row for each second from 0 to
						// simulation_duration, as many as the recording run wrote.
						int[,] increments=new int[simulation_duration+1,2];
						int count=0;
						// The whole increment file is read again for every sensor on every call.
						using(StreamReader sr=new StreamReader(".\\scenario\\inc_sen_"+n.ID+"_.txt"))
						{
							while(!sr.EndOfStream)
							{
								string[] parts=sr.ReadLine().Split(' ');
								for(int col=0;col<2;col++)
									increments[count,col]=int.Parse(parts[col]);
								count++;
							}
						}
						// Once elapsed reaches the number of recorded rows, dx and dy stay 0, and
						// a node outside the band stops on that axis.
						if(elapsed<count)
						{
							dx=increments[elapsed,0];
							dy=increments[elapsed,1];
						}
						// The recorded increment is applied only where the generating run would
						// have turned, outside 20 to 520. Both branches assign the same value
						// because the file already carries the sign, and inside the band the node
						// keeps its velocity.
						if(n.x<20)
							n.dx=dx;
						else if(n.x>520)
							n.dx=dx;

						if(n.y<20)
							n.dy=dy;
						else if(n.y>520)
							n.dy=dy;
					}
					
					// The heading is in degrees measured counterclockwise from +x with y growing
					// downward, that is -atan2(dy,dx) folded into 0 to 360. A node with dx and dy
					// both 0 keeps its previous heading.
					if(n.dx==0)
					{
						if(n.dy>0)
							n.direction=270;
						else if(n.dy<0)
							n.direction=90;
					}
					else if(n.dy==0)
					{
						if(n.dx>0)
							n.direction=0;
						else if(n.dx<0)
							n.direction=180;
					}
					else
					{
						// Worked values: (1,1) gives 315, (-1,-1) gives 180-45=135, (-1,1) gives
						// 180+45=225, and (1,-1) gives -(-45)=45.
						if(n.dx>0 && n.dy>0)
							n.direction=360-(Math.Atan((double)n.dy/n.dx)*180/Math.PI);
						else if(n.dx<0 && n.dy<0)
							n.direction=180-(Math.Atan((double)n.dy/n.dx)*180/Math.PI);
						else if(n.dx<0 && n.dy>0)
							n.direction=180+(Math.Atan((double)n.dy/(-n.dx))*180/Math.PI);
						else if(n.dx>0 && n.dy<0)
							n.direction=-(Math.Atan((double)n.dy/n.dx)*180/Math.PI);
					}
				}
			}
		}
		//Anchor List
		public class Anchorlist
		{
			/// <summary>
			/// Anchors in this list, filled by deploy and moved by either update method.
			/// </summary>
			public ArrayList aAnchors;
			private int iMaxX;
			private int iMaxY;
			private Random r;
			public Anchorlist(int iMaxX,int iMaxY,Random r)
			{
				this.iMaxX=iMaxX;
				this.iMaxY=iMaxY;
				this.r=r;
				aAnchors=new ArrayList();
			}
			/// <summary>
			/// Adds one anchor at its trajectory's start point, with zero velocity so that it first
			/// moves only after a waypoint steers it. The start is computed from resolution, nhr
			/// and curve_level when generating, or read from the trajectory's start file when
			/// replaying.
			/// </summary>
			public void deploy(int ID,int Radius,int minspeed,int maxspeed,double initialenergy,int trajectoryindex,int resolution,int nhr,bool generate_scenario,int curve_level)
			{
				if(generate_scenario)
				{
					// Worked starts with resolution 50: case 1 gives (ceil(12.5)+1, 1) = (14,1);
					// case 3 with nhr 4 gives (125,100); case 4 gives (26,1); case 10 with
					// curve_level 2 gives (101, round(86.6)+1) = (101,88). Math.Round uses
					// banker's rounding, so resolution 51 in case 4 gives round(26.5) = 26. Cases
					// 5 and 8 switch on nhr parity: case 8 with nhr 3 gives (101,51) and with nhr
					// 4 gives (101,101). In case 5 the even branch uses integer resolution/2.
					if(trajectoryindex==0)
						aAnchors.Add(new Anchor(ID,1,1,Radius,0,0,0,initialenergy));
					else if(trajectoryindex==1)
						aAnchors.Add(new Anchor(ID,(int)Math.Ceiling(resolution/4.0)+1,1,Radius,0,0,0,initialenergy));
					else if(trajectoryindex==2)
						aAnchors.Add(new Anchor(ID,1,1,Radius,0,0,0,initialenergy));
					else if(trajectoryindex==3)
						aAnchors.Add(new Anchor(ID,(int)Math.Ceiling(nhr*resolution/2.0+resolution/2.0),(int)Math.Ceiling(nhr*resolution/2.0),Radius,0,0,0,initialenergy));
					else if(trajectoryindex==4)
						aAnchors.Add(new Anchor(ID,1,(int)Math.Round(resolution/2.0+1.0),Radius,0,0,0,initialenergy));
					else if(trajectoryindex==5)
						aAnchors.Add(new Anchor(ID,
							nhr%2!=0?(int)Math.Round(nhr*resolution/2.0+resolution):(int)Math.Round(nhr*resolution/2.0+resolution/2),
							nhr%2!=0?(int)Math.Round(nhr*resolution/2.0):(int)Math.Round(nhr*resolution/2.0+resolution/2),
							Radius,0,0,0,initialenergy));
					else if(trajectoryindex==6)
						aAnchors.Add(new Anchor(ID,1,1,Radius,0,0,0,initialenergy));
					else if(trajectoryindex==7)
						aAnchors.Add(new Anchor(ID,1,1,Radius,0,0,0,initialenergy));
					else if(trajectoryindex==8)
						aAnchors.Add(new Anchor(ID,
							nhr%2==0?(int)Math.Round(nhr*resolution/2.0+1.0):(int)Math.Round(nhr*resolution/2.0+resolution/2.0+1.0),
							nhr%2==0?(int)Math.Round(nhr*resolution/2.0+1.0):(int)Math.Round(nhr*resolution/2.0-resolution/2.0+1.0),
							Radius,0,0,0,initialenergy));
					else if(trajectoryindex==9)
						aAnchors.Add(new Anchor(ID,1,1,Radius,0,0,0,initialenergy));
					else if(trajectoryindex==10)
						aAnchors.Add(new Anchor(ID,curve_level*resolution+1,(int)Math.Round(Math.Sqrt(3.0)*curve_level*resolution/2.0)+1,Radius,0,0,0,initialenergy));
					else if(trajectoryindex==11)
						aAnchors.Add(new Anchor(ID,1,1,Radius,0,0,0,initialenergy));
				}
				else
				{
					// Each trajectory index maps to a folder and a file stem; the start point is
					// read from "<stem>.xls" under the working directory.
					string file="";
					switch(trajectoryindex)
					{
						case 0:
							file="SCAN\\SCAN";
							break;
						case 1:
							file="DOUBLE_SCAN\\DOUBLE_SCAN";
							break;
						case 2:
							file="Hilbert_Curve\\HILBERT";
							break;
						case 3:
							file="CIRCLES\\CIRCLES";
							break;
						case 4:
							file="S_CURVES\\S_CURVES";
							break;
						case 5:
							file="SPIRAL\\SPIRAL";
							break;
						case 6:
							file="LMAT\\LMAT";
							break;
						case 7:
							file="z_curve\\z_curve";
							break;
						case 8:
							file="SQUARE_SPIRAL\\SQUARE_SPIRAL";
							break;
						case 9:
							file="TGS\\TGS";
							break;
						case 10:
							file="Hexagon\\Hexagon";
							break;
						case 11:
							file="H_Curves\\H_Curves";
							break;
					}
					string startx="1";
					string starty="1";
					string[,] cells=new string[2,2];
					// The first two comma-separated lines are read, and the start coordinates come
					// from the second line.
					using(StreamReader sr=new StreamReader(".\\"+file+".xls"))
					{
						for(int line=0;line<2;line++)
						{
							string[] parts=sr.ReadLine().Split(',');
							for(int col=0;col<2;col++)
								cells[line,col]=parts[col];
						}
					}
					startx=cells[1,0];
					starty=cells[1,1];
					// Only these six trajectories take their start from the file. The other six
					// start at (1,1), the same start the generating branch gives them.
					if(trajectoryindex==1 || trajectoryindex==3 || trajectoryindex==4 || trajectoryindex==5 || trajectoryindex==8 || trajectoryindex==10)
						aAnchors.Add(new Anchor(ID,int.Parse(startx),int.Parse(starty),Radius,0,0,0,initialenergy));
					else if(trajectoryindex==0 || trajectoryindex==2 || trajectoryindex==6 || trajectoryindex==7 || trajectoryindex==9 || trajectoryindex==11)
						aAnchors.Add(new Anchor(ID,1,1,Radius,0,0,0,initialenergy));
				}
			}
			/// <summary>
			/// Advances every anchor one step, then steers it toward the waypoint whose timestamp
			/// equals the current elapsed second, using the trajectory's draw file.
			/// </summary>
			public void trajectory_Model_Update(int trajectoryindex,int aspeed,DateTime startTime,int R)
			{
				// elapsed uses the same Seconds plus Minutes*60 rule as RunSimulation, so a
				// waypoint fires only during the wall-clock second that matches its time column.
				TimeSpan span=new TimeSpan(DateTime.Now.Ticks-startTime.Ticks);
				int elapsed=0;
				if(span.Minutes==0)
					elapsed=span.Seconds;
				else
					elapsed=span.Seconds+span.Minutes*60;
				// The matched stem is read as "<stem>.txt" and differs from the start-file stem
				// used by deploy.
				string file="";
				switch(trajectoryindex)
				{
					case 0:
						file="SCAN\\SCAN_DRAW";
						break;
					case 1:
						file="DOUBLE_SCAN\\DOUBLE_SCAN_DRAW";
						break;
					case 2:
						file="Hilbert_Curve\\Hilbert_Curve_Draw";
						break;
					case 3:
						file="CIRCLES\\CIRCLES_Draw";
						break;
					case 4:
						file="S_CURVES\\S_CURVES_Draw";
						break;
					case 5:
						file="SPIRAL\\SPIRAL_Draw";
						break;
					case 6:
						file="LMAT\\LMAT_Draw";
						break;
					case 7:
						file="z_curve\\z_curve_Draw";
						break;
					case 8:
						file="SQUARE_SPIRAL\\SQUARE_SPIRAL_DRAW";
						break;
					case 9:
						file="TGS\\TGS_DRAW";
						break;
					case 10:
						file="Hexagon\\Hexagon_Draw";
						break;
					case 11:
						file="H_Curves\\H_Curves_Draw";
						break;
				}
				//Each line: time x y
				int[,] points=new int[100000,3];
				int count=0;
				// The whole waypoint file is read again on every call.
				using(StreamReader sr=new StreamReader(".\\"+file+".txt"))
				{
					while(!sr.EndOfStream)
					{
						string[] parts=sr.ReadLine().Split(' ');
						for(int col=0;col<3;col++)
							points[count,col]=int.Parse(parts[col]);
						count++;
					}
				}
				// Position moves first by the velocity set on an earlier call; only then can a
				// matching waypoint set a new velocity.
				foreach(Anchor n in aAnchors)
				{
					n.x+=n.dx;
					n.y+=n.dy;
					// Every row is scanned and each row whose time equals elapsed calls Setdest,
					// so when several rows share a second the last one decides the final velocity.
					for(int index=0;index<count;index++)
					{
						if(elapsed==points[index,0])
						{
							// For trajectories 6, 7, 9 and 10, past the first row, the anchor is
							// first pulled back toward the previous waypoint before heading to the
							// current one.
							if(index!=0 && (trajectoryindex==6 || trajectoryindex==7 || trajectoryindex==9 || trajectoryindex==10))
							{
								// Each off-axis coordinate moves by gap/√2, truncated; for
								// example, anchor (10,10) with previous point (10,40) has gap 30,
								// so y grows by 21 to 31 while x stays unchanged.
								double gap=Math.Sqrt(Math.Pow(n.x-points[index-1,1],2)+Math.Pow(n.y-points[index-1,2],2));
								if(points[index-1,2]>n.y)
									n.y+=(int)(gap/Math.Sqrt(2));
								else if(points[index-1,2]<n.y)
									n.y-=(int)(gap/Math.Sqrt(2));
								if(points[index-1,1]>n.x)
									n.x+=(int)(gap/Math.Sqrt(2));
								else if(points[index-1,1]<n.x)
									n.x-=(int)(gap/Math.Sqrt(2));
							}
							if(trajectoryindex==2)
							{
								// The Hilbert case reads R from its own file each time a waypoint
								// matches, replacing the resolution passed in.
								using(StreamReader sr=new StreamReader(".\\Hilbert_Curve\\Resolution.txt"))
								{
									R=int.Parse(sr.ReadToEnd());
								}
								// When the next waypoint is at least R away on one axis, the
								// anchor snaps onto the next waypoint's other coordinate. With
								// R=50, anchor (10,10) and next (70,30), |60|>=50 moves y to 30;
								// then |30-30|<50 leaves x alone.
								if(Math.Abs(points[index+1,1]-n.x)>=R)
								{
									if(points[index+1,2]>n.y)
										n.y+=Math.Abs(points[index+1,2]-n.y);
									else if(points[index+1,2]<n.y)
										n.y-=Math.Abs(points[index+1,2]-n.y);
								}
								if(Math.Abs(points[index+1,2]-n.y)>=R)
								{
									if(points[index+1,1]>n.x)
										n.x+=Math.Abs(points[index+1,1]-n.x);
									else if(points[index+1,1]<n.x)
										n.x-=Math.Abs(points[index+1,1]-n.x);
								}
								// The Hilbert curve steers toward the row after the matched one,
								// while every other trajectory steers toward the matched row
								// itself.
								Setdest(n,points[index+1,1],points[index+1,2],aspeed,trajectoryindex);
							}
							else
							{
								Setdest(n,points[index,1],points[index,2],aspeed,trajectoryindex);
							}
						}
					}
				}
			}
			/// <summary>
			/// Snaps the anchor onto the destination on any axis closer than one step, then sets dx
			/// and dy so the next moves head toward it at roughly the given speed.
			/// </summary>
			public void Setdest(Anchor anchor,int Destx,int Desty,int speed,int trajectoryindex)
			{
				//Snap to the destination when it is closer than one step
				if(trajectoryindex==1)
				{
					// For trajectory 1 this is a single else-if chain, so at most one axis snaps
					// per call and y takes priority.
					if(Desty>anchor.y && Math.Abs(Desty-anchor.y)<speed)
						anchor.y+=Math.Abs(Desty-anchor.y);
					else if(Desty<anchor.y && Math.Abs(Desty-anchor.y)<speed)
						anchor.y-=Math.Abs(Desty-anchor.y);
					else if(Destx>anchor.x && Math.Abs(Destx-anchor.x)<speed)
						anchor.x+=Math.Abs(Destx-anchor.x);
					else if(Destx<anchor.x && Math.Abs(Destx-anchor.x)<speed)
						anchor.x-=Math.Abs(Destx-anchor.x);
				}
				else
				{
					if(Desty>anchor.y && Math.Abs(Desty-anchor.y)<speed)
						anchor.y+=Math.Abs(Desty-anchor.y);
					else if(Desty<anchor.y && Math.Abs(Desty-anchor.y)<speed)
						anchor.y-=Math.Abs(Desty-anchor.y);
					// Other trajectories check x separately from y, so both axes can snap in the
					// same call.
					if(Destx>anchor.x && Math.Abs(Destx-anchor.x)<speed)
						anchor.x+=Math.Abs(Destx-anchor.x);
					else if(Destx<anchor.x && Math.Abs(Destx-anchor.x)<speed)
						anchor.x-=Math.Abs(Destx-anchor.x);
				}
				// These branches give a first axis-aligned velocity with x before y; the chain
				// further down sets the final velocity whenever the anchor is off the destination.
				if(Destx>anchor.x)
				{
					anchor.dx=speed;
					anchor.dy=0;
				}
				else if(Destx<anchor.x)
				{
					anchor.dx=-speed;
					anchor.dy=0;
				}
				else if(Desty>anchor.y)
				{
					anchor.dy=speed;
					anchor.dx=0;
				}
				else if(Desty<anchor.y)
				{
					anchor.dy=-speed;
					anchor.dx=0;
				}
				// When the anchor sits exactly on the destination, these zero the velocity, and no
				// branch of the chain below applies, so the anchor stays at rest.
				if(Destx==anchor.x)
					anchor.dx=0;
				if(Desty==anchor.y)
					anchor.dy=0;
				// Each step component is speed times offset over distance. Anchor (0,0) to (30,40)
				// at speed 5 gives dist 50, stepx 30/10 = 3 and stepy 40/10 = 4. At the
				// destination dist is 0 and both steps are NaN, but no branch below reads them
				// then.
				double dist=Math.Sqrt(Math.Pow(anchor.x-Destx,2)+Math.Pow(anchor.y-Desty,2));
				double stepx=Math.Abs(anchor.x-Destx)/(dist/speed);
				double stepy=Math.Abs(anchor.y-Desty)/(dist/speed);
				// A fraction between 0 and 1 is raised to 1 so that a small offset still moves; an
				// offset of (1,40) at speed 5 gives stepx 0.125, which becomes 1.
				if(stepx>0 && stepx<1)
					stepx=1;
				if(stepy>0 && stepy<1)
					stepy=1;
				// Casting to int truncates, so a step of 3.9 becomes 3. The signs follow the
				// quadrant of the destination relative to the anchor, and pure axis cases get the
				// full speed on one axis.
				if(Destx>anchor.x && Desty<anchor.y)
				{
					anchor.dx=(int)stepx;
					anchor.dy=(int)(-stepy);
				}
				else if(Destx>anchor.x && Desty>anchor.y)
				{
					anchor.dx=(int)stepx;
					anchor.dy=(int)stepy;
				}
				else if(Destx<anchor.x && Desty>anchor.y)
				{
					anchor.dx=(int)(-stepx);
					anchor.dy=(int)stepy;
				}
				else if(Destx<anchor.x && Desty<anchor.y)
				{
					anchor.dx=(int)(-stepx);
					anchor.dy=(int)(-stepy);
				}
				else if(Destx>anchor.x && Desty==anchor.y)
				{
					anchor.dx=speed;
					anchor.dy=0;
				}
				else if(Destx<anchor.x && Desty==anchor.y)
				{
					anchor.dx=-speed;
					anchor.dy=0;
				}
				else if(Desty>anchor.y && Destx==anchor.x)
				{
					anchor.dy=speed;
					anchor.dx=0;
				}
				else if(Desty<anchor.y && Destx==anchor.x)
				{
					anchor.dy=-speed;
					anchor.dx=0;
				}
			}
			/// <summary>
			/// Runs the same steps as Sensorlist.Random_Direction_Update for each anchor: move,
			/// odometer, average speed, edge turn, record or replay, and heading. Only the
			/// increment file differs, inc_anch_&lt;ID&gt;_.txt instead of the sensor one.
			/// </summary>
			public void Random_Direction_Update(int minspeed,int maxspeed,DateTime startTime,bool generate_scenario,int simulation_duration)
			{
				TimeSpan span=new TimeSpan(DateTime.Now.Ticks-startTime.Ticks);
				int elapsed=0;
				foreach(Anchor n in aAnchors)
				{
					n.x+=n.dx;
					n.y+=n.dy;
					if(span.Minutes==0)
						elapsed=span.Seconds;
					else
						elapsed=span.Seconds+span.Minutes*60;
					// The step length is truncated to an int before it is added, and the speed
					// below uses the same integer division and second-0 divisor of 60 as the
					// sensor version.
					n.distance+=(int)Math.Sqrt(n.dx*n.dx+n.dy*n.dy);
					if(span.Minutes==0 && span.Seconds!=0)
						n.speed=n.distance/span.Seconds;
					else
						n.speed=n.distance/(elapsed==0?60:elapsed);
					if(generate_scenario)
					{
						//Do not go out of the field
						if(n.x<20)
							n.dx=r.Next(minspeed,maxspeed);
						else if(n.x>520)
							n.dx=-r.Next(minspeed,maxspeed);
					
						if(n.y<20)
							n.dy=r.Next(minspeed,maxspeed);
						else if(n.y>520)
							n.dy=-r.Next(minspeed,maxspeed);

						// The velocity is logged after the edge check, one row per anchor per
						// call; a call made in second 0 truncates the file first.
						string increment=n.dx+" "+n.dy;
						if(elapsed==0)
						{
							//Start a new increment file
							using(FileStream fs = new FileStream(".\\scenario\\inc_anch_"+n.ID+"_.txt", FileMode.Create))    
							{ 
								using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
								{   
								} 
							}
						}
						using(FileStream fs = new FileStream(".\\scenario\\inc_anch_"+n.ID+"_.txt", FileMode.Append))    
						{ 
							using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
							{   
								sw.WriteLine(increment);
							} 
						}
					}
					else
					{
						int dx=0;
						int dy=0;
						// Replay rows come from the generating run's file, and elapsed past the
						// last row leaves the replayed increment at 0.
						int[,] increments=new int[simulation_duration+1,2];
						int count=0;
						using(StreamReader sr=new StreamReader(".\\scenario\\inc_anch_"+n.ID+"_.txt"))
						{
							while(!sr.EndOfStream)
							{
								string[] parts=sr.ReadLine().Split(' ');
								for(int col=0;col<2;col++)
									increments[count,col]=int.Parse(parts[col]);
								count++;
							}
						}
						if(elapsed<count)
						{
							dx=increments[elapsed,0];
							dy=increments[elapsed,1];
						}
						// As with sensors, the recorded increment is applied only outside 20 to
						// 520, so inside the band the anchor keeps its velocity.
						if(n.x<20)
							n.dx=dx;
						else if(n.x>520)
							n.dx=dx;

						if(n.y<20)
							n.dy=dy;
						else if(n.y>520)
							n.dy=dy;
					}
					
					// Same heading convention as the sensors: degrees counterclockwise from +x
					// with y downward, unchanged when both components are 0.
					if(n.dx==0)
					{
						if(n.dy>0)
							n.direction=270;
						else if(n.dy<0)
							n.direction=90;
					}
					else if(n.dy==0)
					{
						if(n.dx>0)
							n.direction=0;
						else if(n.dx<0)
							n.direction=180;
					}
					else
					{
						if(n.dx>0 && n.dy>0)
							n.direction=360-(Math.Atan((double)n.dy/n.dx)*180/Math.PI);
						else if(n.dx<0 && n.dy<0)
							n.direction=180-(Math.Atan((double)n.dy/n.dx)*180/Math.PI);
						else if(n.dx<0 && n.dy>0)
							n.direction=180+(Math.Atan((double)n.dy/(-n.dx))*180/Math.PI);
						else if(n.dx>0 && n.dy<0)
							n.direction=-(Math.Atan((double)n.dy/n.dx)*180/Math.PI);
					}
				}
			}
		}
		/// <summary>
		/// State shared by sensors and anchors: grid position, per-step velocity dx and dy, an
		/// integer odometer, heading, average speed, residual energy and the slots claimed in send.
		/// </summary>
		public class WirelessNode 
		{
			/// <summary>
			/// Starts at -1 so the first Packet.Sequence_Sensor call numbers the first packet 0.
			/// </summary>
			public int Seq_No=-1;
			public int x;
			public int y;
			public int ID;
			public int Radius;	
			public int dx;
			public int dy;
			public int distance;
			public double direction;
			public double speed;
		
			public double temperature;
			public double ResidualEnergy;//residual energy of the battery
			public double txtime;
			public double rcvtime;
			public ArrayList Slot;

			/// <summary>
			/// Used for static nodes, which leaves dx, dy and direction at 0.
			/// </summary>
			public WirelessNode(int ID,int x,int y,int Radius,double initialenergy)
			{
				this.x=x;
				this.y=y;
				this.ID=ID;
				this.Radius=Radius;
				this.ResidualEnergy=initialenergy;
				this.Slot=new ArrayList();
			}
			public WirelessNode(int ID,int x,int y,int Radius,int dx,int dy,double direction,double initialenergy)
			{
				this.x=x;
				this.y=y;
				this.ID=ID;
				this.Radius=Radius;	
				this.dx=dx;
				this.dy=dy;
				this.direction=direction;
				this.ResidualEnergy=initialenergy;
				this.Slot=new ArrayList();
			}
		}
	
		/// <summary>
		/// Adds the connection and packet lists filled by WirelessChannel.send and Routing, plus
		/// the sensor's own readings in Data.
		/// </summary>
		public class WirelessSensor:WirelessNode
		{
			public int estx=0;
			public int esty=0;
			
			public ArrayList spkts;
			public ArrayList apkts;
			public ArrayList Data;
			public ArrayList sConnection;
			public ArrayList aConnection;
			/// <summary>
			/// Set by send to the arrival time of the most recent anchor MAC packet this sensor
			/// accepted.
			/// </summary>
			public double last_rcv_time_anchor;
			
			public WirelessSensor(int ID,int x,int y,int Radius,double initialenergy):base(ID,x,y,Radius,initialenergy)
			{
				sConnection=new ArrayList();
				aConnection=new ArrayList();
				apkts=new ArrayList();
				spkts=new ArrayList();
				Data=new ArrayList();
			}
			
			public WirelessSensor(int ID,int x,int y,int Radius,int dx,int dy,double direction,double initialenergy):base(ID,x,y,Radius,dx,dy,direction,initialenergy)
			{
				sConnection=new ArrayList();
				aConnection=new ArrayList();
				apkts=new ArrayList();
				spkts=new ArrayList();
				Data=new ArrayList();
			}
		}
		/// <summary>
		/// Not a WirelessNode, which is why Battery and Packet have separate station overloads. Its
		/// radio figures are used whenever send computes power or delays from the station's side.
		/// </summary>
		public class Base_Station
		{
			public int id;
			public int x;
			public int y;
			public int BSSRadius;
			public double TransmitPower=0.5;
			public double ReceivePower=0.5;
			public double data_rate=800000;
			/// <summary>
			/// At 1 GHz the Propagation_Model wavelength is 3e8/1e9 = 0.3 m.
			/// </summary>
			public double Frequency=1000000000;
			public double ResidualEnergy;
			public double txtime;
			public double rcvtime;
			public int Seq_No=-1;
			public ArrayList bpkts;
			/// <summary>
			/// Replaced with a new empty list at the start of each send round, then filled with
			/// alarm connections that Routing converts into bpkts.
			/// </summary>
			public ArrayList BSS_Connections;
			
			public Base_Station(int id,int x,int y,int BSSRadius,double BSSinitialenergy)
			{
				this.id=id;
				this.x=x;
				this.y=y;
				this.BSSRadius=BSSRadius;
				ResidualEnergy=BSSinitialenergy;
				BSS_Connections=new ArrayList();
				bpkts=new ArrayList();
			}
		}
		/// <summary>
		/// Seeded pseudo-random generator: each draw hashes the current Seed into 16 bits and then
		/// advances Seed, so the same seed and flag always reproduce the same sequence.
		/// </summary>
		public class Rand 
		{
			private long seed;
			private bool randomNextSeed;
			/// <summary>
			/// The default seed is 0 with no extra seed mixing.
			/// </summary>
			public Rand()
			{
				Seed=0;
				RandomNextSeed=false;
			}
			public Rand(long seed)
			{
				Seed=seed;
				RandomNextSeed=false;
			}
			public Rand(long seed,bool randomNextSeed)
			{
				Seed=seed;
				RandomNextSeed=randomNextSeed;
			}
			public long Seed
			{
				get
				{
					return this.seed;
				}
				set
				{
					this.seed=value;
				}
			}		
			public bool RandomNextSeed 
			{
				get 
				{
					return randomNextSeed;
				}
				set 
				{
					randomNextSeed=value;
				}
			}

			
			/// <summary>
			/// Every getter draws fresh 16-bit values through computeRandom, so each read advances
			/// the sequence.
			/// </summary>
			public char NextChar 
			{ 
				get
				{ 
					return (char)computeRandom();
				}
			}
		
			
			public byte NextByte 
			{ 
				get
				{ 
					return (byte)computeRandom();
				}
			}
			/// <summary>
			/// Even draws are negated, so the sign depends on the lowest bit; for example, 6 gives
			/// -6 and 7 gives 7.
			/// </summary>
			public short NextShort 
			{ 
				get
				{ 
					int r;
					r=computeRandom();
					return ((r&1)==0)?(short)-r:(short)r;
				}
			}
			public ushort NextUShort 
			{ 
				get
				{ 
					int r;
					r=computeRandom();
					return (ushort)r;
				}
			}
			public int NextInt 
			{ 
				get
				{ 
					int r=0;
					for(int n=0;n<4;n++)
					{
						r=(r<<16)+this.NextUShort;
					}
					return r;
				}
			}
			/// <summary>
			/// Four 16-bit draws are shifted into 64 bits, first draw highest, so a first draw with
			/// its top bit set makes the result negative.
			/// </summary>
			public long NextLong 
			{ 
				get
				{ 
					long r=0;
					for(int n=0;n<4;n++)
					{
						r=(r<<16)+this.NextUShort;
					}
					return r;
				}
			}
			public float NextFloat 
			{ 
				get
				{ 
					return (float)this.NextDouble;
				}
			}
			/// <summary>
			/// Takes the magnitude of NextLong and divides it by long.MaxValue, giving a fraction
			/// from 0 to 1.
			/// </summary>
			public double NextDouble 
			{ 
				get
				{ 
					double r=this.NextLong;
					r=(r<0)?-r:r;
					r/=long.MaxValue;
					return (r<0)?((r>1)?1:0):r;
				}
			}

		
			/// <summary>
			/// The conversions truncate: NextFlat_Int casts the float result toward zero, and the
			/// byte overload narrows that int again.
			/// </summary>
			public byte NextFlat_Byte(byte min,byte max)
			{
				return (byte)this.NextFlat_Int(min,max);
			}
			public int NextFlat_Int(int min,int max)
			{
				return (int)this.NextFlat_Float(min,max);
			}
			/// <summary>
			/// For min &lt;= max this is min plus (max-min) times a fraction; min 10, max 20 and a
			/// fraction of 0.25 give 12.5.
			/// </summary>
			public float NextFlat_Float(float min,float max)
			{
				float d=max-min;
				float m=(max<min)?max:min;
				return m+d*this.NextFloat;
			}
			public double NextFlat_Double(double min,double max)
			{
				double d=max-min;
				double m=(max<min)?max:min;
				return m+d*this.NextDouble;
			}	

			/// <summary>
			/// Each Guass method averages four uniform draws over ave ± 3σ, which bunches results
			/// around ave; with ave 25 and sigma 2 the draws span 19 to 31. The integer versions
			/// use integer division for the average.
			/// </summary>
			public byte NextGuass_Byte(byte ave,byte sigma)
			{
				int total=0;
				int loopcount=4;
				int sg3=sigma+sigma+sigma;
				int min=ave-sg3;
				int max=ave+sg3;
				for(int n=0;n<loopcount;n++)
					total+=this.NextFlat_Int(min,max);
				return (byte)(total/loopcount);
			}
			public int NextGuass_Int(int ave,int sigma)
			{
				int total=0;
				int loopcount=4;
				int sg3=sigma+sigma+sigma;
				int min=ave-sg3;
				int max=ave+sg3;
				for(int n=0;n<loopcount;n++)
					total+=this.NextFlat_Int(min,max);
				return total/loopcount;
			}
			public float NextGuass_Float(float ave,float sigma)
			{
				float total=0;
				int loopcount=4;
				float sg3=sigma+sigma+sigma;
				float min=ave-sg3;
				float max=ave+sg3;
				for(int n=0;n<loopcount;n++)
					total+=this.NextFlat_Float(min,max);
				return total/loopcount;
			}
			public double NextGuass_Double(double ave,double sigma)
			{
				double total=0;
				int loopcount=4;
				double sg3=sigma+sigma+sigma;
				double min=ave-sg3;
				double max=ave+sg3;
				for(int n=0;n<loopcount;n++)
					total+=this.NextFlat_Double(min,max);
				return total/loopcount;
			}		
	
			
			/// <summary>
			/// The value returned is the hash of Seed before it advances. Seed then grows by 1, and
			/// when RandomNextSeed is set it also grows by the hash of the new Seed, which makes
			/// later steps depend on earlier outputs.
			/// </summary>
			protected virtual ushort computeRandom()
			{
				ushort r=this.compute_NoSeedChange();
				this.Seed=this.Seed+1;
				if (this.RandomNextSeed)
				{
					this.Seed+=this.compute_NoSeedChange();
				}
				return r;
			}
			/// <summary>
			/// The seed goes through three rounds of add, shift-subtract and xor-shift, one fixed
			/// constant per round, and only the low 16 bits are kept. long arithmetic wraps
			/// silently in the default unchecked context, and the same Seed always hashes to the
			/// same value.
			/// </summary>
			protected virtual ushort compute_NoSeedChange()
			{
				long[] cs=new long[3]
				{
					8335643131775725884L,
					6027889151979011489L,
					4801889136663799875L
				};

				long r=this.Seed;

				for(int n=0;n<cs.Length;n++)
				{
					r=r+cs[n];
					r=r-(r<<3);
					r = r ^ (cs[n] >> 7);
					r=r ^(r>> 11);

				}
				return (ushort)(r & 0xffff);
			}
		}

		/// <summary>
		/// Assigns each sensor a temperature drawn around avg_temp, then charges every sensor one
		/// sensing cost and logs the reading, all from inside the constructor.
		/// </summary>
		public class TemperatureDataGenerator
		{
			public double temp;
			public double avg_temp;
			public double max_temp;
			public double std_dev;
			public double now;
			public string path;
			public double sensing_time;
			public int simulation_duration;
			public int slot_dur;
			public double sensing_power;

			/// <summary>
			/// Both steps run on construction, so creating the object changes each sensor's
			/// temperature and energy and appends one "st" line per sensor to the trace.
			/// </summary>
			public TemperatureDataGenerator(ArrayList asensor,double avg_temp,double max_temp,double std_dev,int simulation_duration,double now,string path)
			{
				this.avg_temp=avg_temp;
				this.max_temp=max_temp;
				this.std_dev=std_dev;
				this.path=path;
				this.simulation_duration=simulation_duration;
				this.now=now;
				this.sensing_time=1;
				this.sensing_power=0.015;
				generate_temp(asensor,now);
				sense_temperature(asensor);
			}
			/// <summary>
			/// Gives every sensor its own Rand with seed mixing enabled, so two sensors created in
			/// the same tick still differ through their IDs.
			/// </summary>
			public void generate_temp(ArrayList asensor,double now)
			{
				Rand rand;
				double nt;
				foreach(WirelessSensor s in asensor)
				{
					// The int cast keeps the low 32 bits of Ticks, and the sum with the ID is
					// widened to long for the seed.
					rand=new Rand(s.ID+(int)DateTime.Now.Ticks,true);
					nt=rand.NextGuass_Double(avg_temp,std_dev);
					// The absolute value folds negative draws positive, and the int cast drops the
					// fraction; a draw of -3.7 becomes 3 and 24.9 becomes 24.
					s.temperature=(int)Math.Abs(nt);
				}
			}
			/// <summary>
			/// A sensor already at 0 energy is still charged, which keeps it at 0, and it is still
			/// logged.
			/// </summary>
			public void sense_temperature(ArrayList asensors)
			{
				Battery battery=new Battery();
				Trace Trace=new Trace();
				foreach(WirelessSensor sensor in asensors)
				{
					// With sensing_time 1 and sensing_power 0.015, each call removes 0.015 energy
					// units per sensor.
					battery.DecrSensingEnergy(sensor,sensing_time,sensing_power);
					Trace.Sense_Temp_Trace(path,"st",now,"S"+sensor.ID,sensor.temperature,sensor.ResidualEnergy);
				}
			}
			public void set_avg_temp(double temp)
			{
				avg_temp=temp;
			}
			public double get_avg_temp()
			{
				return avg_temp;
			}
			public void set_max_temp(double temp)
			{
				max_temp=temp;
			}
			public double get_max_temp()
			{
				return max_temp;
			}
			
		}
		/// <summary>
		/// Every Decrease method charges power times time and clamps the node's residual energy at
		/// 0 rather than going negative; residual 0.01 charged 0.015 ends at 0.
		/// </summary>
		public class Battery
		{
			/// <summary>
			/// A separate energy figure used only by the Max_*time helpers; it stays 0 until
			/// setenergy is called and is unrelated to any node's ResidualEnergy.
			/// </summary>
			public double energy;
			public int sleep_mode;
			public float totalsleeptime;
			public float totalrcvtime;
			public float totalsndtime;
			public float last_time_gosleep;
			public void Decrease_Tx_Energy_BSS(Base_Station tx_BSS,double txtime,double P_tx)
			{
				double consumed_energy=P_tx*txtime;
				if(tx_BSS.ResidualEnergy<=consumed_energy)
					tx_BSS.ResidualEnergy=0;
				else 
					tx_BSS.ResidualEnergy-=consumed_energy;
			}
			public void Decrease_Rcv_Energy_BSS(Base_Station rx_BSS,double rcvtime,double P_rcv)
			{
				double consumed_energy=P_rcv*rcvtime;
				if(rx_BSS.ResidualEnergy<=consumed_energy)
					rx_BSS.ResidualEnergy=0;
				else 
					rx_BSS.ResidualEnergy-=consumed_energy;
			}

			public void Decrease_Tx_Energy(WirelessNode tx_sensor,double txtime,double P_tx)
			{
				double consumed_energy=P_tx*txtime;
				if(tx_sensor.ResidualEnergy<=consumed_energy)
					tx_sensor.ResidualEnergy=0;
				else 
					tx_sensor.ResidualEnergy-=consumed_energy;
			}
			public void Decrease_Rcv_Energy(WirelessNode rx_sensor,double rcvtime,double P_rcv)
			{
				double consumed_energy=P_rcv*rcvtime;
				if(rx_sensor.ResidualEnergy<=consumed_energy)
					rx_sensor.ResidualEnergy=0;
				else 
					rx_sensor.ResidualEnergy-=consumed_energy;
			}
			public void DecrProcessingEnergy(WirelessNode sensor,double processing_time,double processing_power)
			{
				double consumed_energy=processing_power*processing_time;
				if(sensor.ResidualEnergy<=consumed_energy)
					sensor.ResidualEnergy=0;
				else 
					sensor.ResidualEnergy-=consumed_energy;
			}
			public void DecrSensingEnergy(WirelessSensor sensor,double sensing_time,double sensing_power)
			{
				double consumed_energy=sensing_power*sensing_time;
				if(sensor.ResidualEnergy<=consumed_energy)
					sensor.ResidualEnergy=0;
				else 
					sensor.ResidualEnergy-=consumed_energy;
			}
			
			public void Decrease_Mobility_Energy(WirelessNode sensor,double slot_duration)
			{
				// The charge is proportional to average speed; a speed of 5 over a 1-second slot
				// costs 5 × 1 × 0.002 = 0.01.
				double consumed_energy=sensor.speed*slot_duration*0.002;
				if(sensor.ResidualEnergy<=consumed_energy)
					sensor.ResidualEnergy=0;
				else 
					sensor.ResidualEnergy-=consumed_energy;
			}
			public double getenergy()
			{ 
				return this.energy; 
			}	
			public void setenergy(double e)
			{ 
				this.energy = e; 
			}
			/// <summary>
			/// The time a battery can run at a given power is energy over power; 10 units at 0.5 W
			/// last 20 seconds. A power of 0 divides to infinity.
			/// </summary>
			public double Max_Tx_time(double P_tx)
			{
				return this.energy/P_tx;
			}
			public double Max_Rcv_time(double P_rcv)
			{
				return this.energy/P_rcv;
			}
			public double MaxIdletime(double P_idle)
			{
				return this.energy/P_idle;
			}
			public float total_sndtime()
			{
				return this.totalsndtime;
			}
			public float total_rcvtime()
			{
				return this.totalrcvtime;
			}
			public float total_sleeptime()
			{
				return this.totalsleeptime;
			}
			
		}
		/// <summary>
		/// Appends event lines to Trace.txt inside the given folder, with fields separated by two
		/// spaces, and keeps the running energy sums used by the residual energy report.
		/// </summary>
		public class Trace
		{
			//Trace of communication between nodes
			public string Event_Type;
			public double Event_Time;
			public string From_Node_Id;
			public string To_Node_Id;
			public string Trace_Layer;//Layer={MAC,APP...}
			public int Seq_No;
			public string Packet_Type;
			public double Packet_Size;
			public double Sensor_Residual_Energy;
			public double Anchor_Residual_Energy;
			public double Total_Residual_Energy;
			
			public void Communication_Trace(string path,string Event_Type,double Event_Time,string From_Node_Id,string To_Node_Id,string Flags,int Seq_No,string Packet_Type,double Packet_Size,double Residual_Energy) 
			{ 
				using(FileStream fs = new FileStream(path+"\\Trace.txt", FileMode.Append))    
				{ 
					using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
					{   
						sw.WriteLine(Event_Type+"  "+Event_Time+"  "+From_Node_Id+"  "+To_Node_Id+"  "+Flags+"  "+Seq_No+"  "+Packet_Type+"  "+Packet_Size
							+"  "+Residual_Energy);
					} 
				}
			}
			/// <summary>
			/// Sums the residual energy of all sensors and anchors, then writes the network's
			/// remaining percentage both to Trace.txt and to a per-slot table.
			/// </summary>
			public void Total_Residual_Energy_Trace(string path,ArrayList aSensors,ArrayList aAnchors,int slot,double initialenergy)
			{
				// The sums add onto the instance fields, which start at 0 on a new Trace.
				foreach(WirelessSensor sensor in aSensors)
				{
					Sensor_Residual_Energy+=sensor.ResidualEnergy;
				}
				foreach(Anchor anchor in aAnchors)
				{
					Anchor_Residual_Energy+=anchor.ResidualEnergy;
				}
				Total_Residual_Energy=Sensor_Residual_Energy+Anchor_Residual_Energy;

				using(FileStream fs = new FileStream(path+"\\Trace.txt", FileMode.Append))    
				{ 
					using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
					{   
						sw.WriteLine("===================================================================");
						// The percentage is total residual energy over all nodes' initial energy;
						// 99 sensors and 1 anchor at 1000 each with 95000 left gives 95 %. With no
						// nodes the ratio is 0/0 and prints NaN.
						sw.WriteLine("Slot("+slot+"): Percentage of Network Residual Energy = "+(Total_Residual_Energy/(aSensors.Count*initialenergy+aAnchors.Count*initialenergy)*100)+" %");
						sw.WriteLine("===================================================================");
					} 
				}

				// Slot 0 recreates the table with its header, and each slot, including slot 0,
				// then appends one "slot,percent" row.
				if(slot==0)
				{
					using(FileStream fs = new FileStream(path+"\\Network_Percentage_Residual_Energy.xls", FileMode.Create))    
					{ 
						using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
						{   
							sw.WriteLine("slot,Residual Energy %");
						} 
					}
				}
				using(FileStream fs = new FileStream(path+"\\Network_Percentage_Residual_Energy.xls", FileMode.Append))    
				{ 
					using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
					{   
						sw.WriteLine(slot+","+(Total_Residual_Energy/(aSensors.Count*initialenergy+aAnchors.Count*initialenergy)*100));
					} 
				}
			}
			public void Movement_Trace(string path,string Event_Type,double Event_Time,string Node_Id,double x,double y,double speed,double direction,double Residual_Energy) 
			{ 
				using(FileStream fs = new FileStream(path+"\\Trace.txt", FileMode.Append))    
				{ 
					using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
					{   
						sw.WriteLine(Event_Type+"  "+Event_Time+"  "+Node_Id+"  ("+x+","+y+")  "+speed+"  "+direction+"  "+Residual_Energy);
					} 
				}
			}
			public void Sense_Temp_Trace(string path,string Event_Type,double Event_Time,string Node_Id,double temperature,double Residual_Energy) 
			{ 
				using(FileStream fs = new FileStream(path+"\\Trace.txt", FileMode.Append))    
				{ 
					using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
					{   
						sw.WriteLine(Event_Type+"  "+Event_Time+"  "+Node_Id+"  "+temperature+"  "+Residual_Energy);
					} 
				}
			}

			public void Localization_Trace(string path,string Event_Type,double Event_Time,string Node_Id,double estx,double esty,double Residual_Energy) 
			{ 
				using(FileStream fs = new FileStream(path+"\\Trace.txt", FileMode.Append))    
				{ 
					using (StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8)) 
					{   
						sw.WriteLine(Event_Type+"  "+Event_Time+"  "+Node_Id+"  ("+estx+","+esty+")  "+Residual_Energy);
					} 
				}
			}
			
		}

		/// <summary>
		/// Computes received power for a given distance under free space, two-ray ground or
		/// log-normal shadowing, and the matching thresholds WirelessChannel uses to accept or drop
		/// links.
		/// </summary>
		public class Propagation_Model
		{
			public double TransmitGain=1;//Transmission Antenna Gain
			public double ReceiveGain=1;//Receiveing Antenna Gain
			public double SystemLoss=1; //System loss factor
			public double lambda;
			public double TransmitAntennaHeight;
			public double ReceiveAntennaHeight;

			/// <summary>
			/// Free-space received power, Pt·Gt·Gr·(λ/4πd)²/L with λ = 3e8/f. At 914 MHz λ ≈ 0.328
			/// m, so Pt 0.042 at d=50 gives about 1.15e-8 W. A distance of 0 makes the result
			/// infinite.
			/// </summary>
			public double Friis(double Pt,double Frequency,double d) 
		    {
				lambda=300000000.00/Frequency;
				double tmp=lambda/(4*Math.PI*d);
			   	return Pt*TransmitGain*ReceiveGain*(tmp*tmp)/SystemLoss;
			}
			/// <summary>
			/// Both antenna heights are set to λ/4, so received power falls with d⁴; this call also
			/// overwrites the two height fields.
			/// </summary>
			public double Two_Ray_Ground(double Pt,double Frequency,double d) 
		    {
				lambda=300000000.00/Frequency;
				ReceiveAntennaHeight=TransmitAntennaHeight=lambda/4;
				return Pt*TransmitGain*ReceiveGain*(ReceiveAntennaHeight*ReceiveAntennaHeight*TransmitAntennaHeight*TransmitAntennaHeight)/(d*d*d*d*SystemLoss);
			}
			/// <summary>
			/// The crossover distance is 4π·ht·hr/λ with both heights λ/4, which reduces to πλ/4;
			/// at 914 MHz that is about 0.26 m, so any realistic link uses two-ray ground.
			/// </summary>
			public double Crossover_Distance(double Frequency) 
		    {
				lambda=300000000.00/Frequency;
			   	return (4 * Math.PI * (lambda/4) * (lambda/4))/ lambda;
			}
			/// <summary>
			/// Inverse complementary error function: an initial rational approximation refined by
			/// one correction step.
			/// </summary>
			public double inv_erfc(double y)
			{
				double s,t,u,w,ans;
				double x=y;
				if(y>1.0)
					x=2-y;
				// Inputs above 1 are reflected to 2-y here and the sign is flipped at the end,
				// since erfc⁻¹(2-y) = -erfc⁻¹(y). The input must lie strictly between 0 and 2,
				// because Log(0) is negative infinity.
				w=0.916461398268964-Math.Log(x);
				u=Math.Sqrt(w);
				s=(Math.Log(u)+0.488826640273108)/w;
				t=1.0/(u+0.231729200323405);
				ans=u*(1.0-s*(s*0.124610454613712+0.5))-((((-0.0728846765585675*t+0.269999308670029)*t+0.150689047360223)*t+0.116065025341614)*t+0.499999303439796)*t;
				t=3.97886080735226/(ans+3.97886080735226);
				u=t-0.5;
				s=(((((((((0.0011264809618897792*u+0.00010573929962342305)*u-0.003512871461291)*u-0.000771708358954121)*u+0.006856494260745586)*u+0.0033972191036777586)*u-0.011274916933250487)*u-0.01185981170477711)*u+0.014296198869789802)*u+0.03464942077890999)*u+0.002209959270121791;
				s=((((((((((((s*u-0.07434243572417848)*u-0.1058721779415955)*u+0.014729793833148512)*u+0.3168476385201359)*u+0.7136576358687303)*u+1.0537502497084714)*u+1.2144873077999523)*u+1.1637458193156083)*u+0.956464974744799)*u+0.6862659482740978)*u+0.4343974923314301)*u+0.24404451059319093)*t-x*Math.Exp(ans*ans-0.12078223763524522);
				ans+=s*(ans*s+1.0);
				if(y>1.0)
				{
					ans=-ans;
				}
				return ans;
			}
			/// <summary>
			/// Q(x) = erfc(x/√2)/2, so its inverse is √2·erfc⁻¹(2y); y = 0.95 gives about -1.645
			/// and y = 0.05 about +1.645.
			/// </summary>
			public double inv_Q(double y)
			{ 
				double ans=Math.Sqrt(2)*inv_erfc(2*y);		
				return ans;
			}
			
			/// <summary>
			/// Receiver threshold at distance dist for a target reception probability: the 1-metre
			/// Friis power scaled by the path loss in dB plus q·σ dB.
			/// </summary>
			public double RXThresh_Shadowing(double prob,double pathlossExp,double std_db,double Pt,double Frequency,double dist) 
		    {
			   	double x0,xr;
				double Pr,wchTest;
				x0=Friis(Pt,Frequency,1);

				//Shadow Path Loss Model
				xr=-10*pathlossExp*Math.Log10(dist/1);
				// With prob 0.95, q ≈ -1.645, and σ = 4 contributes -6.58 dB; with exponent 2 at
				// 25 m the path term is -27.96 dB, so the threshold is x0·10^(-3.454), about
				// 3.5e-4·x0.
				double q=inv_Q(prob);
				wchTest = q*std_db+xr;
			   	Pr=x0*(Math.Pow(10.0, (wchTest/10.0)));

				 return Pr;
			}
			public double Shadowing(double Pt,double Frequency,double dist,double pathlossExp,double std_db) 
		    {
				// The Gaussian term uses a Rand seeded from the truncated distance, so the same
				// whole-metre distance always gets the same shadowing value.
				Rand rand=new Rand((long)dist);
				double d=rand.NextGuass_Double(0,std_db);
			   	double x0,xr;
				double Pr;
				double wchTest;
				
				x0=Friis(Pt,Frequency,1);
				xr=-10*pathlossExp*Math.Log10(dist/1);
				wchTest=xr+d;

			   	Pr=x0*(Math.Pow(10.0, (wchTest/10.0)));
			   	return Pr;
			}
		}	
		/// <summary>
		/// Runs one communication round from its constructor: station handshakes with sensors and
		/// anchors, then sensor-to-sensor and anchor-to-sensor MAC exchanges, updating energy,
		/// sequence numbers, connection lists and the trace.
		/// </summary>
		public class WirelessChannel
		{
			public float sensorRadius=0;
			public float BSSRadius=0;
			public float anchorRadius=0;
			public ArrayList asensor=new ArrayList();
			public ArrayList aAnchors=new ArrayList();
			public ArrayList aBase_Stations=new ArrayList();
			public ArrayList M_node_list;
			public double pdelay;
			public int Num_nodes;          //Number of nodes attached to it. 

			/// <summary>
			/// Packet sizes are in bytes; Delay multiplies them by 8 to get bits.
			/// </summary>
			public double Pkt_size=512;//Byte
			public double negotiation_pkt=210;
			public double Ack_pkt=40;
			public string path;
			public double now;
			/// <summary>
			/// 1 selects shadowing; any other value selects Friis or two-ray ground, depending on
			/// the crossover distance.
			/// </summary>
			public int propagationmodel;
			public double Correct_Reception_Rate;
			public double std_dv;
			public double Path_Loss;
			public double max_temperature;
			public double TransmitPower;
			public double ReceivePower;
			public double Frequency;
			public double Data_Rate;
			
			public WirelessChannel(double now, string path,float sensorRadius,float BSSRadius,float anchorRadius,ArrayList asensor,ArrayList aBase_Stations,ArrayList aAnchors,int sensormodel,int PropagationModel,double Correct_Reception_Rate,double std_dv,double Path_Loss,double pkt_size,double negotiation_pkt,double Ack_pkt,double max_temperature)
			{
				this.sensorRadius=sensorRadius;
				this.BSSRadius=BSSRadius;
				this.anchorRadius=anchorRadius;
				this.path=path;
				this.propagationmodel=PropagationModel;//PropagationModel=0,Two_wayground;PropagationModel=1,Shadowing;
				Pkt_size=pkt_size;
				this.negotiation_pkt=negotiation_pkt;
				this.Ack_pkt=Ack_pkt;
				this.now=now;
				this.max_temperature=max_temperature;
				this.Correct_Reception_Rate=Correct_Reception_Rate;
				this.std_dv=std_dv;
				this.Path_Loss=Path_Loss;
				// sensormodel picks one of two node radio profiles; any other value leaves the
				// node power, frequency and rate fields at 0.
				if(sensormodel==0)
				{
					TransmitPower=0.042;
					ReceivePower=0.029;
					Frequency=914000000;
					Data_Rate=38000;
				}
				else if(sensormodel==1)
				{
					TransmitPower=0.035;
					ReceivePower=0.038;
					Frequency=2.483e+9;
					Data_Rate=250000;
				}
				
				// The round starts as soon as the object is built, so every setting above must
				// already be assigned.
				send(asensor,aBase_Stations,aAnchors);
			}
			
			/// <summary>
			/// Four phases in a fixed order. Station handshakes must come first because they set
			/// each sensor's and anchor's Slot and rcvtime, which the two MAC phases then read.
			/// </summary>
			public void send(ArrayList asensor,ArrayList aBase_Stations,ArrayList aAnchors)
			{
				Trace trace=new Trace();
				Delay delay=new Delay();
				Propagation_Model p=new Propagation_Model();
				Battery battery=new Battery();
				Packet pkt=new Packet();
				int sender_slot=-1;
				int anchor_slot=-1;
				// The stations' connection and packet lists start anew each round, so every alarm
				// of the round reaches routing.
				foreach(Base_Station BSS in aBase_Stations)
				{
					BSS.BSS_Connections=new ArrayList();
					BSS.bpkts=new ArrayList();
				}
				//--------------------------------------------------------------------
				// SENSOR NODE TO BASE STATION: ASK FOR CONNECTION
				//--------------------------------------------------------------------
				for(int sensorIndex=asensor.Count-1;sensorIndex>=0;sensorIndex--)
				{
					// Sensors are visited from last to first, and each starts the round with no
					// slots and an empty Data list.
					WirelessSensor tx_sensor=(WirelessSensor)asensor[sensorIndex];
					tx_sensor.Slot=new ArrayList();
					tx_sensor.Data=new ArrayList();
					if(tx_sensor.ResidualEnergy>0)
					{
						foreach(Base_Station BSS in aBase_Stations)
						{			
							// Euclidean distance in grid units; it drives both the delays and the
							// received power.
							float distance=(float)Math.Sqrt(Math.Pow(BSS.x-tx_sensor.x,2)+Math.Pow(BSS.y-tx_sensor.y,2));
									
							//Delay at tx_node
							tx_sensor.rcvtime=delay.total_txtime(negotiation_pkt,BSS.data_rate,distance);
							
							// The station's receive time for the ACK uses the node data rate,
							// while the sensor's NEG receive time uses the station rate.
							BSS.rcvtime=delay.total_txtime(Ack_pkt,Data_Rate,distance);
							
							double Pr;
							double thr_near,thr_far;
							// Received power is computed from the station's transmitter. The near
							// and far thresholds are the powers expected at the radius and at 10
							// units beyond it, so thr_near is higher than thr_far.
							if(propagationmodel==1)
							{
								//THIS IS SHADOWING PROPAGATION MODEL
								//CALCULATE THE RECEIVED POWER OF SENDING NODE AT RECEIVING NODE
								Pr=p.Shadowing(BSS.TransmitPower, BSS.Frequency, distance, this.Path_Loss,std_dv);
								//FOR CALCULATE THE RXTHRESH
								thr_near=p.RXThresh_Shadowing(Correct_Reception_Rate,Path_Loss,std_dv,BSS.TransmitPower,BSS.Frequency,BSSRadius/2.0);
								// With BSSRadius 250 the shadowing thresholds are taken at 125 and
								// 130 m, while the two-ray and Friis thresholds use 250 and 260 m.
								thr_far=p.RXThresh_Shadowing(Correct_Reception_Rate,Path_Loss,std_dv,BSS.TransmitPower,BSS.Frequency,(BSSRadius+10.0)/2.0);
							}
							else
							{
								double cross_dist=p.Crossover_Distance(Frequency);
								if(distance>cross_dist)
								{
									Pr=p.Two_Ray_Ground(BSS.TransmitPower, BSS.Frequency,distance);
									thr_near=p.Two_Ray_Ground(BSS.TransmitPower, BSS.Frequency,BSSRadius);
									thr_far=p.Two_Ray_Ground(BSS.TransmitPower, BSS.Frequency,BSSRadius+10);
								}
								else
								{
									Pr=p.Friis(BSS.TransmitPower, BSS.Frequency, distance);
									thr_near=p.Friis(BSS.TransmitPower, BSS.Frequency, BSSRadius);
									thr_far=p.Friis(BSS.TransmitPower, BSS.Frequency,BSSRadius+10);
								}
							}
							// Below thr_far nothing happens and nothing is logged. Between thr_far
							// and thr_near the exchange is dropped and logged, and at or above
							// thr_near the handshake succeeds.
							if(Pr>=thr_far)
							{
								if(Pr>=thr_near)
								{
									// The slot records the round number (now truncated to an int);
									// a later MAC phase lets a sender transmit only when its last
									// slot equals now.
									if(tx_sensor.ResidualEnergy>0)
									tx_sensor.Slot.Add(new Slot((int)now));


									// Timestamps chain along the exchange: NEG sent at now,
									// received at now plus its delay, then the ACK sent and
									// received after further delays. For example, 210 bytes at
									// 800000 bit/s take 0.0021 s and 40 bytes at 38000 bit/s about
									// 0.0084 s.
									double total_txtime=delay.txtime(negotiation_pkt,BSS.data_rate);
									double total_txtime_2=delay.txtime(Ack_pkt,Data_Rate);
									pkt.Sequence_BSS(BSS);
									battery.Decrease_Tx_Energy_BSS(BSS,total_txtime,BSS.TransmitPower);
									trace.Communication_Trace(path,"s",now,"BSS"+BSS.id,"S"+tx_sensor.ID,"-----",BSS.Seq_No,"NEG",negotiation_pkt,BSS.ResidualEnergy);
									   
									battery.Decrease_Rcv_Energy(tx_sensor,tx_sensor.rcvtime,ReceivePower);
									trace.Communication_Trace(path,"r",now+tx_sensor.rcvtime,"BSS"+BSS.id,"S"+tx_sensor.ID,"-----",BSS.Seq_No,"NEG",negotiation_pkt,tx_sensor.ResidualEnergy);

									pkt.Sequence_Sensor(tx_sensor);
									battery.Decrease_Tx_Energy(tx_sensor,total_txtime_2,TransmitPower);
									trace.Communication_Trace(path,"s",now+tx_sensor.rcvtime+total_txtime_2,"S"+tx_sensor.ID,"BSS"+BSS.id,"-----",tx_sensor.Seq_No,"ACK",Ack_pkt,tx_sensor.ResidualEnergy);
									   
									battery.Decrease_Rcv_Energy_BSS(BSS,BSS.rcvtime,BSS.ReceivePower);
									trace.Communication_Trace(path,"r",now+tx_sensor.rcvtime+total_txtime_2+BSS.rcvtime,"S"+tx_sensor.ID,"BSS"+BSS.id,"-----",tx_sensor.Seq_No,"ACK",Ack_pkt,BSS.ResidualEnergy);

									//Send Alarm
									if(tx_sensor.temperature>=max_temperature)
									{
										// An alarm is sent only by a sensor whose temperature has
										// reached max_temperature; 512 bytes at 38000 bit/s take
										// about 0.108 s.
										pkt.Sequence_Sensor(tx_sensor);
										double total_txtime_3=delay.txtime(Pkt_size, Data_Rate);
										battery.Decrease_Tx_Energy(tx_sensor,total_txtime_3,TransmitPower);
										
										trace.Communication_Trace(path,"s",now+tx_sensor.rcvtime+total_txtime_3+BSS.rcvtime+total_txtime_3,"S"+tx_sensor.ID,"BSS"+BSS.id,"-----",tx_sensor.Seq_No,"Alarm",Pkt_size,tx_sensor.ResidualEnergy);
										double alarm_time=now+tx_sensor.rcvtime+total_txtime_3+BSS.rcvtime+total_txtime_3;

										BSS.rcvtime=delay.total_txtime(Pkt_size,Data_Rate,distance);
										battery.Decrease_Rcv_Energy_BSS(BSS,BSS.rcvtime,BSS.ReceivePower);


										trace.Communication_Trace(path,"r",alarm_time+BSS.rcvtime,"S"+tx_sensor.ID,"BSS"+BSS.id,"-----",tx_sensor.Seq_No,"Alarm",Pkt_size,BSS.ResidualEnergy);


										// The alarm connection is the only record Routing reads
										// for stations, and it later becomes a packet in bpkts.
										BSS.BSS_Connections.Add(new WirelessSensorConnection(tx_sensor,BSS,tx_sensor.Seq_No,(alarm_time+BSS.rcvtime)));	
									}
									// A sensor finishes its handshake with at most one station,
									// the first in list order that clears thr_near.
									break;
								}
								// A drop leaves the sensor without a slot for now, still advances
								// the station's sequence number, and logs a "d" line flagged
								// LQI--. The loop then tries the next station.
								tx_sensor.Slot.Clear();
								pkt.Sequence_BSS(BSS);
								trace.Communication_Trace(path,"d",now+tx_sensor.rcvtime,"BSS"+BSS.id,"S"+tx_sensor.ID,"LQI--",BSS.Seq_No,"NEG",negotiation_pkt,tx_sensor.ResidualEnergy);
							}
						}
					}
				}
				
				//--------------------------------------------------------------------
				// ANCHOR NODE TO BASE STATION: ASK FOR CONNECTION
				//--------------------------------------------------------------------
				for(int anchorIndex=aAnchors.Count-1;anchorIndex>=0;anchorIndex--)
				{
					// Anchors run the same handshake as sensors but never send alarms, so they add
					// nothing to BSS_Connections.
					Anchor tx_anchor=(Anchor)aAnchors[anchorIndex];
					tx_anchor.Slot=new ArrayList();
					tx_anchor.aBSS_Connections=new ArrayList();
					if(tx_anchor.ResidualEnergy>0)
					{
						foreach(Base_Station BSS in aBase_Stations)
						{
							float distance=(float)Math.Sqrt(Math.Pow(BSS.x-tx_anchor.x,2)+Math.Pow(BSS.y-tx_anchor.y,2));
							tx_anchor.rcvtime=delay.total_txtime(negotiation_pkt,BSS.data_rate,distance);
							BSS.rcvtime=delay.total_txtime(Ack_pkt,Data_Rate,distance);
							double Pr;
							double thr_near,thr_far;
							if(propagationmodel==1)
							{
								//THIS IS SHADOWING PROPAGATION MODEL
								Pr=p.Shadowing(BSS.TransmitPower, BSS.Frequency, distance, Path_Loss,std_dv);
								thr_near=p.RXThresh_Shadowing(Correct_Reception_Rate,Path_Loss,std_dv,BSS.TransmitPower,BSS.Frequency,BSSRadius/2.0);
								thr_far=p.RXThresh_Shadowing(Correct_Reception_Rate,Path_Loss,std_dv,BSS.TransmitPower,BSS.Frequency,(BSSRadius+10.0)/2.0);
							}
							else
							{
								double cross_dist=p.Crossover_Distance(Frequency);
								if(distance>cross_dist)
								{
									Pr=p.Two_Ray_Ground(BSS.TransmitPower, BSS.Frequency,distance);
									thr_near=p.Two_Ray_Ground(BSS.TransmitPower, BSS.Frequency,BSSRadius);
									thr_far=p.Two_Ray_Ground(BSS.TransmitPower, BSS.Frequency,BSSRadius+10);
								}
								else
								{
									Pr=p.Friis(BSS.TransmitPower, BSS.Frequency, distance);
									thr_near=p.Friis(BSS.TransmitPower, BSS.Frequency, BSSRadius);
									thr_far=p.Friis(BSS.TransmitPower, BSS.Frequency,BSSRadius+10);
								}
							}
							if(Pr>=thr_far)
							{
								if(Pr>=thr_near)
								{
									if(tx_anchor.ResidualEnergy>0)
									tx_anchor.Slot.Add(new Slot((int)now));

									double total_txtime=delay.txtime(negotiation_pkt,BSS.data_rate);
									double total_txtime_2=delay.txtime(Ack_pkt,Data_Rate);
									pkt.Sequence_BSS(BSS);
									battery.Decrease_Tx_Energy_BSS(BSS,total_txtime,BSS.TransmitPower);
									trace.Communication_Trace(path,"s",now,"BSS"+BSS.id,"A"+tx_anchor.ID,"-----",BSS.Seq_No,"NEG",negotiation_pkt,BSS.ResidualEnergy);

									battery.Decrease_Rcv_Energy(tx_anchor,tx_anchor.rcvtime,ReceivePower);
									trace.Communication_Trace(path,"r",now+tx_anchor.rcvtime,"BSS"+BSS.id,"A"+tx_anchor.ID,"-----",BSS.Seq_No,"NEG",negotiation_pkt,tx_anchor.ResidualEnergy);

									pkt.Sequence_Sensor(tx_anchor);
									battery.Decrease_Tx_Energy(tx_anchor,total_txtime_2,TransmitPower);
									trace.Communication_Trace(path,"s",now+tx_anchor.rcvtime+total_txtime_2,"A"+tx_anchor.ID,"BSS"+BSS.id,"-----",tx_anchor.Seq_No,"ACK",Ack_pkt,tx_anchor.ResidualEnergy);

									battery.Decrease_Rcv_Energy_BSS(BSS,BSS.rcvtime,BSS.ReceivePower);
									trace.Communication_Trace(path,"r",now+tx_anchor.rcvtime+total_txtime_2+BSS.rcvtime,"A"+tx_anchor.ID,"BSS"+BSS.id,"-----",tx_anchor.Seq_No,"ACK",Ack_pkt,BSS.ResidualEnergy);
									break;
								}
								tx_anchor.Slot.Clear();
								pkt.Sequence_BSS(BSS);
								trace.Communication_Trace(path,"d",now+tx_anchor.rcvtime,"BSS"+BSS.id,"A"+tx_anchor.ID,"LQI--",BSS.Seq_No,"NEG",negotiation_pkt,tx_anchor.ResidualEnergy);
							}
						}
					}
				}
			   	//------------------------------------------------------------
			    // SensorSensor Communication - Send MAC Package to Sensor
				//------------------------------------------------------------
				foreach(WirelessSensor rx_sensor in asensor)
				{
					// Each receiver's packet and connection lists restart every round, so Routing
					// sees only this round's exchanges.
					rx_sensor.spkts=new ArrayList();
					rx_sensor.sConnection=new ArrayList();
				   
					// Every ordered pair of distinct sensors is tried, so n sensors give n·(n-1)
					// attempts per round.
					foreach(WirelessSensor tx_sensor in asensor)
					{
						//Every other 1-hop neighbour sends to the receiver
						if(tx_sensor!=rx_sensor)
						{
							// A pair is skipped silently, without any trace line, when either side
							// has no energy left.
							if(rx_sensor.ResidualEnergy>0 && tx_sensor.ResidualEnergy>0)
							{
								// Reset for each pair so one sender's slot cannot carry over to
								// the next.
								sender_slot=-1;
								foreach(Slot s in tx_sensor.Slot)
								{
									// After this loop, sender_slot holds the sender's last slot, or
									// -1 if it has none. A MAC exchange happens only when it
									// equals now, meaning the sender won a slot this round.
									sender_slot=s.slot;
								}
								// Sensor links compare node power against thresholds at
								// sensorRadius, or sensorRadius/2 under shadowing.
								float distance=(float)Math.Sqrt(Math.Pow(tx_sensor.x-rx_sensor.x,2)+Math.Pow(tx_sensor.y-rx_sensor.y,2));
								rx_sensor.rcvtime=delay.total_txtime(Pkt_size,Data_Rate,distance);
								double Pr;
								double thr_near,thr_far;
								if(propagationmodel==1)
								{
									//THIS IS THE SHADOWING PROPAGATION MODEL
									//CALCULATE THE RECEIVED POWER OF SENDING NODE AT RECEIVING NODE
									Pr=p.Shadowing(TransmitPower, Frequency,distance,Path_Loss,std_dv);
									//FOR CALCULATE THE RXTHRESH
									thr_near=p.RXThresh_Shadowing(Correct_Reception_Rate,Path_Loss,std_dv,TransmitPower,Frequency,sensorRadius/2.0);
									thr_far=p.RXThresh_Shadowing(Correct_Reception_Rate,Path_Loss,std_dv,TransmitPower,Frequency,(sensorRadius+10.0)/2.0);
								}
								else
								{
									double cross_dist=p.Crossover_Distance(Frequency);
									if(distance>cross_dist)
									{
										Pr=p.Two_Ray_Ground(TransmitPower, Frequency,distance);
										thr_near=p.Two_Ray_Ground(TransmitPower, Frequency,sensorRadius);
										thr_far=p.Two_Ray_Ground(TransmitPower, Frequency,sensorRadius+10);
									}
									else
									{
										Pr=p.Friis(TransmitPower, Frequency,distance);
										thr_near=p.Friis(TransmitPower, Frequency, sensorRadius);
										thr_far=p.Friis(TransmitPower, Frequency,sensorRadius+10);
									}
								}
								//-----If the receiver is within the radius of the transmitter.
								if(Pr>=thr_far)
								{
									// Delivery needs both enough power and a slot won this round;
									// an in-range sender without that slot falls to the drop
									// branch.
									if(Pr>=thr_near && now==sender_slot)
									{
										double total_txtime=delay.txtime(Pkt_size, Data_Rate);
										double total_rcvtime=delay.rcvtime(Pkt_size, Data_Rate);
										pkt.Sequence_Sensor(tx_sensor);
										battery.Decrease_Tx_Energy(tx_sensor,total_txtime,TransmitPower);
										trace.Communication_Trace(path,"s",now+tx_sensor.rcvtime+total_txtime,"S"+tx_sensor.ID,"S"+rx_sensor.ID,"-----",tx_sensor.Seq_No,"MAC",Pkt_size,tx_sensor.ResidualEnergy);
								
										battery.Decrease_Rcv_Energy(rx_sensor,total_rcvtime,ReceivePower);
										trace.Communication_Trace(path,"r",now+tx_sensor.rcvtime+total_txtime+rx_sensor.rcvtime,"S"+tx_sensor.ID,"S"+rx_sensor.ID,"-----",tx_sensor.Seq_No,"MAC",Pkt_size,rx_sensor.ResidualEnergy);
								
										rx_sensor.sConnection.Add(new WirelessSensorConnection(tx_sensor,rx_sensor,tx_sensor.Seq_No,(now+tx_sensor.rcvtime+total_txtime+rx_sensor.rcvtime)));
									}
									else
									{
										// The drop still advances the sender's sequence number and
										// logs a "d" line flagged LQI----.
										pkt.Sequence_Sensor(tx_sensor);
										trace.Communication_Trace(path,"d",now+rx_sensor.rcvtime,"S"+tx_sensor.ID,"S"+rx_sensor.ID,"LQI----",tx_sensor.Seq_No,"MAC",Pkt_size,rx_sensor.ResidualEnergy);
									}
								}
							}
						}
					}
				} 
				//------------------------------------------------------------
				// AnchorSensor Communication - Send MAC Package to Sensor
				//------------------------------------------------------------
				foreach(WirelessSensor rx_sensor in asensor)
				{
					// Only the anchor connection list is reset here; spkts and sConnection were
					// reset in the previous phase.
					rx_sensor.aConnection=new ArrayList();
					
					foreach(Anchor tx_anchor in aAnchors)
					{
						if(rx_sensor.ResidualEnergy>0 && tx_anchor.ResidualEnergy>0)
						{
							foreach(Slot s in tx_anchor.Slot)
							{
								// anchor_slot is the anchor's last slot, gating anchor MAC delivery
								// the same way sender_slot gates sensor delivery.
								anchor_slot=s.slot;
							}
							// Anchor links use the node radio figures and thresholds at
							// anchorRadius, or anchorRadius/2 under shadowing.
							float distance=(float)Math.Sqrt(Math.Pow(tx_anchor.x-rx_sensor.x,2)+Math.Pow(tx_anchor.y-rx_sensor.y,2));
							rx_sensor.rcvtime=delay.total_txtime(Pkt_size,Data_Rate,distance);
							double Pr;
							double thr_near,thr_far;
							if(propagationmodel==1)
							{
								//THIS IS THE SHADOWING PROPAGATION MODEL
								//CALCULATE THE RECEIVED POWER OF SENDING NODE AT RECEIVING NODE
								Pr=p.Shadowing(TransmitPower, Frequency,distance,Path_Loss,std_dv);
								//FOR CALCULATE THE RXTHRESH
								thr_near=p.RXThresh_Shadowing(Correct_Reception_Rate,Path_Loss,std_dv,TransmitPower,Frequency,anchorRadius/2.0);
								thr_far=p.RXThresh_Shadowing(Correct_Reception_Rate,Path_Loss,std_dv,TransmitPower,Frequency,(anchorRadius+10.0)/2.0);
							}
							else
							{
								double cross_dist=p.Crossover_Distance(Frequency);
								if(distance>cross_dist)
								{
									Pr=p.Two_Ray_Ground(TransmitPower, Frequency,distance);
									thr_near=p.Two_Ray_Ground(TransmitPower, Frequency,anchorRadius);
									thr_far=p.Two_Ray_Ground(TransmitPower, Frequency,anchorRadius+10);
								}
								else
								{
									Pr=p.Friis(TransmitPower, Frequency,distance);
									thr_near=p.Friis(TransmitPower, Frequency, anchorRadius);
									thr_far=p.Friis(TransmitPower, Frequency,anchorRadius+10);
								}
							}
							//-----If the receiver is within the radius of the transmitter.
							if(Pr>=thr_far)
							{
								// The same slot rule as the sensor phase, applied to the anchor's
								// last slot.
								if(Pr>=thr_near && now==anchor_slot)
								{
									double total_txtime=delay.txtime(Pkt_size, Data_Rate);
									double total_rcvtime=delay.rcvtime(Pkt_size, Data_Rate);
									pkt.Sequence_Sensor(tx_anchor);
									battery.Decrease_Tx_Energy(tx_anchor,total_txtime,TransmitPower);
									trace.Communication_Trace(path,"s",now+tx_anchor.rcvtime+total_txtime,"A"+tx_anchor.ID,"S"+rx_sensor.ID,"-----",tx_anchor.Seq_No,"MAC",Pkt_size,tx_anchor.ResidualEnergy);
									
									battery.Decrease_Rcv_Energy(rx_sensor,total_rcvtime,ReceivePower);
									trace.Communication_Trace(path,"r",now+tx_anchor.rcvtime+total_txtime+rx_sensor.rcvtime,"A"+tx_anchor.ID,"S"+rx_sensor.ID,"-----",tx_anchor.Seq_No,"MAC",Pkt_size,rx_sensor.ResidualEnergy);
									
									rx_sensor.aConnection.Add(new WirelessSensorConnection(tx_anchor,rx_sensor,tx_anchor.Seq_No,(now+tx_anchor.rcvtime+total_txtime+rx_sensor.rcvtime)));
									// Each accepted anchor packet overwrites this, so it holds the
									// arrival time from the last anchor processed.
									rx_sensor.last_rcv_time_anchor=now+tx_anchor.rcvtime+total_txtime+rx_sensor.rcvtime;
								}
								else
								{
									// The drop advances the anchor's sequence number and logs a
									// "d" line from the anchor to the sensor.
									pkt.Sequence_Sensor(tx_anchor);
									trace.Communication_Trace(path,"d",now+rx_sensor.rcvtime,"A"+tx_anchor.ID,"S"+rx_sensor.ID,"LQI----",tx_anchor.Seq_No,"MAC",Pkt_size,rx_sensor.ResidualEnergy);
								}
							}
						}
					}
				}
			}
			public void addNodeToList(WirelessSensor mn)
			{
				M_node_list.Add(mn);
			}
			public void removeNodeFromList(WirelessSensor mn)
			{
				M_node_list.Remove(mn);
			}
		}
		/// <summary>
		/// Turns packet sizes and distances into seconds: transmission time from bits over rate,
		/// propagation time from distance over the speed of light.
		/// </summary>
		public class Delay
		{
			public double pkt_size;
			public double sensor_data_rate;
			public double Link_length;

			//---------------------------------------------------------------------------------------------------------------------------
			// SENSOR NETWORKS DELAY CALCULATIONS
			//---------------------------------------------------------------------------------------------------------------------------
			//Transmission delay
			public double txtime(double pkt_size,double rate) 
			{      
				// For example, 512 bytes at 250000 bit/s take 4096/250000 ≈ 0.0164 s; the receive
				// time below uses the same formula.
				return ((pkt_size*8)/rate);
			}
			//Receiving delay
			public double rcvtime(double pkt_size,double rate) 
			{
				return( (pkt_size*8) / rate );
			}
			//Propagation delay
			public double propagation_delay(double distance) 
			{
				// The distance is taken as metres at 3e8 m/s, so 150 gives 5e-7 s.
				return distance/300000000;
			}
			//Round trip delay
			public double RTT(double distance) 
			{
				double RTT=2*propagation_delay(distance);
				return RTT;
			}
			//Total delay
			public double total_txtime(double pkt_size,double rate,double distance)
			{
				// Used for every receive timestamp in send: transmission time plus propagation
				// time, so the distance matters only through the tiny propagation term.
				return txtime(pkt_size,rate)+propagation_delay(distance);
			}
		}
		/// <summary>
		/// A snapshot of a node's ID, position and optional temperature, built by Routing and
		/// Sensed_Data. Its two Sequence methods are the only places sequence numbers advance.
		/// </summary>
		public class Packet
		{
			public int x;
			public int y;
			public int ID;
			public double temperature;

			public Packet()
			{
			}
			public Packet(int ID,int x,int y)
			{
				this.x=x;
				this.y=y;
				this.ID=ID;
			}
			public Packet(int ID,int x,int y,double temperature)
			{
				this.x=x;
				this.y=y;
				this.ID=ID;
				this.temperature=temperature;
			}
			/// <summary>
			/// Each call adds one, so a station's first logged packet is numbered 0.
			/// </summary>
			public void Sequence_BSS(Base_Station BSS)
			{
				BSS.Seq_No++;
			}
			public void Sequence_Sensor(WirelessNode Sensor)
			{
				Sensor.Seq_No++;
		    }
		}
		/// <summary>
		/// Holds the round number a node claimed during a station handshake.
		/// </summary>
		public class Slot
		{
			public int slot;
			public Slot(int slot)
			{
				this.slot=slot;
			}
		}
		/// <summary>
		/// Which fields are set depends on the constructor overload chosen at compile time from the
		/// sender and receiver types; the station is never stored, so station connections carry
		/// only the sender.
		/// </summary>
		public class WirelessSensorConnection
		{
			public WirelessSensor sReceiver;
			public WirelessSensor sSender;
			public Anchor Receiver;
			public Anchor Sender;
			public int Seq_No;
			public double rcvtime;
			
			/// <summary>
			/// Sensor to sensor: both ends stored and read back by Routing through sSender.
			/// </summary>
			public WirelessSensorConnection(WirelessSensor sSender,WirelessSensor sReceiver,int Seq_No,double rcvtime)
			{
				this.sSender=sSender;
				this.sReceiver=sReceiver;
				this.Seq_No=Seq_No;
				this.rcvtime=rcvtime;
			}
			public WirelessSensorConnection(Anchor Sender,WirelessSensor sReceiver,int Seq_No,double rcvtime)
			{
				this.Sender=Sender;
				this.sReceiver=sReceiver;
				this.Seq_No=Seq_No;
				this.rcvtime=rcvtime;
			}
			/// <summary>
			/// Sensor to station: only the sender, sequence number and time are kept, and Routing
			/// reads the sender's position from it.
			/// </summary>
			public WirelessSensorConnection(WirelessSensor sSender,Base_Station R_BSS,int Seq_No,double rcvtime )
			{
				this.sSender=sSender;
				this.Seq_No=Seq_No;
				this.rcvtime=rcvtime;
			}
			public WirelessSensorConnection(Anchor Sender,Base_Station R_BSS,int Seq_No,double rcvtime)
			{
				this.Sender=Sender;
				this.Seq_No=Seq_No;
				this.rcvtime=rcvtime;
			}
		}
		/// <summary>
		/// Converts the current round's connections into packet snapshots, right from the
		/// constructor.
		/// </summary>
		public class Routing
		{
			public ArrayList aSensor=new ArrayList();
			public Routing(ArrayList asensor,ArrayList aBase_Stations)
			{
				Route(asensor,aBase_Stations);
			}
			/// <summary>
			/// Packets copy the sender's position and temperature at routing time, so a node that
			/// moved after send is recorded at its new place.
			/// </summary>
			public void Route(ArrayList asensor,ArrayList aBase_Stations)
			{
				foreach(Base_Station BSS in aBase_Stations)
				{
					foreach(WirelessSensorConnection WBSS in BSS.BSS_Connections)
					{
						// Only alarm connections reach BSS_Connections, so bpkts holds one packet
						// per alarm this round.
						BSS.bpkts.Add(new Packet(WBSS.sSender.ID,WBSS.sSender.x,WBSS.sSender.y,WBSS.sSender.temperature));
					}
					
				}
				foreach(WirelessSensor sensor in asensor)
				{
					foreach(WirelessSensorConnection sConn in sensor.sConnection)
					{
						// Sensor packets carry temperature; anchor packets below use the
						// three-argument constructor and leave temperature at 0.
						sensor.spkts.Add(new Packet(sConn.sSender.ID,sConn.sSender.x,sConn.sSender.y,sConn.sSender.temperature));
					}
					foreach(WirelessSensorConnection aConn in sensor.aConnection)
					{
						// Anchor connections set Sender rather than sSender, which is why this
						// loop reads Sender.
						sensor.apkts.Add(new Packet(aConn.Sender.ID,aConn.Sender.x,aConn.Sender.y));
					}
					
				}
			}
			
		}
		//SENSE DATA TO BE FORWARD TO ANCHOR
		public class Sensed_Data
		{
			/// <summary>
			/// Appends one packet per sensor on construction, holding its ID, position and
			/// temperature.
			/// </summary>
			public Sensed_Data(ArrayList aSensors)
			{
				Application(aSensors);
			}
			/// <summary>
			/// send resets each sensor's Data at the start of its station phase, so readings added
			/// earlier are cleared by the next round.
			/// </summary>
			public void Application(ArrayList aSensors)
			{
				foreach(WirelessSensor s in aSensors)
				{
					s.Data.Add(new Packet(s.ID,s.x,s.y,s.temperature));
				}
			}
		}
		/// <summary>
		/// A mobile node with no packet lists; its station connection list is replaced with an
		/// empty one at the start of each send round.
		/// </summary>
		public class Anchor: WirelessNode
		{
			public ArrayList aBSS_Connections;
			
			public Anchor(int ID,int x,int y,int Radius,double initialenergy):base(ID,x,y,Radius,initialenergy)
			{
				aBSS_Connections =new ArrayList();
			}
			
			public Anchor(int ID,int x,int y,int Radius,int dx,int dy,double direction,double initialenergy):base(ID,x,y,Radius,dx,dy,direction,initialenergy)
			{
				aBSS_Connections =new ArrayList();
			}
		}
	}
}
