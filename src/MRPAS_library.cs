/*
 * Computes which cells of a grid are visible from a point. cell holds per-cell flags, and map
 * stores cells row-major (index y * width + x); a map can be filled from a character grid or at
 * random, printed, or turned into a fog grid. MRPAS.computeFov clears every fov flag, marks the
 * viewer's cell, then scans the four quadrants around it. Each quadrant is swept twice, once row
 * by row and once column by column, walking outward one ring at a time and tracking blocked slope
 * ranges so that cells hidden behind opaque cells stay unmarked.
 */
using System;
using System.Linq;

namespace PlatformHack
{
    public class cell
    {
        /// <summary>
        /// Set by the visibility pass; true when the cell is seen.
        /// </summary>
        public bool fov;
        public bool transparent;
        public bool walkable;
        /// <summary>
        /// A default cell is opaque and unwalkable until generate or the caller changes it.
        /// </summary>
        public cell()
        {
            this.fov = false;
            this.transparent = false;
            this.walkable = false;
        }
        /// <summary>
        /// Builder
        /// </summary>
        public cell(char c)
        {
            switch (c)
            {
                // Only '#' makes a wall; every other character, including a space, becomes open
                // floor.
                case '#':
                    this.fov = false;
                    this.transparent = false;
                    this.walkable = false;
                    break;
                default:
                    this.fov = false;
                    this.transparent = true;
                    this.walkable = true;
                    break;
            }
        }
    }
    class map
    {
        public int width;
        public int height;
        public int nbcells;
        public cell[] cells;
        public map(int w, int h)
        {
            this.width = w;
            this.height = h;
            this.nbcells = w * h;

            this.cells = new cell[this.nbcells];
            for (int i = 0; i < cells.Length; i++) this.cells[i] = new cell();
        }
        public map(char[,] c, int w, int h)
        {
            this.width = w;
            this.height = h;
            this.nbcells = w * h;
            this.cells = new cell[this.nbcells];

            for (int y = 0; y < this.height; y++)
            {
                for (int x = 0; x < this.width; x++)
                {
                    // The char grid is indexed [row, column], so c must be at least h by w.
                    this.cells[y * this.width + x] = new cell(c[y, x]);
                }
            }
        }
        public void generate()
        {
            Random rnd = new Random();
            for (int i = 0; i < this.nbcells; i++)
            {
                // Next(0, 100) returns 0–99, so values 11–99 (89 in 100) make open floor and 0–10
                // make walls; every fov flag is also cleared.
                if (rnd.Next(0, 100) > 10)
                {
                    this.cells[i].transparent = true;
                    this.cells[i].walkable = true;
                }
                else
                {
                    this.cells[i].transparent = false;
                    this.cells[i].walkable = false;
                }
                this.cells[i].fov = false;
            }
        }
        public void displayTile(int idx)
        {
            char c;
            // Seen floor prints '.', unseen floor a space, seen wall '#', and unseen wall '?'.
            if (this.cells[idx].walkable)
                c = (this.cells[idx].fov ? '.' : ' ');
            else
                c = (this.cells[idx].fov ? '#' : '?');

            Console.Write(c);
        }

        /// <summary>
        /// The result is indexed [y, x] like the input grid: '.' for seen cells and '?' for
        /// everything else, walls and floor alike.
        /// </summary>
        public char[,] getFogMap()
        {
            char[,] c = new char[this.height, this.width];
            for (int y = 0; y < this.height; y++)
            {
                for (int x = 0; x < this.width; x++)
                {
                    if (this.cells[y * this.width + x].fov)
                    {
                        c[y, x] = '.';
                    }
                    else
                    {
                        c[y, x] = '?';
                    }
                }
            }
            return c;
        }
    }

