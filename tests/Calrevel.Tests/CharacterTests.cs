/*
 * Tests the characters' movement and the switches through Rig, which holds a man, a woman, terrain
 * and switches and advances them with Step. Step takes one GamePadState for each player, the first
 * pad steering the man and the second the woman, and runs once or a given number of times. Each
 * test builds its own Rig, lays terrain, drives the pads and then reads the figures' public
 * fields.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Calrevel.Tests
{
    public class CharacterTests
    {
        /// <summary>
        /// Used wherever a player holds nothing.
        /// </summary>
        static readonly GamePadState none = Rig.Pad();

        [Fact]
        public void ManLandsWalksJumpsAndIsStoppedByAWall()
        {
            // The man starts in the air at (100, 500), and the woman is kept out of the way at
            // (2000, 0). The floor's top is at 620, and the wall spans X 400 to 440.
            Rig rig = new Rig(new Vector2(100, 500), new Vector2(2000, 0));
            rig.terrain.Add(new CustomTerrain(new Vector2(0, 620), new Vector2(1000, 100), null));
            rig.terrain.Add(new CustomTerrain(new Vector2(400, 300), new Vector2(40, 320), null));

            // Thirty idle steps drop him onto the floor, where he rests at Y 572 to 573.
            rig.Step(none, none, 30);
            Assert.InRange(rig.man.pos.Y, 572, 573);
            Assert.True(rig.man.groundContact);

            rig.Step(Rig.Pad(Buttons.DPadRight), none, 20);
            Assert.True(rig.man.pos.X > 110);
            Assert.True(rig.man.vel.X > 0);

            // A is held for one step only to start the jump, then only the D-pad. After ten more
            // steps he is above his old height of 500.
            rig.Step(Rig.Pad(Buttons.DPadRight, Buttons.A), none);
            rig.Step(Rig.Pad(Buttons.DPadRight), none, 10);
            Assert.True(rig.man.pos.Y < 500);

            // Over 200 steps of pushing right, his furthest X must stay between 340 and 365, short
            // of the wall's face at 400. He ends back on the floor.
            float most = 0;
            for (int i = 0; i < 200; i++)
            {
                rig.Step(Rig.Pad(Buttons.DPadRight), none);
                most = System.Math.Max(most, rig.man.pos.X);
            }
            Assert.InRange(most, 340, 365);
            Assert.InRange(rig.man.pos.Y, 572, 573);
        }

        [Fact]
        public void StepLiftsTheManWhileHeWalksOverIt()
        {
            // The man starts resting on the floor. The step is 96 wide from X 200, with its top at
            // 600, and it goes into the man's own stepList rather than the terrain.
            Rig rig = new Rig(new Vector2(100, 572), new Vector2(2000, 0));
            rig.terrain.Add(new CustomTerrain(new Vector2(0, 620), new Vector2(1000, 100), null));
            Step step = new Step(new Vector2(200, 600), new Vector2(96, 20), null);
            rig.man.stepList.Add(step);

            // Once he is at X 220 he is over the step. Y 558 to 559 is about 14 above his floor
            // height, and both the man's stepContact and the step's active flag are set.
            while (rig.man.pos.X < 220)
            {
                rig.Step(Rig.Pad(Buttons.DPadRight), none);
            }
            Assert.InRange(rig.man.pos.Y, 558, 559);
            Assert.True(rig.man.stepContact && step.active);

            // Forty more steps carry him past the step's right end at 296, so he is back at 572
            // with stepContact cleared.
            rig.Step(Rig.Pad(Buttons.DPadRight), none, 40);
            Assert.True(rig.man.pos.X > 300);
            Assert.InRange(rig.man.pos.Y, 572, 573);
            Assert.False(rig.man.stepContact);
        }

        [Fact]
        public void HookCatchesSwingsAndFlingsTheMan()
        {
            // With no hook yet, the trigger finds nothing. From the start, the man's centre at
            // (400, 474) is about 173 from the hook at (480, 320): 80 squared plus 154 squared is
            // about 30116. That fits the 170 to 180 rope length checked below.
            Rig rig = new Rig(new Vector2(376, 450), new Vector2(2000, 0));
            rig.Step(Rig.Pad(Buttons.RightTrigger), none);
            Assert.False(rig.man.hookFound);
            rig.man.gameHooks.Add(new Vector2(480, 320));

            rig.Step(Rig.Pad(Buttons.RightTrigger), none, 10);
            Assert.True(rig.man.hookFound);
            Assert.True(rig.man.deadStop);

            // For 130 held steps his centre must stay 170 to 180 from the hook, and his X must
            // swing both below 400 and above 500.
            float least = rig.man.pos.X, most = rig.man.pos.X;
            for (int i = 0; i < 130; i++)
            {
                rig.Step(Rig.Pad(Buttons.RightTrigger), none);
                least = System.Math.Min(least, rig.man.pos.X);
                most = System.Math.Max(most, rig.man.pos.X);
                Assert.InRange(Vector2.Distance(rig.man.pos + new Vector2(24), new Vector2(480, 320)), 170, 180);
            }
            Assert.True(least < 400 && most > 500);

            // The release velocity is read while the trigger is still held. On the next step, with
            // it let go, the hook is dropped and his X velocity equals that value exactly.
            rig.Step(Rig.Pad(Buttons.RightTrigger), none, 20);
            Vector2 release = rig.man.GetReleaseVelocity();
            rig.Step(none, none);
            Assert.False(rig.man.hookFound);
            Assert.NotEqual(Vector2.Zero, release);
            Assert.Equal(release.X, rig.man.vel.X);
        }

        [Fact]
        public void WomanChargesOnARunwayFliesFlapsAndTurnsBackAtAGate()
        {
            // Here the man is parked at the origin and the woman starts on the floor at X 100. The
            // runway is at X 200.
            Rig rig = new Rig(new Vector2(0, 0), new Vector2(100, 572));
            rig.terrain.Add(new CustomTerrain(new Vector2(0, 620), new Vector2(3000, 100), null));
            BirdRunway runway = new BirdRunway(new Vector2(200, 572), 4.8, 6.0, true);
            rig.woman.runways = new List<BirdRunway> { runway };
            rig.woman.gates = new List<WomanGate> { new WomanGate(new Vector2(450, 0), new Vector2(500, 620)) };

            // Sixty steps right bring her onto the runway, where her velocity is zero.
            rig.Step(none, Rig.Pad(Buttons.DPadRight), 60);
            Assert.True(rig.woman.inRunway);
            Assert.Equal(Vector2.Zero, rig.woman.vel);

            // Holding A for 30 steps charges the power bar to about 0.3 while she is still human.
            // Letting go on the next step turns her into the bird and sends her up and right.
            rig.Step(none, Rig.Pad(Buttons.A), 30);
            Assert.InRange(rig.woman.powerBar.mReleaseStrength, 0.29f, 0.31f);
            Assert.True(rig.woman.human);

            rig.Step(none, none);
            Assert.False(rig.woman.human);
            Assert.True(rig.woman.vel.X > 0 && rig.woman.vel.Y < 0);

            // One A press in flight is a flap. It raises her upward speed by more than 0.09, sets
            // the flap bar to 80 and leaves the runway behind.
            float before = rig.woman.vel.Y;
            rig.Step(none, Rig.Pad(Buttons.A));
            Assert.True(rig.woman.vel.Y < before - 0.09f);
            Assert.Equal(80, rig.woman.flapBar.mReleaseStrength);
            Assert.False(rig.woman.inRunway);

            // She stays a bird until X 400, for at most 200 steps. Ten steps later, by the gate,
            // she is human again but still in the air.
            for (int i = 0; i < 200 && rig.woman.pos.X < 400; i++)
            {
                Assert.False(rig.woman.human);
                rig.Step(none, none);
            }
            rig.Step(none, none, 10);
            Assert.True(rig.woman.human);
            Assert.False(rig.woman.groundContact);
        }

        [Fact]
        public void SwitchMovesItsPlatformToItsEndAndBack()
        {
            Rig rig = new Rig(new Vector2(100, 572), new Vector2(2000, 0));
            rig.terrain.Add(new CustomTerrain(new Vector2(0, 620), new Vector2(1000, 100), null));
            Switch pad = new Switch(new Vector2(300, 596), null);
            SmallHorPlat platform = new SmallHorPlat(new Vector2(500, 300), null);
            pad.terrainList.Add(new MovingTerrain(new Vector2(600, 300), platform));
            rig.switches.Add(pad);

            // With the man away from the switch, the platform stays exactly at X 500.
            rig.Step(none, none, 10);
            Assert.Equal(500, platform.pos.X);

            // Placing the man at (290, 560) drops him onto the switch. Within 150 steps it is
            // pressed and the platform reaches X 600.
            rig.man.pos = new Vector2(290, 560);
            rig.Step(none, none, 150);
            Assert.True(pad.pressed);
            Assert.InRange(platform.pos.X, 599, 601);

            // Moving him off lets the switch go, and the platform returns to X 500.
            rig.man.pos = new Vector2(100, 572);
            rig.Step(none, none, 150);
            Assert.False(pad.pressed);
            Assert.InRange(platform.pos.X, 499, 501);
        }
    }
}
