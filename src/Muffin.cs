/*
 * Simulates a 48-by-48 object that falls under gravity, slides with friction and bounces off
 * terrain walls. Each Update first integrates motion, then tests the terrain edges, then rebuilds
 * the draw rectangle and bounding box. The collision test therefore uses the box from the previous
 * Update. The groundContact result it leaves behind steers the next physics step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;

namespace Calrevel
{
    class Muffin
    {
        public Texture2D texture;
        public Rectangle rectangle;
        public Vector2 pos, vel, acc;
        public BoundingBox box;
        public bool groundContact;
        public List<TerrainRectangle> terrainRects;
        public bool personContact;

        public Muffin(Vector2 Pos, Texture2D tex)
        {
            pos = Pos;
            texture = tex;

            groundContact = false;
            personContact = false;

            terrainRects = new List<TerrainRectangle>();
            rectangle = new Rectangle((int)pos.X, (int)pos.Y, 48, 48);

            Vector3 min = new Vector3(pos, 0);
            Vector3 max = new Vector3(pos.X + 48, pos.Y + 48, 0);
            box = new BoundingBox(min, max);
        }

        public void Update(GameTime gameTime)
        {
            UpdatePhysics(gameTime);
            CheckRectangleCollisions();
            rectangle = new Rectangle((int)pos.X, (int)pos.Y, 48, 48);
            Vector3 min = new Vector3(pos, 0);
            Vector3 max = new Vector3(pos.X + 48, pos.Y + 48, 0);
            box = new BoundingBox(min, max);
        }

        void CheckRectangleCollisions()
        {
            bool isColliding = false;
            // Cleared on every pass, so the muffin counts as airborne unless an edge 0 overlap is
            // found this frame.
            groundContact = false;

            foreach (TerrainRectangle T in terrainRects)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (box.Intersects(T.edges[i]))
                    {
                        isColliding = true;

                        if (i == 0)
                        {
                            groundContact = true;
                            vel.Y = 0;
                            // Edge 0 is treated as a floor: the muffin's bottom is placed on the
                            // edge's top, and vertical speed is dropped.
                            pos.Y = T.edges[0].Min.Y - 48;
                        }

                        if (i == 1 || i == 3)
                        {
                            // Side edges count only when the edge's top lies above the muffin's
                            // bottom. The box overlap already implies this, so the check still
                            // passes when the muffin merely rests on the floor.
                            if (T.edges[i].Min.Y < box.Max.Y)
                            {
                                vel.X *= -0.9F;

                                if (i == 1)
                                {
                                    pos.X = T.edges[1].Max.X + 1;
                                }
                                else if (i == 3)
                                {
                                    // 49 is the 48-pixel width plus one pixel, so the muffin's
                                    // right side ends just left of the wall.
                                    pos.X = T.edges[3].Min.X - 49;
                                }
                            }
                        }
                    }


                }
            }
        }
        public void UpdatePhysics(GameTime gameTime)
        {
            // Velocities are in pixels per millisecond; at 16 ms a frame, an airborne muffin gains
            // 0.0192 of downward speed each frame.
            if (!groundContact)
                acc.Y = 0.0012f;
            if (groundContact)
                vel.X *= 0.97F;

            vel += acc * gameTime.ElapsedGameTime.Milliseconds;
            pos += vel * gameTime.ElapsedGameTime.Milliseconds;
        }
    }
}