    class MRPAS
    {
        /// <summary>
        /// Scans one quadrant, with dx and dy (each +1 or -1) giving its direction. At distance d
        /// each cell covers 1/(d+1) of the slope range 0 to 1, and cell number px along the ring
        /// covers [px/(d+1), (px+1)/(d+1)].
        /// </summary>
        private void computeQuadrant(ref map m, int playerX, int playerY, int maxRadius, bool lightWalls, int maxObstacles, int dx, int dy)
        {
            double[] marksStart;
            double[] marksEnd;
            // Obstacle slope ranges, where marksStart[n] and marksEnd[n] form one range; entries
            // are only added during a sweep, never removed.
            marksStart = new double[(maxObstacles * 2)];
            marksEnd = new double[maxObstacles];

            int distance = 1;
            bool stop = false;
            int markCount = 0;
            int nbFound = 0;
            // Opaque cells whose ranges touch the run starting at slope 0 extend farVisible
            // instead of adding a mark, so every slope below it is known to be hidden.
            double farVisible = 0;
            int i = playerY + (dy);
            bool again;

            // There is no first row when the row next to the viewer is off the map.
            if (i < 0 || i >= m.height) stop = true;
            while (!stop)
            {

                double slopeStart = ((((double)(1))) / (distance + 1));
                double slopeHalf = slopeStart * 0.5;
                // Cells entirely below farVisible are skipped: if farVisible is 0.5 at distance 2
                // (slope width 1/3), px starts at (int)1.5 = 1.
                int px = (int)(farVisible / slopeStart);
                // The row reaches at most distance cells sideways from the viewer and is clamped
                // to the map.
                int minx = Math.Max(0, playerX - (distance));
                int maxx = Math.Min(m.width - 1, playerX + (distance));

                // The sweep ends after a row in which no cell became visible.
                stop = true;
                int j;
                for (j = (playerX + (px * (dx))); j >= minx && j <= maxx; j += dx)
                {
                    int k = j + (i * (m.width));
                    again = true;
                    double minSlope = px * slopeStart;
                    double centerSlope = (minSlope) + slopeHalf;
                    double maxSlope = px * slopeStart + slopeStart;

                    // Marks found in the current row are not consulted until the next row, because
                    // nbFound is only refreshed after the row is done.
                    if (nbFound > 0)
                    {
                        // Cells already seen in an earlier sweep or quadrant are not tested again.
                        if (!(m.cells[k].fov))
                        {
                            int iMark = 0;
                            while (again && !(iMark < nbFound))
                            {
                                // A transparent cell is hidden when its centre slope lies strictly
                                // inside a mark; an opaque cell is hidden only when its whole span
                                // lies inside one, so walls at the edge of a shadow still show.
                                if (m.cells[k].transparent)
                                {
                                    if (centerSlope > marksStart[iMark] && centerSlope < marksEnd[iMark])
                                    {
                                        again = false;
                                    }
                                }
                                else
                                {
                                    if (minSlope >= marksStart[iMark] && maxSlope <= marksEnd[iMark])
                                    {
                                        again = false;
                                    }
                                }
                                if (again)
                                {
                                    bool reachable;
                                    // The cell must also be reachable: the cell one step back
                                    // toward the viewer, or the one diagonally behind it, has to
                                    // be seen and transparent. A diagonal column that falls off
                                    // the map counts as passing.
                                    if (!(m.cells[k - m.width * dy].fov && m.cells[k - m.width * dy].transparent))
                                    {
                                        reachable = !(j - dx >= 0 && j - dx < m.width)
                                            || (m.cells[k - m.width * dy - dx].fov && m.cells[k - m.width * dy - dx].transparent);
                                    }
                                    else reachable = true;
                                    if (!(reachable)) again = false;
                                }
                                
                                iMark += 1;
                            }
                        }
                    }
                    if (again)
                    {
                        m.cells[k].fov = true;
                        stop = false;
                        if (!(m.cells[k].transparent))
                        {
                            // An opaque cell that begins inside or at the edge of the near run
                            // pushes farVisible to its far slope; otherwise it becomes a new mark.
                            // For example, at distance 1 a wall at px 0 covers [0, 0.5] and sets
                            // farVisible to 0.5.
                            if (((farVisible) >= minSlope))
                            {
                                farVisible = maxSlope;
                            }
                            else
                            {
                                marksStart[markCount] = minSlope;
                                marksEnd[markCount] = maxSlope;
                                markCount += 1;
                            }
                            // With lightWalls off, walls still cast shadow but are left unmarked
                            // in the result.
                            if (!(lightWalls))
                            {
                                m.cells[k].fov = false;
                            }
                        }
                    }
                    px += 1;
                }

                if (distance == maxRadius)
                {
                    stop = true;
                }
                distance += 1;
                nbFound = markCount;
                i += dy;
                if (i < 0 || i >= m.height) stop = true;
                // farVisible reaching 1 means everything farther out in this quadrant is in
                // shadow.
                if (farVisible == 1)
                {
                    stop = true;
                }
            }

            // The second sweep runs the same algorithm with rows and columns swapped, walking
            // column ii outward and jj along it. Marks and farVisible are reset, so the two sweeps
            // do not share shadows.
            distance = 1;
            stop = false;
            markCount = 0;
            nbFound = 0;
            farVisible = 0;
            int ii = playerX + (dx);

            if (ii < 0 || ii >= m.width) stop = true;

            while (!stop)
            {
                double slopeStart = ((((double)(1))) / (distance + 1));
                double halfSlope = slopeStart * 0.5;
                int py = (int)((farVisible) / (slopeStart));
                int minY = Math.Max(0, playerY - (distance));
                int maxY = Math.Min(m.height - 1, playerY + (distance));
                stop = true;

                for (int jj = playerY + (py * dy); jj >= minY && jj <= maxY; jj += dy)
                {
                    int k = ii + (jj * (m.width));
                    again = true;
                    double minSlope = py * slopeStart;
                    double centerSlope = (minSlope + (halfSlope));
                    double maxSlope = py * slopeStart + slopeStart;

                    if (nbFound > 0)
                    {
                        if (!(m.cells[k].fov))
                        {
                            int markCheck = 0;
                            while (again && markCheck <= nbFound - 1)
                            {
                                if (m.cells[k].transparent)
                                {
                                    if (centerSlope > marksStart[markCheck] && centerSlope < marksEnd[markCheck])
                                        again = false;
                                }
                                else
                                {
                                    if (minSlope >= marksStart[markCheck] && maxSlope <= marksEnd[markCheck])
                                        again = false;
                                }
                                if (again)
                                {
                                    bool reachable;
                                    // The same reachability check turned sideways: the cell one
                                    // column back toward the viewer, or the one diagonally behind
                                    // it.
                                    if (!(m.cells[k - dx].fov && m.cells[k - dx].transparent))
                                    {
                                        reachable = !(jj - dy >= 0 && jj - dy < m.height)
                                            || (m.cells[k - m.width * dy - dx].fov && m.cells[k - m.width * dy - dx].transparent);
                                    }
                                    else reachable = true;

                                    if (!(reachable)) again = false;
                                }

                                markCheck += 1;
                            }
                        }
                    }
                    if (again)
                    {
                        m.cells[k].fov = true;
                        stop = false;
                        if (!(m.cells[k].transparent))
                        {
                            if (((farVisible) >= minSlope))
                            {
                                farVisible = maxSlope;
                            }
                            else
                            {
                                marksStart[markCount] = minSlope;
                                marksEnd[markCount] = maxSlope;
                                markCount += 1;
                            }
                            if (!(lightWalls))
                                m.cells[k].fov = false;
                        }
                    }
                    py += 1;

                }
                if (distance == maxRadius)
                    stop = true;
                distance += 1;
                nbFound = markCount;
                ii += dx;
                if (ii < 0 || ii >= m.width) stop = true;
                if (farVisible == 1)
                    stop = true;
            }

        }

