/*
 * Drives the first player's character each frame: it reads keyboard and pad input, resolves
 * terrain collisions, then moves the character by UpdatePhysics, by a grappling-hook pendulum, or
 * by riding along with the woman while carried. Update fixes the call order: switch hook positions
 * leave gameHooks at the start of a frame and are re-added later, collisions come before controls,
 * and controls come before motion. The hook has two states: hookFound marks an attached rope, and
 * deadStop marks a taut rope whose position comes from a cosine pendulum instead of physics. Carry
 * state is shared with the woman object, written on both sides and guarded by a millisecond
 * countdown.
 */
#region Includes
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;
#endregion

namespace Calrevel
{
    class Man : Human
    {
        //Quantity varibles
        public List<Vector2> gameHooks;
        /// <summary>
        /// Index into gameHooks of the hook picked when grabbing; it is not re-chosen while
        /// swinging.
        /// </summary>
        public int currentHookIndex;
        /// <summary>
        /// True while a rope is attached; the rope may still be slack until deadStop is set.
        /// </summary>
        public bool hookFound;
        /// <summary>
        /// Largest grab distance and longest rope; hookCutoffMin is the shortest rope, so with the
        /// constructor values rope length stays between 50 and 200.
        /// </summary>
        public float hookCutoffMax;
        public float hookCutoffMin;
        /// <summary>
        /// Current rope length, set on grab and changed by up/down input while swinging.
        /// </summary>
        float ropeRestLength;
        public float ropeIncrement;
        public float k;
        /// <summary>
        /// Set once the taut rope holds the man below the hook; while true, Update skips
        /// UpdatePhysics and UpdateHookSwing places him.
        /// </summary>
        public bool deadStop;
        public Vector2 forceDirection;
        public Vector2 perpAcc;
        /// <summary>
        /// Swing amplitude in radians, clamped to ±π/2 after steering.
        /// </summary>
        public float phi_0;
        /// <summary>
        /// Angular rate per millisecond of currentTime; the .003 set at dead stop gives a period of
        /// about 2π/.003 ≈ 2094 ms.
        /// </summary>
        double omega;
        /// <summary>
        /// Phase offset of the cosine swing, taken from the horizontal offset when the rope goes
        /// taut.
        /// </summary>
        public double delta;
        /// <summary>
        /// Milliseconds since the rope went taut, advanced in UpdateHookSwing.
        /// </summary>
        public long currentTime;
        /// <summary>
        /// Rope angle from straight down; a positive angle puts the man left of the hook because
        /// pos.X = hookX − L·sin(θ).
        /// </summary>
        public double hookTheta;

        /// <summary>
        /// Time derivative of hookTheta; its sign tells UpdateHookSwing which way the swing is
        /// moving.
        /// </summary>
        public double dTheta;

        /// <summary>
        /// Amplitude change per frame of steering input, in radians.
        /// </summary>
        public float swingIncrement;
                
        //Direction varibles

        public bool preparingToBoost;

        //Refs
        public Woman woman;

        /// <summary>
        /// Milliseconds left before another carry toggle is accepted; set to releaseTimeMax on
        /// every start and end and counted down in Update.
        /// </summary>
        private long releaseCountDown;
        private long releaseTimeMax;

        public SoundEffect grapplingHookFinal;
        public SoundEffect jumpingSound;
        public SoundEffect carryInitiated;
        public static Texture2D chordTexture;
        


        /// <summary>
        /// Floor for a positive amplitude when steering against the swing, and the fallback
        /// amplitude when the dead-stop angle comes out NaN.
        /// </summary>
        double phi_0_min;

        /// <summary>
        /// Offset from pos to the point used as the man's centre for every hook distance and for
        /// the rope geometry.
        /// </summary>
        Vector2 toCenter = new Vector2(24, 24);

