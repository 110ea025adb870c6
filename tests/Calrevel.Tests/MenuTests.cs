/*
 * Tests the title, options, credits, intro and in-game menus on the single game that GameSession
 * shares across the Game collection, so each test first resets it with ToMenu or ToPlay. Buttons
 * are pressed through the virtual pads. Results are read from the game's private fields by name
 * and from its gameState.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Calrevel.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameSession session;

        public MenuTests(GameSession session)
        {
            this.session = session;
        }

        /// <summary>
        /// Gets the items of the current screen: the field named by menus holds the list of
        /// screens, and the field named by screen holds the index into it.
        /// </summary>
        List<MenuItem> Items(string menus, string screen)
        {
            return session.Get<List<MenuScreen>>(menus)[session.Get<int>(screen)].items;
        }

        [Fact]
        public void MainMenuMovesBuysAndStartsTheTrialGame()
        {
            session.ToMenu();
            // In trial mode the list begins with Buy, and the cursor starts on item 1, Start Trial
            // Game.
            Assert.Equal(new[] { "Buy", "Start Trial Game", "Options", "Credits", "Exit" },
                Items("mainMenus", "currentMenuScreen").ConvertAll(m => m.optionText));
            Assert.Equal(1, session.Get<int>("currentMenuItem"));

            session.Press(1, Buttons.DPadDown);
            Assert.Equal(2, session.Get<int>("currentMenuItem"));
            Assert.True(Items("mainMenus", "currentMenuScreen")[2].selected);
            Assert.False(Items("mainMenus", "currentMenuScreen")[1].selected);

            session.Press(1, Buttons.DPadUp);
            session.Press(1, Buttons.DPadUp);
            // With nobody signed in, Buy shows a message box, which the stub writes to standard
            // output. The output is captured for that one press and restored in finally, so a
            // failing press cannot leave it redirected for later tests.
            TextWriter console = Console.Out;
            StringWriter shown = new StringWriter();
            Console.SetOut(shown);
            try
            {
                session.Press(1, Buttons.A);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("Cannot Purchase", shown.ToString());
            // After the message the game stays in the menus. One step down from Buy, A starts the
            // trial game.
            Assert.Equal("Menus", session.State);

            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.A);
            Assert.Equal("Playing", session.State);

            session.ToMenu();
            // First clears any earlier exit request. Three steps down from item 1 reach Exit at
            // index 4, and A then asks the platform to quit.
            Assert.False(session.TakeExit());
            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.A);
            Assert.True(session.TakeExit());
        }

        [Fact]
        public void OptionsChangeVolumeAndVibrationAndGoBack()
        {
            // One step down from item 1 reaches Options, and A opens screen 1.
            session.ToMenu();
            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.A);
            Assert.Equal(1, session.Get<int>("currentMenuScreen"));

            // One step down reaches music volume. The first right press sets it to 10, and a
            // second one leaves it at 10.
            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.DPadRight);
            Assert.Equal(10f, session.Get<float>("musicVolume"));
            session.Press(1, Buttons.DPadRight);
            Assert.Equal(10f, session.Get<float>("musicVolume"));

            // Two more downs reach vibration, and left turns the man's vibration effect off.
            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.DPadLeft);
            Assert.False(session.Man.vibrationFX.Active);

            session.Press(1, Buttons.B);
            Assert.Equal(0, session.Get<int>("currentMenuScreen"));
        }

        [Fact]
        public void CreditsRollThenTheMenuReturns()
        {
            // Two downs from item 1 reach Credits. The credits start above the top of the screen.
            session.ToMenu();
            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.A);
            Assert.Equal("Credits", session.State);
            Assert.True(session.Get<Vector2>("creditsPos").Y < 0);

            // Setting cutsceneCount to 19900 lets the credits run out within ten frames.
            session.Set("cutsceneCount", 19900L);
            session.Frames(10);
            Assert.Equal("Menus", session.State);
        }

        [Fact]
        public void IntroScrollsUntilBSkipsIt()
        {
            // A on Start Trial Game begins the intro: its countdown starts between 70000 and
            // 79999, and introVideoPlayed is still false. ToPlay uses the B that follows to skip
            // it.
            session.ToMenu();
            session.Press(1, Buttons.A);
            long countdown = session.Get<long>("introCountdown");
            Assert.InRange(countdown, 70000, 79999);
            Assert.False(session.Get<bool>("introVideoPlayed"));

            session.Press(1, Buttons.B);
            Assert.True(session.Get<bool>("introVideoPlayed"));
        }

        [Fact]
        public void InGameMenuExitsToTheMainMenu()
        {
            session.ToPlay();
            //Escape opens and closes the menu, and does not quit
            session.Key(Keys.Escape);
            Assert.True(session.Get<bool>("gameMenuMode"));
            session.Key(Keys.Escape);
            Assert.False(session.Get<bool>("gameMenuMode"));
            Assert.False(session.TakeExit());

            // Start on pad 1 also opens the in-game menu.
            session.Press(1, Buttons.Start);
            Assert.True(session.Get<bool>("gameMenuMode"));

            session.Press(1, Buttons.DPadDown);
            session.Press(1, Buttons.DPadDown);
            Assert.Equal("Exit to Main Menu", Items("gameMenus", "gameMenuScreen")[session.Get<int>("gameMenuItem")].optionText);
            //with the save device taken out, the menu still opens
            Rig.Call(session.game, "onDeviceDisconnected", null, new EasyStorage.SaveDeviceEventArgs());
            // The disconnect handler above is called directly with a null sender. A on Exit to
            // Main Menu then returns to the menus and closes the in-game menu.
            session.Press(1, Buttons.A);
            Assert.Equal("Menus", session.State);
            Assert.False(session.Get<bool>("gameMenuMode"));
        }
    }
}
