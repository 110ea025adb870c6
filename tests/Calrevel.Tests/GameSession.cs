using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calrevel.Tests
{
    // The real game, started as Program.Main starts it (its stand-in pads attached), stepped a frame at a time.
    public class GameSession : IDisposable
    {
        public static readonly string saveFolder = Path.Combine(Path.GetTempPath(), "calrevel-tests-" + Environment.ProcessId);
        internal Game1 game;

        public GameSession()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saveFolder);
            game = new Game1();
            VirtualGamePads.Attach();
            game.RunOneFrame();
        }

        //the game stays until the test run ends: disposing it would close OpenAL for the tests that follow
        public void Dispose()
        {
            if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
        }

        public static string SaveFile
        {
            get { return Path.Combine(saveFolder, "The_Legend_Of_Calrevel_SaveContainer1", "The_Legend_Of_Calrevel_SaveGame1"); }
        }

        public T Get<T>(string field)
        {
            return (T)Rig.Get(game, field);
        }

        public void Set(string field, object value)
        {
            Rig.Set(game, field, value);
        }

        public string State
        {
            get { return Rig.Get(game, "gameState").ToString(); }
        }

        internal Man Man
        {
            get { return Get<Man>("gameMan"); }
        }

        internal Woman Woman
        {
            get { return Get<Woman>("gameWoman"); }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                game.RunOneFrame();
            }
        }

        // Whether the game has asked its platform to quit; the request is withdrawn so that the session goes on.
        public bool TakeExit()
        {
            object platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
            FieldInfo exiting = platform.GetType().GetField("_isExiting", BindingFlags.NonPublic | BindingFlags.Instance);
            bool asked = (int)exiting.GetValue(platform) > 0;
            exiting.SetValue(platform, 0);
            return asked;
        }

        public void Hold(int pad, params Buttons[] buttons)
        {
            VirtualGamePads.Hold(pad, buttons);
        }

        public void Press(int pad, params Buttons[] buttons)
        {
            Hold(pad, buttons);
            Frames(3);
            Hold(pad);
            Frames(3);
        }

        // A key held in the list that MonoGame's run loop fills from SDL's key events.
        public void Key(Keys key)
        {
            List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Add(key);
            Frames(1);
            keys.Remove(key);
            Frames(1);
        }

        // As the R key restarts it, then back to the title screen with no player chosen.
        public void Restart()
        {
            Hold(1);
            Hold(2);
            Rig.Call(game, "Initialize");
            Set("oneDone", false);
            if (File.Exists(SaveFile)) File.Delete(SaveFile);
        }

        public void ToMenu()
        {
            Restart();
            SelectPlayers();
        }

        public void SelectPlayers()
        {
            Set("initializationTime", 3000L);
            Frames(1);
            Press(1, Buttons.Start);
            Press(2, Buttons.Start);
        }

        // Starts the trial game and skips the intro.
        public void ToPlay()
        {
            ToMenu();
            Press(1, Buttons.A);
            Press(1, Buttons.B);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameSession>
    {
    }
}