        /// <summary>
        /// prevGPstate starts equal to gpState, so no button counts as newly pressed on the first
        /// frame; ropeRestLength starts at hookCutoffMax.
        /// </summary>
        public Man(Vector2 pos, Texture2D spriteSheet, Woman w)
            : base(pos, spriteSheet)
        {
            woman = w;
            playerIndex = PlayerIndex.One;
            gpState = GamePad.GetState(playerIndex);
            prevGPstate = gpState;

            currentHookIndex = 0;
            gameHooks = new List<Vector2>();
            hookFound = false;
            hookCutoffMax = 200;
            hookCutoffMin = 50;
            ropeRestLength = hookCutoffMax;
            k = 1f;
            deadStop = false;
            forceDirection = Vector2.Zero;
            perpAcc = Vector2.Zero;
            phi_0 = 0;
            omega = 0;
            delta = 0;
            currentTime = 0;
            dTheta = 0;
            swingIncrement = .01f;
            ropeIncrement = .01f;
            preparingToBoost = false;
            releaseCountDown = 0;
            releaseTimeMax = 250;
            vibrationFX = new Vibrations(playerIndex);

            phi_0_min = .17453292519943295; //in radians..... It's 10 degrees in radians
    
        }



        /// <summary>
        /// Being carried forces both hook flags off, and acc is cleared before any step adds to it.
        /// UpdateSwing runs before the physics check, so on the frame the rope first goes taut
        /// below the hook physics is already skipped.
        /// </summary>
        public void Update(GameTime gameTime, float humanGravity)
        {
            // Removes last frame's switch positions by value before handleHookSwitches adds them
            // again, so the list does not grow each frame; a position is removed only if
            // hookSwitchList still holds it.
            cleanHookSwitches();

            if (beingCarried == true) //just in case
            {
                hookFound = false;
                deadStop = false;
            }
            acc = Vector2.Zero;
            prevKbstate = kbstate;
            kbstate = Keyboard.GetState();                                                  
            UpdatePosRect();
            UpdateBoundingBoxes();
            UpdateCollisionInfo();
            handleMovingTerrain();                      
            handleHookSwitches();
            CheckStepContact();
            UpdateControls(gameTime);            
            
            if (beingCarried == false)
            {
                GoLeftRight(gameTime); 
                if (hookFound == true)
                    UpdateSwing(gameTime, humanGravity);
                if (deadStop == false)
                    UpdatePhysics(gameTime, humanGravity);                
            }
            else if (beingCarried == true)
            {
                UpdateCarried();
            } 
            // The countdown can go below zero, which the <= 0 checks in UpdateControls accept.
            if(releaseCountDown > 0)
                    releaseCountDown -= gameTime.ElapsedGameTime.Milliseconds;
            UpdateSprites();
            UpdateAnimation(gameTime);           
            cleanMovingTerrain();
            vibrationFX.Update(gameTime);
            humanCollision = false;
            // Stored after collisions and motion so that next frame's landing check can tell a new
            // ground contact from a continuing one.
            prevGroundContact = groundContact;
           
        }
        

        /// <summary>
        /// Appends each switch's hook position, so for the rest of this frame FindCurrentHookIndex
        /// and the swing treat it like any other hook.
        /// </summary>
        void handleHookSwitches()
        {
            foreach (HookSwitch currentSwitch in hookSwitchList)
            {                
                gameHooks.Add(currentSwitch.mHookPos);
            }
        }

        void cleanHookSwitches()
        {
            foreach (HookSwitch currentSwitch in hookSwitchList)
            {
                gameHooks.Remove(currentSwitch.mHookPos);
            }
        }

        /// <summary>
        /// Keeps a fixed horizontal offset from the woman; velocity is left as it is while carried.
        /// </summary>
        void UpdateCarried()
        {
            pos = woman.pos + carryVector;
        }

