/*
 * Drives the second player's character, who walks as a human, launches from runways as a bird, and
 * carries or is carried by the partner Man. Update runs one fixed sequence per frame: continue
 * points, bounding boxes and terrain collision, step and runway checks, gates and flight input. It
 * then applies physics with the current form's gravity unless she is carried or on a runway, and
 * finishes with sprites and timers. On a runway an arrow sweeps between the runway's angle limits;
 * holding A charges strength and releasing it launches her along the arrow. Carry and
 * continue-point state is written on both this object and man, so changes to it must be made on
 * both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Calrevel
{
    class Woman : Human
    {
        public List<BirdRunway> runways;
        public List<WomanGate> gates;
        public List<ContinuePoint> continuePoints;

        /// <summary>
        /// True while her side edges overlap a runway box; CheckInRunway recomputes it every frame.
        /// </summary>
        public bool inRunway;
        public Arrow arrow;
        public BirdRunway currentRunway;
        public PowerBar powerBar;
        public PowerBar flapBar;

        public float birdGravity;
        public float flapIncrement;
        /// <summary>
        /// Launch strength being charged. It grows by 0.01 each frame A is held and is reset only
        /// when a new runway pass starts.
        /// </summary>
        float mCurrentStrength;
        /// <summary>
        /// True until the first runway frame resets the arrow angle and strength. It is set again
        /// after a launch or cancel, so the next runway entry starts fresh.
        /// </summary>
        bool firstPass;
        /// <summary>
        /// Set while A is held on a runway; the arrow stops sweeping while it is true.
        /// </summary>
        bool charging;
        /// <summary>
        /// Direction of the arrow sweep: toward mThetaMax when true, toward mThetaMin when false.
        /// </summary>
        bool arrowGoUp;

        /// <summary>
        /// False while in bird form. It selects the gravity, the bounding box layout and the
        /// sprite.
        /// </summary>
        public bool human;
        public Man man;
        public float boostIncrement;
        /// <summary>
        /// Cooldown in milliseconds between boosts from the Man. A boost needs boostCountDown at or
        /// below zero.
        /// </summary>
        long boostTimeMax;
        long boostCountDown;
        public long birdCarryCount;

        /// <summary>
        /// Millisecond countdowns that keep the flap, to-bird and to-human animations showing in
        /// UpdateSprites until they run out.
        /// </summary>
        public long flapCount;
        public long toBirdCount;
        public long toHumanCount;

        public SoundEffect birdCorr;

        public bool bothInContinueZone;

        public Woman(Vector2 Pos, Texture2D spriteSheet, Arrow anArrow, PowerBar powBar, PowerBar flapB) 
            : base(Pos, spriteSheet)
        {
            powerBar = powBar;
            flapBar = flapB;
            playerIndex = PlayerIndex.Two;
            runways = new List<BirdRunway>();
            gates = new List<WomanGate>();
            continuePoints = new List<ContinuePoint>();
            inRunway = false;
            arrow = anArrow;
            // A runway at the origin, so currentRunway is never null before she first enters a
            // real one.
            currentRunway = new BirdRunway(Vector2.Zero, 0,0, true);
            mCurrentStrength = 0;
            firstPass = true;
            charging = false;
            arrowGoUp = true;
            human = true;
            birdGravity = 0.0006f;
            flapIncrement = 0.005f;
            boostIncrement = 0.015f;
            // The partner Man is constructed here and receives this Woman.
            man = new Man(Vector2.Zero, spriteSheet, this);
            boostTimeMax = 200;
            boostCountDown = 0;
            vibrationFX = new Vibrations(playerIndex);
            flapCount = 0;
            toBirdCount = 0;
            toHumanCount = 0;
            bothInContinueZone = false;
            birdCarryCount = 0;

        }
        public void Update(GameTime gameTime,float humanGravity, float birdGravity)
        {
            // Counts down in milliseconds from the 200 set at launch.
            if (birdCarryCount > 0) birdCarryCount -= gameTime.ElapsedGameTime.Milliseconds;
            acc = Vector2.Zero;
            CheckContinePoints();
            UpdatePosRect();
            // Bounding boxes are rebuilt before any collision or zone test, since every check
            // below reads edges.
            UpdateBoundingBoxes();
            UpdateCollisionInfo();
            handleMovingTerrain();
            CheckStepContact();
            HandleStepContact();
            CheckInRunway();
            CheckWomanGates();
            // Flight input runs only in bird form. It can also turn her human again when she is on
            // the ground outside a runway.
            if (!human) UpdateInFlightControls(gameTime);
            ResetCheck();
            // While carried, her position follows the Man instead of physics.
            if (beingCarried == false)
            {
                GoLeftRight(gameTime);
                // On a runway physics is skipped, so she holds still where CheckInRunway zeroed
                // her velocity.
                if ( !inRunway)
                {
                    if (human) UpdatePhysics(gameTime, humanGravity);
                    if (!human) UpdatePhysics(gameTime, birdGravity);
                }  
            }
            else
                UpdateCarried();
            // Runway aiming runs after the carry or physics step, so a launch sets the velocity
            // and position that next frame's physics starts from.
            if (inRunway)
                UpdateRunway();
            UpdateSprites(gameTime);
            UpdateAnimation(gameTime);
            if (boostCountDown > 0) boostCountDown -= gameTime.ElapsedGameTime.Milliseconds;
             cleanMovingTerrain();
            // Cleared after the flight controls have read it, so each frame starts without a human
            // collision.
            humanCollision = false;
            vibrationFX.Update(gameTime);
            // Saved last so next frame's collision check can tell a fresh landing from standing.
            prevGroundContact = groundContact;
        }

        /// <summary>
        /// On step contact while she carries the Man, the carry ends on both sides and the end
        /// sound plays.
        /// </summary>
        void HandleStepContact()
        {
            if (stepContact)
            {
                if (carryMode)
                {
                    if (man.beingCarried)
                    {
                        carryMode = false;
                        
                        carryEnded.Play((float)normalizedFXvol, 0.0f, 0.0f);
                        man.beingCarried = false;
                        man.carryMode = false;
                    }
                }
            }
        }
        void ResetCheck()
        {
            // Reacts only on the frame Back goes from up to down, and only once a continue point
            // has been activated. Both characters are reset together.
            if (gpState.IsButtonDown(Buttons.Back) && prevGPstate.IsButtonUp(Buttons.Back))
            {
                if (currentContinuePoint.mActivated)
                {
                    ResetToContinuePoint();
                    man.ResetToContinuePoint();
                    resetSound.Play((float)normalizedFXvol, 0.0f, 0.0f);
                }
            }
        }

        /// <summary>
        /// A continue point activates when any of her edges and any of the Man's edges touch its
        /// box and his X lies strictly within 500 of hers. For example, with her X at 800, his 1200
        /// passes and his 1300 does not. The first such point wins and the loop stops; the old
        /// point is deactivated on both characters, and the sound plays only if the point changed.
        /// </summary>
        void CheckContinePoints()
        {
            foreach (ContinuePoint point in continuePoints)
            {
                bool manInZone = false;
                bool womanInZone = false;
                foreach (BoundingBox edge in edges)
                {
                    BoundingBox Edge = (BoundingBox)edge;
                    if (Edge.Intersects(point.mBox))
                    {
                        womanInZone = true;
                    }
                }
                foreach (BoundingBox edge in man.edges)
                {
                    BoundingBox Edge = (BoundingBox)edge;
                    if (Edge.Intersects(point.mBox))
                    {
                        manInZone = true;
                    }
                }
                // Cleared for each point tested, so the flag ends true only when the loop broke on
                // a match. With no continue points it keeps its last value.
                bothInContinueZone = false;
                if (manInZone && womanInZone)
                {
                    if (man.pos.X < pos.X + 500 && man.pos.X > pos.X - 500)
                    {
                        currentContinuePoint.mActivated = false;
                        man.currentContinuePoint.mActivated = false;
                        if(currentContinuePoint != point)
                            contiuationPointFinal.Play((float)normalizedFXvol, 0.0f, 0.0f);
                        point.mActivated = true;
                        currentContinuePoint = point;
                        man.currentContinuePoint = point;
                        bothInContinueZone = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// While carried, her position is the Man's plus carryVector. The boost cooldown is held at
        /// its maximum, so no boost can fire until 200 ms after release.
        /// </summary>
        void UpdateCarried()
        {
            pos = man.pos + carryVector;
            boostCountDown = boostTimeMax;
            if (gpState.IsButtonDown(Buttons.A) && prevGPstate.IsButtonUp(Buttons.A))
            {
                carryMode = false;
                carryEnded.Play((float)normalizedFXvol, 0.0f, 0.0f);
                man.carryMode = false;
                beingCarried = false;
                // If the Man has stopped on a hook she takes his release velocity. Otherwise she
                // inherits his velocity and, when hanging below him, is lifted to his Y.
                if (man.hookFound && man.deadStop)
                    vel = man.GetReleaseVelocity();
                else
                {
                    vel = man.vel;
                    if (carryVector.Y > 0)
                    {
                        pos.Y = man.pos.Y;
                    }
                }
            }
        }

        void CheckWomanGates()
        {
            // Gates only affect bird form. Touching one turns her human, starts the 400 ms
            // to-human animation from frame 0 and drops the Man if she carries him. break leaves
            // only the edge loop, so a later gate can repeat the same assignments.
            if (!human)
            {
                foreach (WomanGate gate in gates)
                {
                    foreach (BoundingBox edge in edges)
                    {
                        BoundingBox Edge = (BoundingBox)edge;
                        if (gate.mBox.Intersects(Edge))
                        {
                            human = true;
                            toHumanCount = 400;
                            animationList[7].currentFrame = 0;
                            if (man.beingCarried)
                            {
                                man.beingCarried = false;
                                man.carryMode = false;
                                carryMode = false;
                               carryEnded.Play((float)normalizedFXvol, 0.0f, 0.0f);
                            }
                            break;
                        }
                    }
                }
            }
        }
        void UpdateRunway()
        {
            
            // The angle is wrapped at the start of each call, so a step below 0 made last frame
            // shows up here as a value just under 2π.
            arrow.UpdateTheta();
            arrow.UpdateRectangle();
            arrow.UpdateOrigin();
            // Forward-facing runways place the arrow at the bottom-right corner, 34 pixels up;
            // others place it at the top-left, 12 pixels down.
            if (currentRunway.forwardFacing)
            {
                arrow.mPosition = currentRunway.mBottomRight;
                arrow.mPosition.Y -= 34;
            }

            else
            {
                arrow.mPosition = currentRunway.mTopLeft;
                arrow.mPosition.Y += 12;
            }

            // On the first frame on this runway, the arrow starts at mThetaMin with zero strength.
            if (firstPass)
            {
                firstPass = false;
                arrow.mTheta = currentRunway.mThetaMin;
                mCurrentStrength = 0;
            }
            // The arrow sweeps 0.02 radians per frame only while not charging. On forward-facing
            // runways it moves toward mThetaMax by decreasing the angle; on others by increasing
            // it.
            if (!charging)
            {
                float mThetaIncrement = 0.02f;
                if (currentRunway.forwardFacing)
                {
                    if (arrowGoUp)
                    {
                        arrow.mTheta -= mThetaIncrement;
                        // A limit is compared only when the angle and the limit lie on the same
                        // side of π, so a sweep across the 0/2π seam is not cut short. With
                        // mThetaMax 5.5, an angle of 0.01 skips the test, wraps to about 6.26 next
                        // frame, and reverses once it falls below 5.5.
                        if (arrow.mTheta > Math.PI && currentRunway.mThetaMax > Math.PI
                            || arrow.mTheta < Math.PI && currentRunway.mThetaMax < Math.PI)
                        {
                            if (arrow.mTheta < currentRunway.mThetaMax)
                            {
                                arrowGoUp = false;
                            }
                        }
                    }
                    // When the first branch flips the direction, this branch runs in the same call
                    // and steps back by the same increment.
                    if (!arrowGoUp)
                    {
                        arrow.mTheta += mThetaIncrement;
                        if (arrow.mTheta > Math.PI && currentRunway.mThetaMin > Math.PI
                            || arrow.mTheta < Math.PI && currentRunway.mThetaMin < Math.PI)
                        {
                            if (arrow.mTheta > currentRunway.mThetaMin)
                            {
                                arrowGoUp = true;
                            }
                        }

                    }
                }
                else
                {
                    if (arrowGoUp)
                    {
                        arrow.mTheta += mThetaIncrement;
                        if (arrow.mTheta > Math.PI && currentRunway.mThetaMax > Math.PI
                            || arrow.mTheta < Math.PI && currentRunway.mThetaMax < Math.PI)
                        {
                            if (arrow.mTheta > currentRunway.mThetaMax)
                            {
                                arrowGoUp = false;
                            }
                        }
                    }
                    if (!arrowGoUp)
                    {
                        arrow.mTheta -= mThetaIncrement;
                        if (arrow.mTheta > Math.PI && currentRunway.mThetaMin > Math.PI
                            || arrow.mTheta < Math.PI && currentRunway.mThetaMin < Math.PI)
                        {
                            if (arrow.mTheta < currentRunway.mThetaMin)
                            {
                                arrowGoUp = true;
                            }
                        }

                    }
                }
            }

            // Charging is blocked while carried. Holding A adds 0.01 per frame up to
            // powerBar.mMaxStrength and mirrors the value on the bar.
            if (!beingCarried)
            {
                if (gpState.IsButtonDown(Buttons.A))
                {
                    charging = true;
                    if (mCurrentStrength < powerBar.mMaxStrength)
                    {
                        float mStrengthIncrement = 0.01f;
                        mCurrentStrength += mStrengthIncrement;
                        powerBar.mReleaseStrength = mCurrentStrength;
                        powerBar.UpdateRectangles();
                    }
                }
                // Releasing A after charging launches her in bird form with velocity strength ×
                // (cos θ, sin θ). Strength 0.5 at θ 5.5 gives about (0.35, −0.35).
                if (gpState.IsButtonUp(Buttons.A) && charging)
                {
                    charging = false;
                    human = false;
                    groundContact = false;
                    vel = new Vector2(mCurrentStrength * (float)Math.Cos(arrow.mTheta),
                        mCurrentStrength * (float)Math.Sin(arrow.mTheta));
                    // The launch position is measured from the runway's bottom-right corner, 58
                    // pixels up, then 10 pixels right for forward-facing runways or 150 left
                    // otherwise.
                    pos = currentRunway.mBottomRight;
                    pos.Y -= 34;
                    pos.Y -= 24;
                    if (currentRunway.forwardFacing)
                    {
                        pos.X += 10;
                    }

                    else
                        pos.X -= 150;
                    firstPass = true;
                    // A launch refills the flap bar, shows the to-bird animation for 525 ms from
                    // frame 0 and starts the 200 ms carry countdown.
                    flapBar.mReleaseStrength = flapBar.mMaxStrength;
                    birdCorr.Play((float)normalizedFXvol, 0.0f, 0.0f);
                    toBirdCount = 525;
                    animationList[5].currentFrame = 0;
                    birdCarryCount = 200;
                }
            }
            // Pressing B leaves the runway and moves her horizontally outside its box: 60 left of
            // its left edge, or 20 right of its right edge.
            if (gpState.IsButtonDown(Buttons.B) && prevGPstate.IsButtonUp(Buttons.B))
            {
                charging = false;
                firstPass = true;
                flapBar.mReleaseStrength = flapBar.mMaxStrength;
                inRunway = false;
                if (currentRunway.forwardFacing)
                    pos.X = currentRunway.mBox.Min.X - 60;
                else
                    pos.X = currentRunway.mBox.Max.X + 20;
            }
        }
        void UpdateInFlightControls(GameTime gameTime)
        {
            // Touching ground outside a runway turns her human; the flap and boost checks below
            // still run this frame.
            if (!inRunway)
            {
                if (groundContact)
                    human = true;
            }
            flapBar.UpdateRectangles();

            if (gpState.IsButtonDown(Buttons.A) && prevGPstate.IsButtonUp(Buttons.A))
            {
                // Each flap on a new A press costs 20 of the flap bar and reduces vel.Y by
                // flapIncrement. A bar at 60 allows three flaps until the next launch or runway
                // exit refills it.
                if (flapBar.mReleaseStrength >= 20)
                {
                    vel.Y -= flapIncrement;
                    flapBar.mReleaseStrength -= 20;
                    flapCount = 200;
                    animationList[6].currentFrame = 0;
                }
            }
            // A boost needs contact with the Man while he is preparing to boost, plus an expired
            // cooldown. It reduces vel.Y by boostIncrement, three times a flap, and restarts the
            // 200 ms cooldown.
            if (humanCollision)
            {
                if (man.preparingToBoost)
                {
                    if (boostCountDown <= 0)
                    {
                        vel.Y -= boostIncrement;
                        boostCountDown = boostTimeMax;
                        man.jumpingSound.Play((float)normalizedFXvol, -0.7f, 0.0f);
                    }
                }
            }
        }
        void UpdateSprites(GameTime gameTime)
        {
            // Later assignments override earlier ones, so the order sets priority: to-human over
            // to-bird over flap over run over fly over the ground or wall-slide base.
            if (groundContact)
                currentAnimation = 0;
            else
                currentAnimation = animationDict["wallslide"];
            if (!human)
                currentAnimation = animationDict["fly"];
            if (groundContact && Math.Abs(vel.X) > 0)
                currentAnimation = animationDict["run"];

            if (stepContact && Math.Abs(vel.X) > 0)
            {
                currentAnimation = animationDict["run"];
            }

            if (flapCount > 0)
            {
                currentAnimation = animationDict["flap"];
                flapCount -= gameTime.ElapsedGameTime.Milliseconds;
            }
            if (toBirdCount > 0)
            {
                toBirdCount -= gameTime.ElapsedGameTime.Milliseconds;
                currentAnimation = animationDict["toBird"];
            }
            if(toHumanCount > 0)
            {
                currentAnimation = animationDict["toHuman"];
                toHumanCount -= gameTime.ElapsedGameTime.Milliseconds;
            }

            // Facing follows the sign of vel.X; at zero the previous facing is kept.
            if (vel.X > 0)
            {
                spriteEffect = SpriteEffects.None;
            }
            if (vel.X < 0)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
            }
        }

        void CheckInRunway()
        {
            inRunway = false;
            foreach (BirdRunway runway in runways)
            {
                // Only the right and left edges are tested. The first runway touched becomes
                // current, and her velocity is zeroed on every frame she stays in it.
                if (edges[1].Intersects(runway.mBox) || edges[3].Intersects(runway.mBox))
                {
                    inRunway = true;
                    currentRunway = runway;
                    vel = Vector2.Zero;
                    break;
                }
            }
            // Entering a runway ends any carry on her side and clears the Man's carryMode.
            if (inRunway)
            {
                beingCarried = false;
                carryMode = false;
                man.carryMode = false;
            }
        }

        protected void UpdateCollisionInfo()
        {
            // Each terrain rectangle is tested against her four edges (0 top, 1 right, 2 bottom, 3
            // left), each matched to the opposite edge of the terrain. ResetColisionValues runs
            // before each rectangle.
            foreach (TerrainRectangle terrainRect in terrainRects)
            {
                ResetColisionValues();
                //Top Side //Most Common Collision
                if (edges[0].Intersects(terrainRect.edges[2]))
                {
                    intersecting[0] = true;
                    terrainRect.intersecting[2] = true;
                    vel.Y = vel.Y * -1.0f; //bounce down
                    pos.Y = terrainRect.edges[2].Max.Y; //Set pos OUTSIDE of block collideable area
                    topBottom = true;
                    vibrationFX.HeadHit();
                    hitCeiling.Play((float)normalizedFXvol, 0.3f, 0.0f);
                }
                //Right Side
                if (edges[1].Intersects(terrainRect.edges[3]))
                {
                    intersecting[1] = true;
                    terrainRect.intersecting[3] = true;
                    rightLeft = true;
                }
                //Bottom Side //Also Common
                if (edges[2].Intersects(terrainRect.edges[0]))
                {
                    intersecting[2] = true;
                    terrainRect.intersecting[0] = true;
                    bottomTop = true;
                    vel.Y = 0;
                    // Puts her feet on the block's top: her Y becomes the top minus her height.
                    pos.Y = terrainRect.edges[0].Min.Y - extents.Y;
                    groundContact = true;
                    // Landing in bird form while carrying the Man sets him down 30 pixels above
                    // her. The Man's beingCarried is cleared on any landing contact.
                    if (!human)
                    {
                        if (man.beingCarried)
                        {
                            man.carryMode = false;
                            carryMode = false;
                            carryEnded.Play((float)normalizedFXvol, 0.0f, 0.0f);
                            man.pos = pos;
                            man.pos.Y = pos.Y - 30;
                        }
                    }
                    man.beingCarried = false;
                    // The landing sound and vibration play only on the first frame of contact, as
                    // does the 400 ms to-human animation when she is a bird.
                    if (!prevGroundContact)
                    {
                        vibrationFX.GroundHit();
                        landing.Play((float)normalizedFXvol, 0.2f, 0.0f);
                        if (!human)
                        {
                            toHumanCount = 400;
                            animationList[7].currentFrame = 0;
                        }
                    }
                }
                //Left Side
                if (edges[3].Intersects(terrainRect.edges[1]))
                {
                    intersecting[3] = true;
                    terrainRect.intersecting[1] = true;
                    leftRight = true;
                }
                if (rightLeft || leftRight) //This if statement prevents bounce from top corner collision
                {
                    if (!bottomTop)
                    {
                        if (!topBottom)
                        {
                            // Side hits rebound at 90% speed, so 0.2 becomes −0.18. The rebound
                            // happens only when neither topBottom nor bottomTop is set.
                            vel.X = vel.X * -0.9f; //reverse speed
                            if (rightLeft)
                                pos.X = terrainRect.edges[3].Min.X - 48; //push outside collision radius
                            if (leftRight)
                                pos.X = terrainRect.edges[1].Max.X; //push outside collision radius
                            hitWall.Play((float)normalizedFXvol, 0.5f, 0.0f);
                            vibrationFX.GroundHit();
                        }
                    }

                }
            }
        }
        void UpdateBoundingBoxes()
        {
            // In human form the four 10-pixel strips along her edges are narrowed horizontally by
            // pinching; in bird form the pinching is applied vertically. With pos.X 100, extents.X
            // 48 and pinching 5, the human top strip spans X 105 to 143.
            if (human)
            {
                edges[0] = new BoundingBox(new Vector3(pos.X + pinching, pos.Y, 0),
                    new Vector3(pos.X + extents.X - pinching , pos.Y + 10, 0));
                edges[1] = new BoundingBox(new Vector3(pos.X + extents.X - 10 - pinching, pos.Y, 0),
                    new Vector3(pos.X + extents.X - pinching, pos.Y + extents.Y, 0));
                edges[2] = new BoundingBox(new Vector3(pos.X + pinching, pos.Y + extents.Y - 10, 0),
                    new Vector3(pos.X + extents.X - pinching, pos.Y + extents.Y, 0));
                edges[3] = new BoundingBox(new Vector3(pos.X + pinching, pos.Y, 0),
                    new Vector3(pos.X + 10 + pinching, pos.Y + extents.Y, 0));
            }
            else
            {
                edges[0] = new BoundingBox(new Vector3(pos.X, pos.Y + pinching, 0),
                    new Vector3(pos.X + extents.X, pos.Y + 10 + pinching, 0));
                edges[1] = new BoundingBox(new Vector3(pos.X + extents.X - 10, pos.Y + pinching, 0),
                    new Vector3(pos.X + extents.X, pos.Y + extents.Y - pinching, 0));
                edges[2] = new BoundingBox(new Vector3(pos.X, pos.Y + extents.Y - pinching - 10, 0),
                    new Vector3(pos.X + extents.X, pos.Y + extents.Y - pinching, 0));
                edges[3] = new BoundingBox(new Vector3(pos.X, pos.Y + pinching, 0),
                    new Vector3(pos.X + 10, pos.Y + extents.Y - pinching, 0));
            }

            // Debug rectangles copy each box with its coordinates truncated to integers.
            debugRectangles[0] = new Rectangle((int)edges[0].Min.X, (int)edges[0].Min.Y,
                (int)(edges[0].Max.X - edges[0].Min.X), (int)(edges[0].Max.Y - edges[0].Min.Y));
            debugRectangles[1] = new Rectangle((int)edges[1].Min.X, (int)edges[1].Min.Y,
                (int)(edges[1].Max.X - edges[1].Min.X), (int)(edges[1].Max.Y - edges[1].Min.Y));
            debugRectangles[2] = new Rectangle((int)edges[2].Min.X, (int)edges[2].Min.Y,
                (int)(edges[2].Max.X - edges[2].Min.X), (int)(edges[2].Max.Y - edges[2].Min.Y));
            debugRectangles[3] = new Rectangle((int)edges[3].Min.X, (int)edges[3].Min.Y,
                (int)(edges[3].Max.X - edges[3].Min.X), (int)(edges[3].Max.Y - edges[3].Min.Y));
        }

        public void ResetToContinuePoint()
        {
            vel = Vector2.Zero;
            // She reappears 60 left of and 70 above the point's bottom-right corner. A result with
            // X below 500 is replaced by the fixed spot (6000, 100).
            pos = currentContinuePoint.mBottomRight - new Vector2(60, 70);
            if (pos.X < 500)
                pos = new Vector2(6000, 100);
            vibrationFX.ContinuePoint();
            beingCarried = false; 
            carryMode = false;
        }
    }
}
