/*
 * Drives the real game through GameSession from a restart: the warning giving way to the title,
 * choosing pads with Start, and reading level files. Tests step frames, press buttons on a given
 * pad, and read or write the game's private fields by name. The level test wipes data first and
 * then loads a second file on top of the first.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Calrevel.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        readonly GameSession session;

        public StartTests(GameSession session)
        {
            this.session = session;
        }

        [Fact]
        public void WarningThenTitleScreen()
        {
            session.Restart();
            // Two frames are run before the back buffer size is checked.
            session.Frames(2);
            Assert.Equal(1280, session.game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, session.game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.True(session.Get<bool>("drawWarning"));
            Assert.False(session.Get<bool>("drawTitle"));

            // The further 200 frames are enough for the warning to end and the first title image
            // to show.
            session.Frames(200);
            Assert.False(session.Get<bool>("drawWarning"));
            Assert.True(session.Get<bool>("drawTitle"));
            Assert.Same(session.Get<Texture2D>("titleScreen1"), session.Get<Texture2D>("titleScreen"));
            Assert.Equal("Initialising", session.State);
        }

        [Fact]
        public void StartOnEachPadChoosesTheManAndTheWoman()
        {
            session.Restart();
            // The value must be a long, because reflection's SetValue will not widen a boxed int
            // into a long field.
            session.Set("initializationTime", 3000L);
            session.Frames(1);
            session.Press(1, Buttons.Start);
            Assert.Same(session.Get<Texture2D>("titleScreen2"), session.Get<Texture2D>("titleScreen"));
            // One Start moves the title to its second image but does not leave Initialising.
            Assert.Equal("Initialising", session.State);

            session.Press(2, Buttons.Start);
            // The pad pressing Start first becomes the man's and the second becomes the woman's.
            Assert.Equal("Menus", session.State);
            Assert.Equal(PlayerIndex.One, session.Get<PlayerIndex>("manPlayerIndex"));
            Assert.Equal(PlayerIndex.Two, session.Get<PlayerIndex>("womanPlayerIndex"));
            Assert.True(session.Get<EasyStorage.IAsyncSaveDevice>("saveDevice").IsReady);
        }

        [Fact]
        public void LevelFilesHoldWhatTheySay()
        {
            session.Restart();
            // Clearing first means the counts and indexes below come from screen0.txt alone.
            Rig.Call(session.game, "wipeData");
            Rig.Call(session.game, "LoadLevelFromFile", "screen0.txt");

            List<TerrainRectangle> terrain = session.Get<List<TerrainRectangle>>("gameRectangles");
            Assert.Equal(new Vector2(300, 440), Assert.IsType<SmallHorPlat>(terrain[0]).pos);
            Assert.Equal(new Vector2(560, 450), Assert.IsType<SmallSquare>(terrain[1]).pos);
            Assert.Equal(new Vector2(2350, 300), Assert.IsType<SmallVertPlat>(terrain[2]).pos);
            Assert.Equal(new Vector2(2560, 100), Assert.IsType<CustomTerrain>(terrain[3]).extents);
            Assert.Equal(new Vector2(20, 620), terrain[4].extents);
            Assert.Equal(new Vector2(96, 20), session.Get<List<Step>>("gameSteps")[0].extents);
            Switch pad = Assert.Single(session.Get<List<Switch>>("gameSwitches"));
            Assert.Equal(new Vector2(860, 440), Assert.Single(pad.terrainList).mEndPos);
            Assert.Equal(new Vector2(760, 440), pad.terrainList[0].t.pos);
            HookSwitch hookSwitch = Assert.Single(session.Get<List<HookSwitch>>("gameHookSwitches"));
            Assert.IsType<SmallSquare>(Assert.Single(hookSwitch.mTerrainList).t);
            Assert.Equal(new List<Vector2> { new Vector2(1100, 420), new Vector2(1300, 420) }, session.Man.gameHooks);
            BirdRunway runway = Assert.Single(session.Get<List<BirdRunway>>("gameRunways"));
            // The angles are floats, so they are compared to six decimal places.
            Assert.Equal(4.8, runway.mThetaMax, 6);
            Assert.Equal(6.0, runway.mThetaMin, 6);
            Assert.True(runway.forwardFacing);
            Assert.Equal(new Vector2(1650, 620), Assert.Single(session.Get<List<ContinuePoint>>("gameContinuePoints")).mBottomRight);
            Assert.Equal(new Vector2(2100, 200), Assert.Single(session.Get<List<WomanGate>>("gameWomanGates")).mTopLeft);
            Assert.Equal(2560, session.Get<float>("greatestX"));

            Rig.Call(session.game, "LoadLevelFromFile", "boss0.txt");
            Assert.Equal(3840, session.Get<float>("greatestX"));
            // boss0.txt is loaded without a wipe, so its terrain is added after screen0's five
            // entries in the same list instance read earlier, giving nine in all.
            Assert.Equal(new Vector2(2560, 628), terrain[5].pos);
            Assert.Equal(new Vector2(2800, 520), terrain[8].pos);
            Assert.Equal(9, terrain.Count);
        }
    }
}