        void UpdateControls(GameTime gameTime)
        {
            
            // A jump needs a fresh press of Enter or A and ground contact, so holding the button
            // does not repeat it.
            if ((kbstate.IsKeyDown(Keys.Enter) && prevKbstate.IsKeyUp(Keys.Enter))
                || (gpState.IsButtonDown(Buttons.A) && prevGPstate.IsButtonUp(Buttons.A)))
            {
                if (groundContact)
                {
                    vel.Y = -jumpVel;
                    jumpingSound.Play(normalizedFXvol, 0, 0);
                }
            }

            //Update Hook
            if (gpState.IsButtonDown(Buttons.RightTrigger) && (hookFound == false))
            {
                // Picks the nearest hook; with no hooks the index is 0 and distance stays
                // float.MaxValue, so nothing attaches.
                currentHookIndex = FindCurrentHookIndex();
                float distance = float.MaxValue;
                if (gameHooks.Count > 0)
                    distance = Vector2.Distance(pos + toCenter, gameHooks[currentHookIndex]);
                
                // Example: a distance of 120 gives a rope of 122, a distance of 30 gives the
                // minimum 50, and a distance of 250 attaches nothing.
                if (distance <= hookCutoffMax) //first time
                {
                    hookFound = true;
                    grapplingHookFinal.Play(normalizedFXvol, 0, 0);
                    if (distance >= hookCutoffMin)
                    {
                        ropeRestLength = distance + 2;
                    }
                    else
                        ropeRestLength = hookCutoffMin;

                }
                
            }
            //hook Release
            if (gpState.IsButtonUp(Buttons.RightTrigger))
            {
                // Letting go while swinging in the air hands over the pendulum's tangent velocity;
                // on the ground, or before the rope went taut, velocity is kept.
                if (hookFound == true && deadStop == true)
                {
                    
                    if (groundContact == false)//if player is off the ground
                    {
                        vel = GetReleaseVelocity();                        
                    }
                }
                // Any frame with the trigger up clears both flags, so the trigger must be held for
                // the whole swing.
                hookFound = false;
                deadStop = false;
            }            
            // Needs Y held and no horizontal speed; within this class the flag only selects
            // animations.
            if ((gpState.IsButtonDown(Buttons.Y) && (vel.X == 0)))
            {
                preparingToBoost = true;
            }
            else
                preparingToBoost = false;
            
            //Carry Stuff
            if (gpState.IsButtonDown(Buttons.LeftShoulder) && (carryMode == false))
            {
                if (releaseCountDown <= 0) //countdown to no redueces
                                            //infuriating double carry bug
                {
                    // A carry starts only when the woman's birdCarryCount is not positive and
                    // humanCollision is set this frame.
                    if (woman.birdCarryCount <= 0)
                    {
                        if (humanCollision == true)
                        {
                            carryMode = true;
                            woman.carryMode = true;
                            // woman.human picks the direction: true means the man carries her and
                            // false means she carries him; the pitch of .2 gives the second case a
                            // different sound.
                            if (woman.human)
                            {
                                woman.beingCarried = true;
                                beingCarried = false;
                                carryInitiated.Play(normalizedFXvol, 0, 0);
                            }
                            else
                            {
                                woman.beingCarried = false;
                                beingCarried = true;
                                carryInitiated.Play(normalizedFXvol, .2f, 0);
                            }

                            // Only the horizontal offset is kept, e.g. pos (300,400) and woman.pos
                            // (260,380) give carryVector (40,0).
                            Vector2 passedCarryVector = pos - woman.pos;
                            passedCarryVector.Y = 0; //rid of pesky Y offset
                            carryVector = passedCarryVector;
                            woman.carryVector = passedCarryVector;
                            releaseCountDown = releaseTimeMax;
                        }
                    }
                }
            }
            
            // Ending needs a fresh press, while starting accepts a held button; both wait for the
            // countdown.
            if (gpState.IsButtonDown(Buttons.LeftShoulder) && prevGPstate.IsButtonUp(Buttons.LeftShoulder) && (carryMode == true)) //pressing the left shoulder again
            {
                if (releaseCountDown <= 0) //countdown to no redueces
                                            //infuriating mutilple carry bug
                {
                    carryMode = false;
                    carryEnded.Play(normalizedFXvol, 0, 0);
                    woman.carryMode = false;
                    woman.beingCarried = false;

                    //Carry Ending
                    if (beingCarried == false) //controled by other
                    {
                        // If the man was carrying her, she takes his swing release velocity or,
                        // when he is not swinging, his current velocity.
                        if (hookFound == true && deadStop == true)
                            woman.vel = GetReleaseVelocity();
                        else
                        {
                            woman.vel = vel;
                            if (carryVector.Y > 0)
                            {
                                woman.pos.Y = pos.Y;
                            }
                        }
                    }
                    else if (beingCarried == true)
                    {
                        // If he was carried, he keeps her vertical speed and loses all horizontal
                        // speed.
                        beingCarried = false;
                        vel.X = 0;
                        vel.Y = woman.vel.Y;
                    }

                    releaseCountDown = releaseTimeMax;
                }
            }

            if (gpState.IsButtonDown(Buttons.Back) && prevGPstate.IsButtonUp(Buttons.Back))
            {
                // Both characters are reset only when the current continue point is activated.
                if (currentContinuePoint.mActivated)
                {
                    ResetToContinuePoint();
                    woman.ResetToContinuePoint();
                    resetSound.Play(normalizedFXvol, 0, 0);
                }
            }
                        
        }
        
