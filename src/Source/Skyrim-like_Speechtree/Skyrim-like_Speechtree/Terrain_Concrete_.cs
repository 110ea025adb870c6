/*
 * Models solid terrain as an axis-aligned rectangle whose four sides are thin bounding-box strips,
 * 10 units thick, so collision code can tell which side was touched. A derived class must set
 * extents and then call initEdges once; after that, updateEdges rebuilds the same strips in place
 * whenever pos moves. Each strip has a flag in intersecting and an integer rectangle in
 * debugRectangles at the same index.
 */
#region Includes
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace Calrevel
{
    abstract class TerrainRectangle
    {
        //Declares
        public Vector2 pos;
        public Vector2 extents; //how far out from pos it goes
        /// <summary>
        /// Index order is 0 top, 1 right, 2 bottom, 3 left, each strip lying along the inside of
        /// the rectangle; e.g. pos (100,200) with extents (300,50) gives a top strip from (100,200)
        /// to (400,210).
        /// </summary>
        public List<BoundingBox> edges;
        /// <summary>
        /// One flag per edge index, set by colliders such as Man.UpdateCollisionInfo; nothing in
        /// this class clears them.
        /// </summary>
        public List<bool> intersecting;

        //Texture

        public List<Rectangle> debugRectangles; //also used for quick drawing

        public Texture2D texture;
    
        //Constructor
        public TerrainRectangle(Vector2 position, Texture2D Texture)
        {
            texture = Texture;
            pos = position;
            edges = new List<BoundingBox>();
            intersecting = new List<bool>();
            // Exactly four entries exist from construction, so the flags can be indexed before any
            // edges are built.
            for (int i = 0; i < 4; i++)
            {
                intersecting.Add(false);
            }
            debugRectangles = new List<Rectangle>();           
           
        }
        
        /// <summary>
        /// Must run exactly once and after extents is set: it appends, and updateEdges can only
        /// overwrite indices 0 to 3 once these entries exist.
        /// </summary>
        protected void initEdges()
        {
            edges.Add(new BoundingBox(new Vector3(pos, 0), new Vector3(pos.X + extents.X, pos.Y + 10, 0)));
            edges.Add(new BoundingBox(new Vector3(pos.X + extents.X - 10, pos.Y, 0), new Vector3(pos.X + extents.X, pos.Y + extents.Y, 0)));
            edges.Add(new BoundingBox(new Vector3(pos.X, pos.Y + extents.Y - 10, 0), new Vector3(pos.X + extents.X, pos.Y + extents.Y, 0)));
            edges.Add(new BoundingBox(new Vector3(pos, 0), new Vector3(pos.X + 10, pos.Y + extents.Y, 0)));

            // Casting the box corners to int truncates fractions, so the rectangles can be up to a
            // unit off the boxes.
            debugRectangles.Add(new Rectangle((int)edges[0].Min.X, (int)edges[0].Min.Y,
                (int)(edges[0].Max.X - edges[0].Min.X), (int)(edges[0].Max.Y - edges[0].Min.Y)));
            debugRectangles.Add(new Rectangle((int)edges[1].Min.X, (int)edges[1].Min.Y,
                (int)(edges[1].Max.X - edges[1].Min.X), (int)(edges[1].Max.Y - edges[1].Min.Y)));
            debugRectangles.Add(new Rectangle((int)edges[2].Min.X, (int)edges[2].Min.Y,
                (int)(edges[2].Max.X - edges[2].Min.X), (int)(edges[2].Max.Y - edges[2].Min.Y)));
            debugRectangles.Add(new Rectangle((int)edges[3].Min.X, (int)edges[3].Min.Y,
                (int)(edges[3].Max.X - edges[3].Min.X), (int)(edges[3].Max.Y - edges[3].Min.Y)));
        }

        /// <summary>
        /// Overwrites the four existing entries from the current pos and extents; indexing throws
        /// ArgumentOutOfRangeException if initEdges has not run.
        /// </summary>
        public void updateEdges()
        {
            edges[0] = new BoundingBox(new Vector3(pos, 0), new Vector3(pos.X + extents.X, pos.Y + 10, 0));
            edges[1] = new BoundingBox(new Vector3(pos.X + extents.X - 10, pos.Y, 0), new Vector3(pos.X + extents.X, pos.Y + extents.Y, 0));
            edges[2] = new BoundingBox(new Vector3(pos.X, pos.Y + extents.Y - 10, 0), new Vector3(pos.X + extents.X, pos.Y + extents.Y, 0));
            edges[3] = new BoundingBox(new Vector3(pos, 0), new Vector3(pos.X + 10, pos.Y + extents.Y, 0));

            debugRectangles[0] = new Rectangle((int)edges[0].Min.X, (int)edges[0].Min.Y,
                (int)(edges[0].Max.X - edges[0].Min.X), (int)(edges[0].Max.Y - edges[0].Min.Y));
            debugRectangles[1] = new Rectangle((int)edges[1].Min.X, (int)edges[1].Min.Y,
                (int)(edges[1].Max.X - edges[1].Min.X), (int)(edges[1].Max.Y - edges[1].Min.Y));
            debugRectangles[2] = new Rectangle((int)edges[2].Min.X, (int)edges[2].Min.Y,
                (int)(edges[2].Max.X - edges[2].Min.X), (int)(edges[2].Max.Y - edges[2].Min.Y));
            debugRectangles[3] = new Rectangle((int)edges[3].Min.X, (int)edges[3].Min.Y,
                (int)(edges[3].Max.X - edges[3].Min.X), (int)(edges[3].Max.Y - edges[3].Min.Y));
        }


    }
    class CustomTerrain : TerrainRectangle //testing independent rectangles
    {
        

        public CustomTerrain(Vector2 position, Vector2 extent, Texture2D texture)
            : base(position, texture)
        {
            
            // extents must be set before initEdges, since every strip is derived from it.
            extents = extent;
            initEdges();
        }


    }
}