        /// <summary>
        /// Recomputes all fov flags in place for a viewer at (playerX, playerY), looking at most
        /// maxRadius rings out; lightWalls decides whether visible walls are marked too.
        /// </summary>
        public void computeFov(ref map m, int playerX, int playerY, int maxRadius, bool lightWalls)
        {
            // Any exception thrown during the scan is caught and discarded, leaving whatever flags
            // were already set.
            try
            {

                for (int i = m.nbcells - 1; !(i < 0); i--)
                {
                    m.cells[i].fov = false;
                }
                // A sweep adds at most one mark per cell, so a slot per cell is always enough.
                int maxObstacles = m.nbcells;
                // The viewer's own cell is always visible, even if it is a wall.
                m.cells[playerX + playerY * m.width].fov = true;
                // Each call only sets flags, so a cell seen from any quadrant stays seen.
                this.computeQuadrant(ref m, playerX, playerY, maxRadius, lightWalls, maxObstacles, 1, 1);  // SE
                this.computeQuadrant(ref m, playerX, playerY, maxRadius, lightWalls, maxObstacles, 1, -1); // NE
                this.computeQuadrant(ref m, playerX, playerY, maxRadius, lightWalls, maxObstacles, -1, 1); // SW
                this.computeQuadrant(ref m, playerX, playerY, maxRadius, lightWalls, maxObstacles, -1, -1); // NW
            }
            catch { }
        }
    }
}