        /// <summary>
        /// Later rules override earlier ones, so the priority runs: run on a moving step contact,
        /// then prepare, then airborne, then horizontal movement, then idle on the ground. The
        /// prepare animation runs backwards unless humanCollision is set. Facing changes only while
        /// vel.X is nonzero, so a stopped man keeps his last direction.
        /// </summary>
        void UpdateSprites()
        {

            if (groundContact)
                currentAnimation = 0;                                    
            
            if (Math.Abs(vel.X) > .01)
                currentAnimation = 2;                                   
            
            if (groundContact == false)
                currentAnimation = 1;           
            
            if(preparingToBoost)
            {
                currentAnimation = animationDict["prepare"];
                animationList[currentAnimation].setBackwards();
            }

            if ((preparingToBoost == true) && (humanCollision == true))
            {
                animationList[animationDict["prepare"]].setForwards();
            }
            
            if (stepContact && (Math.Abs(vel.X) > 0))
            {
                currentAnimation = animationDict["run"];
            }
            
            if (vel.X > 0) { spriteEffect = SpriteEffects.None; }
            
            if (vel.X < 0) { spriteEffect = SpriteEffects.FlipHorizontally; }
        }

        /// <summary>
        /// Linear scan for the smallest distance from the centre point; ties keep the earlier
        /// index, and an empty list returns 0. Example: distances 150, 80, 80 return index 1.
        /// </summary>
        int FindCurrentHookIndex()
        {
            List<float> distanceFromHookList = new List<float>();
            distanceFromHookList.Clear();
            float dist;
            foreach (Vector2 hookPos in gameHooks)
            {
                  
                dist = (float)Vector2.Distance(pos + new Vector2(24,24), hookPos);
                distanceFromHookList.Add(dist);
            }
            int index = 0;
            float currentMin = 0;
            if (distanceFromHookList.Count > 0)
                currentMin = distanceFromHookList[0];
                      
            for (int i = 0; i < distanceFromHookList.Count - 1; i++)
            {
                if (distanceFromHookList[i + 1] < currentMin)
                {
                    index = i + 1;
                    currentMin = distanceFromHookList[i + 1];
                }
            }
            return index;
        }

        /// <summary>
        /// While the man is within rope length nothing changes here. Once he is farther, he is
        /// snapped back onto the rope's circle with velocity zeroed, every frame, until the snap
        /// leaves him below the hook and the pendulum takes over.
        /// </summary>
        void UpdateSwing(GameTime gameTime, float humanGravity)
        {
            float h = 0;
            if (gameHooks.Count > 0) //not sure why this would be zero, must be initialized but
                //after first show up it is fine, Save event?
            {
                h = Vector2.Distance(pos + toCenter, gameHooks[currentHookIndex]);
                forceDirection = gameHooks[currentHookIndex] - (pos + toCenter);
                forceDirection.Normalize();
            }
            //Determine if the rope is taught is so create the dead stop.
            if (Math.Abs(h) > Math.Abs(ropeRestLength))
            {
                float PMPinverse = humanGravity / forceDirection.Y;
                if (deadStop == false)
                {
                    // Moves the centre to the circle of radius ropeRestLength around the hook,
                    // along the current rope direction.
                    pos = gameHooks[currentHookIndex] - forceDirection * (ropeRestLength) - toCenter;
                    // In XNA screen coordinates a larger Y is lower, so this checks that the
                    // centre hangs below the hook.
                    if ((pos.Y + toCenter.Y) > gameHooks[currentHookIndex].Y)
                    {
                        deadStop = true; 
                        currentTime = 0;
                        // delta is the angle whose sine is the horizontal offset divided by the
                        // rope length, e.g. an offset of 61 on a rope of 122 gives asin(.5) ≈ .524
                        // rad; Math.Asin returns NaN when the ratio is outside −1..1.
                        delta = Math.Asin((gameHooks[currentHookIndex].X - (pos.X + toCenter.X)) / ropeRestLength);
                        if (double.IsNaN(delta))
                        {
                            delta = 0;
                            phi_0 = (float)phi_0_min;
                        }
                        else
                        phi_0 = (float)delta +
                            Math.Abs(Vector2.Dot(vel, forceDirection));//extra speed carryover
                        omega = .003;
                    }
                    vel = Vector2.Zero;
                }
            }
            if (deadStop == true)
                UpdateHookSwing(gameTime);
        }

