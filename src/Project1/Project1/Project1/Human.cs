/*
 * Movement and collision for controllable characters, built on Character's animation. Each figure
 * has a position, velocity and acceleration, plus four thin strips along its top, right, bottom
 * and left sides. UpdateBoundingBoxes rebuilds the strips from pos, and they are tested against
 * steps, switches and the terrain carried by switches and hook switches. A hit snaps pos, changes
 * vel, sets groundContact, and may play a sound and rumble the gamepad. Subclasses set the
 * per-frame order: contact flags are cleared by ResetValues and ResetColisionValues, and the
 * terrain that handleMovingTerrain appends to terrainRects must be taken back out by
 * cleanMovingTerrain before the next call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Calrevel
{
    abstract class Human : Character
    {
        public const int WIDTH = 48;
        /// <summary>
        /// Size of the square the edge strips are built around; it matches the 48 by 48 given to
        /// posRect.
        /// </summary>
        protected Vector2 extents = new Vector2(48);
        public Vector2 pos, vel, acc;
        public List<BoundingBox> edges;
        public List<Rectangle> debugRectangles;
        public List<bool> intersecting;
        /// <summary>
        /// Horizontal inset in pixels for every strip. The side strips sit 8 pixels inside the
        /// square, and the top and bottom strips cover only its middle 32 pixels.
        /// </summary>
        protected float pinching;

        /// <summary>
        /// Terrain the character collides with. handleMovingTerrain appends switch-borne pieces
        /// here and cleanMovingTerrain removes them.
        /// </summary>
        public List<TerrainRectangle> terrainRects;

        
        public KeyboardState kbstate, prevKbstate;
        public bool groundContact, prevGroundContact, stepContact;
        public double maxA, maxV;
        public float friction;
        public float jumpVel { get; set; }

        public GamePadState gpState, prevGPstate;
        public PlayerIndex playerIndex;
        public bool humanCollision;

        /// <summary>
        /// Sixteen flags, one for each pairing of this character's side with a terrain side, all
        /// cleared together by ResetColisionValues.
        /// </summary>
        protected bool topTop, topRight, topBottom, topLeft,
                       rightTop, rightRight, rightBottom, rightLeft,
                       bottomTop, bottomRight, bottomBottom, bottomLeft,
                       leftTop, leftRight, leftBottom, leftLeft;

        public bool carryMode, beingCarried;
        public Vector2 carryVector;

        public ContinuePoint currentContinuePoint;
        public float normalizedFXvol;
        /// <summary>
        /// resetSound starts null. handleMovingTerrain plays hitWall and hitCeiling and calls
        /// vibrationFX with no null checks, so those must be assigned before it runs.
        /// </summary>
        public SoundEffect resetSound, hitCeiling, hitWall, landing, switchPressed, switchReleased, contiuationPointFinal, carryEnded;

        public List<Step> stepList;
        public List<Switch> switchList;

        public bool onMovingTerrain;
        public List<HookSwitch> hookSwitchList;
        public Vibrations vibrationFX;



        protected Human(Vector2 Pos, Texture2D spriteSheet)
            : base(spriteSheet)
        {
            hookSwitchList = new List<HookSwitch>();
            onMovingTerrain = false;
            switchList = new List<Switch>();
            stepList = new List<Step>();
            
            normalizedFXvol = 0.9f;//the max volume of humanFX = 0.9
            resetSound = null;
            currentContinuePoint = new ContinuePoint();
            carryVector = Vector2.Zero;
            beingCarried = false;
            carryMode = false;
            pos = Pos;

            vel = Vector2.Zero;
            acc = Vector2.Zero;
            // The size is set only here; UpdatePosRect later moves the corner but keeps 48 by 48.
            posRect = new Rectangle((int)pos.X, (int)pos.Y, 48, 48);
            UpdatePosRect();
            pinching = 8f;
            edges = new List<BoundingBox>();
            // Strips are stored in the order top, right, bottom, left, and every collision test
            // indexes them by that order. With pos (100, 200) they are: top (108,200)-(140,210),
            // right (130,200)-(140,248), bottom (108,238)-(140,248), left (108,200)-(118,248).
            edges.Add(new BoundingBox(new Vector3(pos.X + pinching, pos.Y, 0), new Vector3(pos.X + extents.X - pinching, pos.Y + 10, 0)));//top
            edges.Add(new BoundingBox(new Vector3(pos.X + extents.X - 10 - pinching, pos.Y, 0), new Vector3(pos.X + extents.X - pinching, pos.Y + extents.Y, 0)));//right
            edges.Add(new BoundingBox(new Vector3(pos.X + pinching, pos.Y + extents.Y - 10, 0), new Vector3(pos.X + extents.X - pinching, pos.Y + extents.Y, 0)));//bottom
            edges.Add(new BoundingBox(new Vector3(pos.X + pinching, pos.Y, 0), new Vector3(pos.X + 10 + pinching, pos.Y + extents.Y, 0)));//left
            
            // One flag per strip, in the same order; ResetValues clears them.
            intersecting = new List<bool>();
            for (int i = 0; i < 4; i++)
            {
                intersecting.Add(false);
            }

            terrainRects = new List<TerrainRectangle>();
            // Both states start from the current keyboard, so the first frame sees no change
            // between them.
            kbstate = Keyboard.GetState();
            prevKbstate = Keyboard.GetState();

            debugRectangles = new List<Rectangle>();
            // Integer rectangles mirroring each strip, kept in step by UpdateBoundingBoxes. The
            // int casts truncate fractional coordinates.
            debugRectangles.Add(new Rectangle((int)edges[0].Min.X, (int)edges[0].Min.Y, (int)(edges[0].Max.X - edges[0].Min.X), (int)(edges[0].Max.Y - edges[0].Min.Y)));
            debugRectangles.Add(new Rectangle((int)edges[1].Min.X, (int)edges[1].Min.Y, (int)(edges[1].Max.X - edges[1].Min.X), (int)(edges[1].Max.Y - edges[1].Min.Y)));
            debugRectangles.Add(new Rectangle((int)edges[2].Min.X, (int)edges[2].Min.Y, (int)(edges[2].Max.X - edges[2].Min.X), (int)(edges[2].Max.Y - edges[2].Min.Y)));
            debugRectangles.Add(new Rectangle((int)edges[3].Min.X, (int)edges[3].Min.Y, (int)(edges[3].Max.X - edges[3].Min.X), (int)(edges[3].Max.Y - edges[3].Min.Y)));

            maxA = 1;
            maxV = 1;
            // Multiplies the velocity on each grounded call with no horizontal input, cutting
            // speed by 0.3% per call.
            friction = 0.997f;
            groundContact = false;
            prevGroundContact = false;
            topTop = false;
            topRight = false;
            topBottom = false;
            topLeft = false;
            rightTop = false;
            rightRight = false;
            rightBottom = false;
            rightLeft = false;
            bottomTop = false;
            bottomRight = false;
            bottomBottom = false;
            bottomLeft = false;
            leftTop = false;
            leftRight = false;
            leftBottom = false;
            leftLeft = false;
            humanCollision = false;
        }
        /// <summary>
        /// Clears the per-frame contact results: the four strip flags, groundContact and
        /// stepContact. prevGroundContact is left as is, so a landing can still be compared against
        /// the previous frame.
        /// </summary>
        public void ResetValues()
        {
            for (int i = 0; i < intersecting.Count; i++)
            {
                intersecting[i] = false;
            }
            groundContact = false;
            stepContact = false;

        }

        /// <summary>
        /// Clears all sixteen side-pair flags; ResetValues does not touch them.
        /// </summary>
        protected void ResetColisionValues()
        {
            //these handle terrain rectangles and their associated collision.
            topTop = false;
            topRight = false;
            topBottom = false;
            topLeft = false;
            rightTop = false;
            rightRight = false;
            rightBottom = false;
            rightLeft = false;
            bottomTop = false;
            bottomRight = false;
            bottomBottom = false;
            bottomLeft = false;
            leftTop = false;
            leftRight = false;
            leftBottom = false;
            leftLeft = false;
        }

        /// <summary>
        /// Copies the truncated position into posRect's corner.
        /// </summary>
        public void UpdatePosRect()
        {
            posRect.X = (int)pos.X;
            posRect.Y = (int)pos.Y;
        }
        /// <summary>
        /// Rebuilds the strips and their rectangles from the current pos, with the same geometry as
        /// the constructor. Collision tests read edges as last built, so this has to run after pos
        /// changes for the tests to use the new position.
        /// </summary>
        protected void UpdateBoundingBoxes()
        {
            edges[0] = new BoundingBox(new Vector3(pos.X + pinching, pos.Y, 0), new Vector3(pos.X + extents.X - pinching, pos.Y + 10, 0));
            edges[1] = new BoundingBox(new Vector3(pos.X + extents.X - 10 - pinching, pos.Y, 0), new Vector3(pos.X + extents.X - pinching, pos.Y + extents.Y, 0));
            edges[2] = new BoundingBox(new Vector3(pos.X + pinching, pos.Y + extents.Y - 10, 0), new Vector3(pos.X + extents.X - pinching, pos.Y + extents.Y, 0));
            edges[3] = new BoundingBox(new Vector3(pos.X + pinching, pos.Y, 0), new Vector3(pos.X + 10 + pinching, pos.Y + extents.Y, 0));
            
            debugRectangles[0] = new Rectangle((int)edges[0].Min.X, (int)edges[0].Min.Y, (int)(edges[0].Max.X - edges[0].Min.X), (int)(edges[0].Max.Y - edges[0].Min.Y));
            debugRectangles[1] = new Rectangle((int)edges[1].Min.X, (int)edges[1].Min.Y, (int)(edges[1].Max.X - edges[1].Min.X), (int)(edges[1].Max.Y - edges[1].Min.Y));
            debugRectangles[2] = new Rectangle((int)edges[2].Min.X, (int)edges[2].Min.Y, (int)(edges[2].Max.X - edges[2].Min.X), (int)(edges[2].Max.Y - edges[2].Min.Y));
            debugRectangles[3] = new Rectangle((int)edges[3].Min.X, (int)edges[3].Min.Y, (int)(edges[3].Max.X - edges[3].Min.X), (int)(edges[3].Max.Y - edges[3].Min.Y));
        }


        /// <summary>
        /// Euler step. Gravity is added to acc.Y, then velocity and position advance by
        /// acceleration and velocity times the whole-millisecond component of ElapsedGameTime, so
        /// speeds are in pixels per millisecond. Example: vel.X 0.2 over a 16 ms frame moves pos.X
        /// by 3.2. Because acc.Y is added to rather than set, vertical acceleration from earlier
        /// calls carries over.
        /// </summary>
        protected void UpdatePhysics(GameTime gameTime, float humanGravity)
        {
            acc.Y += humanGravity;
            vel += acc * (float)gameTime.ElapsedGameTime.Milliseconds;
            pos += vel * (float)gameTime.ElapsedGameTime.Milliseconds;
        }

        /// <summary>
        /// Reads the keyboard arrows, d-pad and left stick only while groundContact is true; in the
        /// air, neither input nor friction changes anything here. The right block runs before the
        /// left block, so with both directions held the left block's assignment wins.
        /// </summary>
        protected void GoLeftRight(GameTime gameTime)
        {
            //if someone is pressing right
            if ((kbstate.IsKeyDown(Keys.Right) || gpState.IsButtonDown(Buttons.DPadRight) || gpState.ThumbSticks.Left.X > 0) && groundContact)
            {
                if (vel.X < maxV)//if the ball is traveling slower than max. velocity...
                {
                    // When moving against the input, full maxA is used. Otherwise acc.X = maxA *
                    // (1 - |vel.X| / maxV); with maxA 1, maxV 1 and vel.X 0.25 this gives 0.75,
                    // falling toward 0 as speed nears maxV.
                    if (vel.X < 0)
                    {
                        acc.X = (float)maxA;//acceleration = max. acceleration 
                    }

                    else
                    {
                        acc.X = (float)(maxA * (1 - Math.Abs(vel.X / maxV)));//the acceleration decreases as the ball reaches max. velocity
                    }
                }
                else
                {
                    // At or above maxV, the speed is clamped to exactly maxV and acceleration is
                    // stopped.
                    acc.X = 0;
                    vel.X = (float)maxV;//so the velocity doesnt get past the maxV
                }
            }


            //if someone is pressing left 
            if ((kbstate.IsKeyDown(Keys.Left) || gpState.IsButtonDown(Buttons.DPadLeft) || gpState.ThumbSticks.Left.X < 0) && groundContact)
            {
                // Mirror of the right-hand case with the signs flipped: vel.X -0.25 gives acc.X
                // -0.75.
                if (vel.X > -maxV)//if the ball is traveling slower than max. velocity...
                {
                    if (vel.X > 0)
                    {
                        acc.X = (float)-maxA;//acceleration = max. acceleration 
                    }
                    else
                    {
                        acc.X = (float)-(maxA * (1 - Math.Abs(vel.X / maxV)));//the acceleration decreases as the ball reaches max. velocity
                    }
                }
                else
                {
                    acc.X = 0;
                    vel.X = (float)-maxV;//so the velocity doesnt get past the maxV
                }
            }


            //if there is absolutely no input
            if (gpState.ThumbSticks.Left.X == 0 && gpState.IsButtonUp(Buttons.DPadRight) && gpState.IsButtonUp(Buttons.DPadLeft) && kbstate.IsKeyUp(Keys.Right) && kbstate.IsKeyUp(Keys.Left) && groundContact)
            {
                // Friction scales the whole velocity vector on each call until |vel.X| is 0.01 or
                // less, then vel.X is zeroed. Starting from 1.0 at 0.997, that takes about 1,530
                // calls.
                if (Math.Abs(vel.X) > 0.01)
                {
                    vel *= friction;
                }
                else
                {
                    vel.X = 0;
                }
            }

        }

        /// <summary>
        /// Lands the character on the highest step its bottom strip touches. Each hit offers the
        /// step's top minus 42 as a candidate, and the smallest Y wins. Example: steps topped at
        /// 500 and 480 give 458 and 438, so pos.Y becomes 438. Every touched step is marked active,
        /// not only the one landed on.
        /// </summary>
        protected void CheckStepContact()
        {
            // 720 is the starting bound for the result. A step whose top is at 762 or lower gives
            // no smaller candidate, so the character is placed at 720.
            float minPos = 720;
            bool intersectStep = false;
            float tempPos = minPos;

            foreach (Step s in stepList)
            {
                if (edges[2].Intersects(s.box))
                {
                    tempPos = s.box.Min.Y - 42f;
                    if (tempPos < minPos)
                        minPos = tempPos;
                    intersectStep = true;
                    s.active = true;
                }
            }

            // Only a hit stops vertical motion and sets both contact flags; with no step touched,
            // nothing changes.
            if (intersectStep)
            {
                pos.Y = minPos;
                vel.Y = 0;
                groundContact = true;
                stepContact = true;
            }
        }

        /// <summary>
        /// An unpressed switch is tested against its full box and a pressed one against its half
        /// box. On a touch, the switch is marked pressed and intersecting, and the character stops
        /// with pos.Y set to rectHalf.Y - 47 so it rests on the half height. A switch pressed by
        /// the first test is tested again by the second in the same pass.
        /// </summary>
        protected void SwitchCheck()
        {
            foreach (Switch s in switchList)
            {

                //if the switch isnt pressed you can only touch the half part
                if (!s.pressed)
                {
                    if (edges[2].Intersects(s.boxFull))
                    {
                        s.pressed = true;
                        s.intersecting = true;
                        vel.Y = 0;
                        pos.Y = s.rectHalf.Y - 47f;
                        groundContact = true;
                    }
                }

                //if the switch is pressed you can touch the full switch
                if (s.pressed)
                {
                    if (edges[2].Intersects(s.boxHalf))
                    {

                        s.pressed = true;
                        s.intersecting = true;
                        vel.Y = 0;
                        pos.Y = s.rectHalf.Y - 47f;
                        groundContact = true;
                    }
                }

                // A switch not flagged intersecting is released. This method only ever sets
                // intersecting to true, so a touched switch stays pressed here until something
                // else clears that flag.
                if (!s.intersecting)
                {
                    s.pressed = false;
                }
            }

        }


        /// <summary>
        /// Works in two phases. First, every terrain piece carried by switches and hook switches is
        /// appended to terrainRects; then the strips are tested against each piece. List.Add does
        /// not check for existing entries, so calling this twice without cleanMovingTerrain in
        /// between leaves duplicates.
        /// </summary>
        protected void handleMovingTerrain()
        {
            foreach (Switch ss in switchList)//this loop is for adding terrain to the list
            {
                Switch s = ss;
                for (int i = 0; i < s.terrainList.Count; i++)
                {
                    terrainRects.Add(s.terrainList[i].t);
                }
            }

            foreach (HookSwitch ss in hookSwitchList)//this loop is for adding terrain to the list
            {
                HookSwitch s = ss;
                for (int i = 0; i < s.mTerrainList.Count; i++)
                {
                    terrainRects.Add(s.mTerrainList[i].t);
                }
            }

            foreach (Switch ss in switchList)//this for loop handles all of the collision from the terrain that is on the switches
            {
                Switch s = ss;
                for (int i = 0; i < s.terrainList.Count; i++)
                {


                    // Landing on the piece's edges[0] takes priority: pos.Y is set to its top
                    // minus 46 and vertical motion stops. The rumble fires only when the previous
                    // frame had no ground contact, so standing still does not buzz every frame.
                    // Wall and ceiling checks run only when the bottom strip misses that piece.
                    if (edges[2].Intersects(s.terrainList[i].t.edges[0]))
                    {
                        pos.Y = (float)s.terrainList[i].t.edges[0].Min.Y - 46f;
                        groundContact = true;
                        vel.Y = 0;
                        if (prevGroundContact == false)
                            vibrationFX.GroundHit();
                    }
                    else
                    {
                        // Right strip against the piece's edges[3]: horizontal speed is reversed
                        // at 90% (vel.X 0.5 becomes -0.45), and pos.X is set 49 pixels left of
                        // that edge, which leaves the right strip 9 pixels clear. Each such hit
                        // rumbles and plays hitWall.
                        if (edges[1].Intersects(s.terrainList[i].t.edges[3]))
                        {
                            vel.X *= -0.9f;
                            pos.X = s.terrainList[i].t.edges[3].Min.X - 49f;
                            vibrationFX.GroundHit();
                            hitWall.Play(normalizedFXvol, 0, 0);
                        }
                        // Left strip against edges[1]: the same bounce, with pos.X placed one
                        // pixel past that edge's right side.
                        if (edges[3].Intersects(s.terrainList[i].t.edges[1]))
                        {
                            vel.X *= -0.9f;
                            pos.X = s.terrainList[i].t.edges[1].Max.X + 1;
                            vibrationFX.GroundHit();
                            hitWall.Play(normalizedFXvol, 0, 0);
                        }
                        // Top strip against edges[2]: vertical speed is reversed at 90% and pos.Y
                        // set one pixel below that edge, with the head rumble and hitCeiling.
                        if (edges[0].Intersects(s.terrainList[i].t.edges[2]))
                        {
                            vel.Y *= -0.9f;
                            pos.Y = s.terrainList[i].t.edges[2].Max.Y + 1;
                            vibrationFX.HeadHit();
                            hitCeiling.Play(normalizedFXvol, 0, 0);
                        }
                    }
                }
            }

            // Same rules as above, applied to the terrain in each hook switch's mTerrainList.
            foreach (HookSwitch ss in hookSwitchList)//this for loop handles all of the collision from the terrain that is on the hook switches
            {
                HookSwitch s = ss;
                for (int i = 0; i < s.mTerrainList.Count; i++)
                {


                    if (edges[2].Intersects(s.mTerrainList[i].t.edges[0]))
                    {
                        pos.Y = (float)s.mTerrainList[i].t.edges[0].Min.Y - 46f;
                        groundContact = true;
                        vel.Y = 0;
                        if (prevGroundContact == false)
                            vibrationFX.GroundHit();
                    }
                    else
                    {
                        if (edges[1].Intersects(s.mTerrainList[i].t.edges[3]))
                        {
                            vel.X *= -0.9f;
                            pos.X = s.mTerrainList[i].t.edges[3].Min.X - 49f;
                            vibrationFX.GroundHit();
                            hitWall.Play(normalizedFXvol, 0, 0);
                        }
                        if (edges[3].Intersects(s.mTerrainList[i].t.edges[1]))
                        {
                            vel.X *= -0.9f;
                            pos.X = s.mTerrainList[i].t.edges[1].Max.X + 1;
                            vibrationFX.GroundHit();
                            hitWall.Play(normalizedFXvol, 0, 0);
                        }
                        if (edges[0].Intersects(s.mTerrainList[i].t.edges[2]))
                        {
                            vel.Y *= -0.9f;
                            pos.Y = s.mTerrainList[i].t.edges[2].Max.Y + 1;
                            vibrationFX.HeadHit();
                            hitCeiling.Play(normalizedFXvol, 0, 0);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Removes one occurrence of each piece that handleMovingTerrain appended. List.Remove
        /// changes nothing for a piece that is not present.
        /// </summary>
        protected void cleanMovingTerrain()
        {
            foreach (Switch ss in switchList)//this loop is for removing terrain from the list
            {
                Switch s = ss;
                for (int i = 0; i < s.terrainList.Count; i++)
                {
                    terrainRects.Remove(s.terrainList[i].t);
                }
            }

            foreach (HookSwitch ss in hookSwitchList)//this loop is for removing terrain from the list
            {
                HookSwitch s = ss;
                for (int i = 0; i < s.mTerrainList.Count; i++)
                {
                    terrainRects.Remove(s.mTerrainList[i].t);
                }
            }
        }


    }
}
