/*
 * Holds one candidate path as an ordered list of BUSLineDTO lines and works out figures from it:
 * total length, a stop string, the bus route serving each line, and the number of route changes.
 * getroute picks a route for one line by looking at its neighbours in the list. getnumber walks
 * the lines with getroute to fill routeid and change, and getNumberofchangesbroute counts changes
 * by a separate set-based method. length, numnodes and change are written as side effects, so each
 * holds a value only after the matching method has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusMapProject.BUS.DataTransferObject
{
    public class ResultDTO
    {
	    public int ID;
	    /// <summary>
	    /// Stop count, set by UpdateMapBL.SetResult as the number of lines plus one.
	    /// </summary>
	    public int nodes;
	    public double length;
	    public String numnodes;
	    public int change;
	    public String print = "";

        public String Note { get; set; }
	    public List<BUSLineDTO> line = new List<BUSLineDTO>();
	    public List<int> routeid = new List<int>();

	    public ResultDTO()
	    {
		    
	    }

	    public ResultDTO(int lg, int nd, List<BUSLineDTO> linein)
	    {
		    length = lg;
		    this.nodes = nd;
		    foreach (BUSLineDTO l in linein)
		    {
			    this.line.Add(l);

		    }
	    }

	    public void addLine(BUSLineDTO linein)
	    {
		    line.Add(linein);
	    }
	    /// <summary>
	    /// Recomputes the sum of nLength on every call and stores it in length.
	    /// </summary>
	    public double getLength()
	    {
		    length = 0;
		    foreach (BUSLineDTO l in line)
		    {
			    length = length + l.nLength;

		    }


		    return length;
	    }
	    /// <summary>
	    /// Joins each line's source with the last line's target, without separators: A→B, B→C gives
	    /// "ABC". An empty line list gives "".
	    /// </summary>
	    public String printNodeinRoute()
	    {
		    String s = "";
		    int count = 0;
		    foreach (BUSLineDTO l in line)
		    {
			    if (count == line.Count - 1)
			    {
				    s = s + l.sourceNode.ToString() + l.targetNode.ToString();

			    }
			    else
			    {
				    s = s + l.sourceNode.ToString();

				    count++;
			    }


		    }

		    numnodes = s;
            return numnodes;
	    }
	    /// <summary>
	    /// Returns 0 when the line has no routes. With fewer than two lines it returns the first
	    /// route of linelist[0]. For the first or last line it returns the first of its routes that
	    /// the neighbouring line also lists; in a list without repeats it falls back to its own
	    /// last route, and returns 8888 or 888 only if the neighbour has no routes. A middle line
	    /// recursively takes the previous line's route and keeps it if that route also serves this
	    /// line, otherwise it uses its own first route. Example: routes {1,2}, {2,3}, {3} give 2,
	    /// 2, 3.
	    /// </summary>
	    public int getroute(BUSLineDTO line, List<BUSLineDTO> linelist)
	    {
		    if(line.nRoute.Count ==0)
		    {
			    return 0;
		    }
		    
		    if(linelist.Count < 2)
		    {
			    return linelist[0].nRoute[0];
		    }
		    int routecandidate = 0;
		    int i;
		    if(line.LineID == linelist[0].LineID)
		    {
			     foreach(int l1 in line.nRoute)
			    {
				     foreach(int l2 in linelist[1].nRoute)
				    {
					     if(l1 == l2)
					    {
						     return l1;
					    }else if(l1 == line.nRoute[line.nRoute.Count - 1] && l2 == linelist[1].nRoute[linelist[1].nRoute.Count - 1])
					    {
						   return l1;
					    }
				    }
			    }
			    return 8888;
		    }else if(line.LineID == linelist[linelist.Count -1].LineID)
		    {
			    foreach(int l1 in line.nRoute)
			    {
				     foreach(int l2 in linelist[linelist.Count - 2].nRoute)
				    {
					     if(l1 == l2)
					    {
						    return l1;
					    }else if(l1 == line.nRoute[line.nRoute.Count - 1] && l2 == linelist[linelist.Count - 2].nRoute[linelist[linelist.Count - 2].nRoute.Count - 1])
					    {
						   return l1;
					    }
				    }
			    }
			    return 888;
		    }
		    for(i = 0; i < linelist.Count; i++)
		    {
			    if(line.LineID == linelist[i].LineID)
			    {
				    routecandidate = getroute(linelist[i-1],linelist);
			    }
		    }
		    foreach(int l in line.nRoute)
		    {
		
			    if(l == routecandidate)
			    {
				    return l;
			    }
		    }
		    if(line.nRoute.Count> 0)
		    {
			    return line.nRoute[0];
		    }
		    return 88; 
	    }
	    /// <summary>
	    /// Returns "0" as soon as any line gets route 0; otherwise it returns "\n" with change set.
	    /// Each line whose LineID differs from the first line's gets a route, and each difference
	    /// from the previous route counts as one change, so routes 2, 2, 3 give change 1. Needs at
	    /// least one line, and routeid grows on every call.
	    /// </summary>
	    public String getnumber()
	    {
		    int countchanges = 0;
		    
		    String s = "\n";
		    int p = 0;
		    bool routechoose = false;
		    p = getroute(line[0],line);
		    if(p == 0)
		    {
			    return "0";
		    }
		    else
		    {
			    routeid.Add(p);
		    }
		    routechoose = true;
		
		    foreach(BUSLineDTO l in line)
		    {
			    if(!l.LineID.Equals(line[0].LineID))
			    {
				    int q = getroute(l,line);
				    if(q ==0)
				    {
					    return "0";
				    }
				    else
				    {
					    routeid.Add(q);
				    }
				    if(q != p)
				    {
					    countchanges++;
					    routechoose = false;
				    }
				    if(!routechoose)
				    {
					    routechoose = true;
				    }
				    p = getroute(l,line);
				    if(p ==0)
				    {
					    return "0";
				    }
			    }
		    }
		    change = countchanges;
		    return s;
	    }
	    /// <summary>
	    /// Keeps the set of routes that could carry the trip so far and drops any route the next
	    /// line lacks. When the set empties, that counts as one change and the set restarts from
	    /// the next line's first route. Example: routes {1,2}, {2,3}, {3} start with {2}, lose it
	    /// at the third line, and return "1 times and path is   r 2 r 3". Expects line[0] to have
	    /// routes.
	    /// </summary>
	    public String getNumberofchangesbroute()
	    {
		    
		    List<int> interroute = new List<int>();
		    int count = 0;
		    String link = " ";
		    foreach(int l1 in line[0].nRoute)
		    {
			    foreach(int l2 in line[Math.Min(1, line.Count - 1)].nRoute) // a one-line result: the routes of that line
			    {
				    if(l1 == l2)
				    {
					    interroute.Add(l1);
					    link = link + " r " + l1;
				    }
			    }
		    }
		    if(interroute.Count == 0)
		    {
			    interroute.Add(line[0].nRoute[0]);
			    link = link +" r "+line[0].nRoute[0];
		    }
		    for(int i = 1; i < line.Count-1 ;i++)
		    {
			   for(int j = 0; j <interroute.Count; j++)
			    {
				    int connect = 0;
				    foreach(int l2 in line[i+1].nRoute)
				    {
					    if(interroute[j] == l2)
					    {
						    link = link + " r " + l2;
						    connect++;
					    }
				    }
				    if(connect == 0)
				    {
					    interroute.RemoveAt(j);
					    j--;
				    }
			    }
			    if(interroute.Count == 0)
			    {
				    count++;
				    interroute.Add(line[i+1].nRoute[0]);
				    link = link +" r "+line[i+1].nRoute[0];
			    }
		    }
		    return count+" times and path is "+link;
	    }
	   

	}}