        /// <summary>
        /// dT is the arc speed L·dθ/dt. The direction hookTheta + π turns it into (−dT·cosθ,
        /// −dT·sinθ), which is the time derivative of the position formula in UpdateHookSwing, in
        /// pixels per millisecond of currentTime.
        /// </summary>
        public Vector2 GetReleaseVelocity()
        {
            double dT = -ropeRestLength * phi_0 * omega * Math.Sin(omega * currentTime + delta);
            double releaseAngle = hookTheta + Math.PI;
            double xComp = dT * Math.Cos(releaseAngle);
            double yComp = dT * Math.Sin(releaseAngle);  
            return new Vector2((float)xComp, (float)yComp);
        }
        void UpdateHookSwing(GameTime gameTime)
        {
            
            // The angle is read off a cosine of elapsed time rather than integrated from forces,
            // so any change to phi_0 rescales the swing at once.
            currentTime += gameTime.ElapsedGameTime.Milliseconds;
            
            hookTheta = phi_0 * Math.Cos(omega * currentTime + delta);
          //change in theta
            dTheta = -phi_0 * omega * Math.Sin(omega * currentTime + delta);


            
            // dTheta < 0 counts as forward and dTheta > 0 as return; at a turning point both stay
            // false and steering does nothing.
            bool forward = false, return_ = false;
            if (dTheta < 0)
                forward = true;
            if (dTheta > 0)
                return_ = true;
            
            
            
            // Right input adds amplitude when pushing with the swing and removes it when pushing
            // against it; a positive amplitude is not lowered below phi_0_min. Example: phi_0 .18
            // with a step of .01 would give .17, which is not above .1745, so it stays .18.
            if (gpState.IsButtonDown(Buttons.DPadRight) || gpState.ThumbSticks.Left.X > 0)
            {
                if (((forward == true) && (phi_0 >= 0)) || ((return_ == true) && (phi_0 < 0)))
                    phi_0 += swingIncrement;
                if (((return_ == true) && (phi_0 >= 0)) || ((forward == true) && (phi_0 < 0)))
                {
                    if (phi_0 >= 0)
                    {
                        if ((phi_0 - swingIncrement) > phi_0_min)
                        {
                            phi_0 -= swingIncrement;
                        }
                    }
                    else
                    {
                        phi_0 -= swingIncrement;
                    }
                }
            }
            // Mirrors the right-input case with forward and return swapped.
            if (gpState.IsButtonDown(Buttons.DPadLeft) || gpState.ThumbSticks.Left.X < 0)
            {
                if (((return_ == true) && (phi_0 >= 0)) || ((forward == true) && (phi_0 < 0)))
                    phi_0 += swingIncrement;
                if (((forward == true) && (phi_0 >= 0)) || ((return_ == true) && (phi_0 < 0)))
                {
                    
                    if (phi_0 >= 0)
                    {
                        if ((phi_0 - swingIncrement) > phi_0_min)
                        {
                            phi_0 -= swingIncrement;
                        }
                    }
                    else
                    {
                        phi_0 -= swingIncrement;
                    }
                }

            }
            //Clamping into pi/2
            if (phi_0 < -Math.PI / 2)
                phi_0 = -(float)Math.PI / 2;
            if (phi_0 > Math.PI / 2)
                phi_0 = (float)Math.PI / 2;
            
            // Up shortens and down lengthens the rope by ropeIncrement per frame; the strict
            // checks keep it inside hookCutoffMin..hookCutoffMax.
            if(gpState.IsButtonDown(Buttons.DPadUp) || gpState.ThumbSticks.Left.Y > 0)
            {
                if ((ropeRestLength - ropeIncrement) > hookCutoffMin)
                    {
                        ropeRestLength -= ropeIncrement;
                    }
            }
            if(gpState.IsButtonDown(Buttons.DPadDown) || gpState.ThumbSticks.Left.Y < 0)
            {
                if ((ropeRestLength + ropeIncrement) < hookCutoffMax)
                    {
                        ropeRestLength += ropeIncrement;
                    }
            }

            //position
            pos.X = gameHooks[currentHookIndex].X - ropeRestLength * (float)Math.Sin(hookTheta);
            pos.Y = gameHooks[currentHookIndex].Y + ropeRestLength * (float)Math.Cos(hookTheta);
          pos -= toCenter;  
            

        }

