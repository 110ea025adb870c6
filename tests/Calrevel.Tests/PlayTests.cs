/*
 * Tests play in the running game. Each test starts a trial game with ToPlay, places the man and
 * woman, runs frames and reads the game's private fields by name. They cover carrying, hook
 * switches, continue points and saving, the camera, the faery, the burnt forest, the boss fight
 * and ending, continuing from a save in the full game, and the debug keys. The game is shared with
 * MenuTests through the Game collection, so the one test that switches off trial mode restores it
 * in finally.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Calrevel.Tests
{
    [Collection("Game")]
    public class PlayTests
    {
        readonly GameSession session;

        public PlayTests(GameSession session)
        {
            this.session = session;
        }

        /// <summary>
        /// Puts both figures at one height, 572 by default, the resting height in the other tests.
        /// It zeroes both velocities so motion from earlier frames does not carry over.
        /// </summary>
        void Place(float manX, float womanX, float y = 572)
        {
            session.Man.pos = new Vector2(manX, y);
            session.Woman.pos = new Vector2(womanX, y);
            session.Man.vel = session.Woman.vel = Vector2.Zero;
        }

        [Fact]
        public void ManCarriesTheWomanAndDropsHer()
        {
            session.ToPlay();
            // The woman is placed 30 to the right of the man. LeftShoulder is held for one frame
            // only, because the same button later drops her.
            Place(200, 230);
            session.Frames(2);
            session.Hold(1, Buttons.LeftShoulder);
            session.Frames(1);
            session.Hold(1);
            Assert.True(session.Man.carryMode);
            Assert.True(session.Woman.beingCarried);

            // After ten frames walking right, her X equals the man's X plus carryVector.X exactly.
            session.Hold(1, Buttons.DPadRight);
            session.Frames(10);
            session.Hold(1);
            Assert.True(session.Man.pos.X > 210);
            Assert.Equal(session.Man.pos.X + session.Woman.carryVector.X, session.Woman.pos.X);

            // After 15 idle frames, another one-frame LeftShoulder puts her down.
            session.Frames(15);
            session.Hold(1, Buttons.LeftShoulder);
            session.Frames(1);
            session.Hold(1);
            Assert.False(session.Man.carryMode);
            Assert.False(session.Woman.beingCarried);
        }

        [Fact]
        public void HookSwitchMovesItsTerrainWhileTheRopeIsDrawn()
        {
            session.ToPlay();
            // The square is the first MovingTerrain of the first hook switch, which the man
            // reaches from X 1276.
            Place(1276, 1600);
            session.Frames(2);
            MovingTerrain square = session.Get<List<HookSwitch>>("gameHookSwitches")[0].mTerrainList[0];
            // Holding the trigger for 20 frames catches the hook and lifts the square above Y 450.
            // After letting go, it is back at about 460 within 80 frames.
            session.Hold(1, Buttons.RightTrigger);
            session.Frames(20);
            Assert.True(session.Man.hookFound);
            Assert.True(square.t.pos.Y < 450);

            session.Hold(1);
            session.Frames(80);
            Assert.False(session.Man.hookFound);
            Assert.InRange(square.t.pos.Y, 459, 461);
        }

        [Fact]
        public void ContinuePointActivatesSavesLoadsAheadAndTakesBothBack()
        {
            session.ToPlay();
            Place(1500, 1540);
            session.Frames(3);
            ContinuePoint point = session.Get<List<ContinuePoint>>("gameContinuePoints")[0];
            Assert.True(point.mActivated);
            Assert.Same(point, session.Man.currentContinuePoint);
            Assert.Equal(new[] { "1650", "620" }, File.ReadAllLines(GameSession.SaveFile));

            // From X 300, Back on pad 2 returns the man to about 1530 and the woman to about 1590,
            // which is 120 and 60 short of the saved 1650.
            Place(300, 400);
            session.Frames(2);
            session.Press(2, Buttons.Back);
            Assert.InRange(session.Man.pos.X, 1529, 1531);
            Assert.InRange(session.Woman.pos.X, 1589, 1591);

            // At Y 7100, below the level, one frame is enough to bring them back to the point as
            // well.
            Place(300, 400, 7100);
            session.Frames(1);
            Assert.InRange(session.Man.pos.X, 1529, 1531);
            Assert.InRange(session.Woman.pos.Y, 549, 573);

            // Near X 19200 a later point is reached: screenNumber becomes 15, greatestX becomes
            // 25600 and the file holds 19320.
            Place(19200, 19250);
            session.Frames(3);
            Assert.Equal(15, session.Get<int>("screenNumber"));
            Assert.Equal(25600, session.Get<float>("greatestX"));
            Assert.Equal(new[] { "19320", "620" }, File.ReadAllLines(GameSession.SaveFile));

            //the save device taken out: nothing is saved until another is chosen
            Rig.Call(session.game, "onDeviceDisconnected", null, new EasyStorage.SaveDeviceEventArgs());
            // Back at the first point it becomes current again, but the file keeps 19320.
            Place(1500, 1540);
            session.Frames(3);
            Assert.Same(point, session.Man.currentContinuePoint);
            Assert.Equal(new[] { "19320", "620" }, File.ReadAllLines(GameSession.SaveFile));
        }

        [Fact]
        public void CameraFollowsTheWomanPansAndLocks()
        {
            session.ToPlay();
            // With the woman at X 1000, ten frames take the camera past X 100.
            Place(900, 1000);
            session.Frames(10);
            float followed = session.Get<float>("cameraXpos");
            Assert.True(followed > 100);

            // Holding the right stick right for five frames sets stickSet and pans the camera at
            // least 15 further. Pressing the left trigger then lets go of the stick and locks the
            // camera.
            session.Hold(1, Buttons.RightThumbstickRight);
            session.Frames(5);
            Assert.True(session.Get<bool>("stickSet"));
            Assert.True(session.Get<float>("cameraXpos") >= followed + 15);

            session.Press(1, Buttons.LeftTrigger);
            Assert.True(session.Get<bool>("cameraLockout"));
        }

        [Fact]
        public void FaeryAppearsPastHerTriggerAndYReplays()
        {
            session.ToPlay();
            // The countdown is not running at first. Placing the pair at X 200 starts it at 5000
            // to 6000 and puts the faery's Y above -100.
            BirdFaery faery = session.Get<BirdFaery>("gameBirdFaery");
            Assert.True(faery.eventCountdown <= 0);
            Place(200, 250);
            session.Frames(2);
            Assert.InRange(faery.eventCountdown, 5000, 6000);
            Assert.True(faery.pos.Y > -100);

            // With the countdown cleared, Y on pad 2 starts it again.
            faery.eventCountdown = 0;
            session.Press(2, Buttons.Y);
            Assert.InRange(faery.eventCountdown, 5000, 6000);
        }

        [Fact]
        public void BurntForestBeginsPastX54000()
        {
            session.ToPlay();
            // At X 54050 the burnt-forest change runs: jumpVel becomes 0.4, and the first parallax
            // layer, the clouds and the active song switch to their burnt versions.
            Place(54050, 54100, 100);
            session.Frames(2);
            Assert.True(session.Get<bool>("firstParameterChange"));
            Assert.Equal(0.4f, session.Get<float>("jumpVel"));
            Assert.Same(session.Get<Texture2D>("burnedForest0"), session.Get<ParallaxScroller>("parallaxScroller").layerList[0].texture);
            Assert.Same(session.Get<Texture2D>("burntClouds"), session.Get<Texture2D>("clouds"));
            Assert.Same(session.Get<InGameMusic>("music").burntForestSongs[0], MediaPlayer.Queue.ActiveSong);
        }

        [Fact]
        public void BossFightThenEndingThenCredits()
        {
            session.ToPlay();
            // Near X 66900 the game enters the Boss state with the muffin at X 300.
            Place(66900, 66950, 100);
            session.Frames(3);
            Assert.Equal("Boss", session.State);
            Muffin muffin = session.Get<Muffin>("gameMuffin");
            TRex trex = session.Get<TRex>("gameTRex");
            Assert.Equal(300, muffin.pos.X);

            // The muffin comes down onto its ledge while the T-Rex walks to the far end, and the man jumps up beside it.
            for (int i = 0; i < 400 && trex.pos.X < 1050; i++)
            {
                session.Frames(1);
            }
            Assert.Equal(472, muffin.pos.Y);
            // With the muffin at rest at Y 472, the man is put at X 420 and the woman far right.
            // Holding left with A jumps him left until he reaches X 340, and he settles at Y 472
            // to 473.
            Place(420, 1200);
            session.Frames(2);
            session.Hold(1, Buttons.DPadLeft, Buttons.A);
            for (int i = 0; i < 60 && session.Man.pos.X > 340; i++)
            {
                session.Frames(1);
            }
            session.Hold(1);
            session.Frames(30);
            Assert.InRange(session.Man.pos.Y, 472, 473);

            // The T-Rex walks back under them both.
            for (int i = 0; i < 400 && trex.pos.X > 200; i++)
            {
                session.Frames(1);
            }
            // The T-Rex stops exactly at X 200 while the muffin stays put, still on boss screen 0.
            Assert.Equal(200, trex.pos.X);
            Assert.Equal(472, muffin.pos.Y);
            Assert.Equal(0, session.Get<int>("bossScreen"));

            // X pushes the muffin off the ledge into his way, and he eats it.
            session.Hold(1, Buttons.X);
            // Waits up to 100 frames for the muffin to leave Y 472, then releases X. The muffin is
            // by then past X 400, and the next loop waits up to 400 frames for boss screen 1.
            for (int i = 0; i < 100 && muffin.pos.Y == 472; i++)
            {
                session.Frames(1);
            }
            session.Hold(1);
            Assert.True(muffin.pos.X > 400);
            for (int i = 0; i < 400 && session.Get<int>("bossScreen") == 0; i++)
            {
                session.Frames(1);
            }
            Assert.Equal(1, session.Get<int>("bossScreen"));
            // Zeroing transitionCount means the screen change need not be waited out.
            session.Set("transitionCount", 0L);
            session.Frames(2);

            // Putting the man on the T-Rex sends him to X 130 and above Y 100.
            session.Man.pos = trex.pos;
            session.Frames(2);
            Assert.Equal(130, session.Man.pos.X);
            Assert.True(session.Man.pos.Y < 100);

            // On screens 2 and 3, putting the muffin on the T-Rex moves the fight on one screen.
            // After screen 3 the ending cutscene starts.
            for (int screen = 2; screen <= 3; screen++)
            {
                muffin.pos = trex.pos;
                session.Frames(2);
                Assert.Equal(screen, session.Get<int>("bossScreen"));
                session.Set("transitionCount", 0L);
                session.Frames(2);
            }
            Assert.Equal("Cutscene", session.State);

            // A cutsceneCount of 29990 ends the cutscene within two frames, and 19990 does the
            // same for the credits.
            session.Set("cutsceneCount", 29990L);
            session.Frames(2);
            Assert.Equal("Credits", session.State);
            session.Set("cutsceneCount", 19990L);
            session.Frames(2);
            Assert.Equal("Menus", session.State);
        }

        [Fact]
        public void ContinueStartsAtTheSavedPointInTheFullGame()
        {
            // The full game is on for this test only; finally puts trial mode back so the shared
            // game stays unpaid for later tests.
            try
            {
                Guide.IsTrialMode = false;
                // Restart deletes the save, so the file is written after it, in the two-line form
                // the continue points write.
                session.Restart();
                Directory.CreateDirectory(Path.GetDirectoryName(GameSession.SaveFile));
                File.WriteAllLines(GameSession.SaveFile, new[] { "24000", "620" });
                session.SelectPlayers();
                // With a save in the full game, item 0 is Continue. A starts play with the man
                // near 23910 and the woman near 23950, 90 and 50 short of 24000, and greatestX at
                // 25600.
                Assert.Equal("Continue", session.Get<List<MenuScreen>>("mainMenus")[0].items[0].optionText);

                session.Press(1, Buttons.A);
                Assert.Equal("Playing", session.State);
                Assert.Equal(25600, session.Get<float>("greatestX"));
                Assert.InRange(session.Man.pos.X, 23909, 23911);
                Assert.InRange(session.Woman.pos.X, 23949, 23951);
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void DebugKeysShowFiguresChangePhysicsJumpAndRestart()
        {
            session.ToPlay();
            // D turns on debug mode, P sets human gravity to 0.0013, and V moves the man to the
            // second continue point at about X 3840.
            session.Key(Keys.D);
            Assert.True(session.Get<bool>("debugMode"));
            Assert.StartsWith("Human Gravity:", session.Get<string>("humanGravString"));

            session.Key(Keys.P);
            Assert.Equal(0.0013f, session.Get<float>("humanGravity"), 6);

            session.Key(Keys.V);
            Assert.Same(session.Get<List<ContinuePoint>>("gameContinuePoints")[1], session.Man.currentContinuePoint);
            Assert.InRange(session.Man.pos.X, 3839, 3841);

            // R restarts the game into Initialising. Escape there asks to quit, and TakeExit
            // withdraws the request so the shared game keeps running.
            session.Key(Keys.R);
            Assert.Equal("Initialising", session.State);

            session.Key(Keys.Escape);
            Assert.True(session.TakeExit());
        }
    }
}
