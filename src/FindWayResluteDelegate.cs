/*
 * Declares a callback that receives a route of System.Drawing points and an IsThroung flag.
 */
using System.Collections.Generic;
using System.Drawing;

public delegate void FindWayResluteDelegate(IList<Point> FindRoute, bool IsThroung);