        /// <summary>
        /// Clears hook, velocity and carry state and places the man at a fixed offset from the
        /// continue point's bottom-right corner, e.g. (800,400) gives (680,330); a result with X
        /// below 500 is replaced by (6000,100).
        /// </summary>
        public void ResetToContinuePoint()
        {            
            if(hookFound == true)
                hookFound = false;
            if(deadStop == true)
                deadStop = false;
            vel = Vector2.Zero;
            pos = currentContinuePoint.mBottomRight - new Vector2(120, 70);

            if (pos.X < 500)
                pos = new Vector2(6000, 100);
                       
            beingCarried = false;
            vibrationFX.ContinuePoint();
            carryMode = false;
        }




        /// <summary>
        /// Each terrain rectangle is tested after ResetColisionValues. The man's edges are paired
        /// with the opposite terrain strip: 0 with the terrain bottom 2, 2 with the terrain top 0,
        /// 1 with the terrain left 3, and 3 with the terrain right 1. Matching flags are also
        /// written into the terrain's intersecting list.
        /// </summary>
        protected void UpdateCollisionInfo()
        {
            foreach (TerrainRectangle tRect in terrainRects)
            {
                ResetColisionValues();

                if (edges[0].Intersects(tRect.edges[2]))
                {
                    intersecting[0] = true;
                    tRect.intersecting[2] = true;
                    // A head hit reflects vertical speed and puts pos.Y at the terrain's bottom,
                    // so the man does not stay inside the ceiling.
                    vel.Y *= -1;
                    pos.Y = tRect.edges[2].Max.Y;
                    topBottom = true;
                    vibrationFX.HeadHit();
                    hitCeiling.Play(normalizedFXvol, 0, 0);
                }
                if (edges[1].Intersects(tRect.edges[3]))
                {
                    intersecting[1] = true;
                    tRect.intersecting[3] = true;
                    rightLeft = true;
                }
                if (edges[2].Intersects(tRect.edges[0]))
                {
                    intersecting[2] = true;
                    tRect.intersecting[0] = true;
                    bottomTop = true;
                    vel.Y = 0; //preventing same frame accel
                    // The feet rest on the terrain top at pos.Y = top − extents.Y; the vibration
                    // and landing sound fire only on the first frame of contact.
                    pos.Y = tRect.edges[0].Min.Y - extents.Y;
                    groundContact = true;
                    if (!prevGroundContact)
                    {
                        vibrationFX.GroundHit();
                        landing.Play(normalizedFXvol, 0, 0);
                    }
                    
                   
                }
                if (edges[3].Intersects(tRect.edges[1]))
                {
                    intersecting[3] = true;
                    tRect.intersecting[1] = true;
                    leftRight = true;
                }

                // A side hit pushes back only when no top or bottom contact flag is set, so
                // contacts near a corner count as floor or ceiling, not wall.
                if ((rightLeft == true) || (leftRight == true))
                {
                    if (bottomTop == false)
                    {
                        if (topBottom == false)
                        {
                            
                            // Bounces back at 90% speed, e.g. vel.X 5 becomes −4.5.
                            vel.X *= -.9f;
                            if (rightLeft == true) //Hopefully works for edges
                            {
                                pos.X = tRect.edges[3].Min.X - 48; //works that time, static 48 is because.
                                //remember condition checking never uses humanSizeBoundingBox;
                            }
                            if (leftRight == true)
                            {
                                pos.X = tRect.edges[1].Max.X;
                            }
                            hitWall.Play(normalizedFXvol, 0, 0);                           
                            vibrationFX.GroundHit();
                            
                        }
                    }
                }
            }
        }
    }
}
