/*
 * Checks single game rules in isolation: animation frame order, the TRex's patrol and pause, the
 * music queue moving on, and the faery's timed events. Most tests build their object directly and
 * drive it with Elapsed, which sets only the elapsed time. The TRex test gets its animations
 * through the shared game, and the music test loads songs through the shared game's content.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Calrevel.Tests
{
    /// <summary>
    /// xUnit runs the tests in this collection one at a time and gives them the one GameSession
    /// through the constructor.
    /// </summary>
    [Collection("Game")]
    public class RulesTests
    {
        readonly GameSession session;

        public RulesTests(GameSession session)
        {
            this.session = session;
        }

        static GameTime Elapsed(int milliseconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        [Fact]
        public void AnimationLoopsThroughEveryFrameOrStopsAtTheLast()
        {
            Animation looping = new Animation();
            Animation forwards = new Animation();
            forwards.setForwards();
            foreach (Animation a in new[] { looping, forwards })
            {
                for (int i = 1; i <= 3; i++)
                {
                    a.rectList.Add(new Rectangle(10 * i, 0, 10, 10));
                    a.frameList.Add(i);
                }
            }

            List<int> seen = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                looping.update(Elapsed(250));
                forwards.update(Elapsed(250));
                seen.Add(looping.getRectangle().X);
            }
            // The first update already moves the looping animation to the second frame (20), and
            // the fourth wraps it back past the first to 20 again.
            Assert.Equal(new[] { 20, 30, 10, 20 }, seen);
            // After the same four updates the forwards animation holds its last frame instead of
            // wrapping.
            Assert.Equal(30, forwards.getRectangle().X);
        }

        [Fact]
        public void TRexPatrolsToAnEndRoarsWaitsAndTurns()
        {
            TRex trex = new TRex(new Vector2(900, 532), null);
            Rig.Set(session.game, "gameTRex", trex);
            Rig.Call(session.game, "setTRexAnimation");
            trex.Update(Elapsed(16));
            Assert.False(trex.roar);
            // The cap of 200 updates of 16 ms each stops the loop even if roar is never set.
            for (int i = 0; i < 200 && !trex.roar; i++)
            {
                trex.Update(Elapsed(16));
            }
            Assert.Equal(200, trex.pos.X);
            trex.Update(Elapsed(990));
            trex.Update(Elapsed(990));
            // 1980 ms in all leaves it standing, while a further 100 ms plus one frame sets it
            // moving again.
            Assert.Equal(200, trex.pos.X);
            trex.Update(Elapsed(100));
            trex.Update(Elapsed(16));
            Assert.True(trex.pos.X > 200);

            trex.Eat();
            float eaten = trex.pos.X;
            trex.Update(Elapsed(990));
            trex.Update(Elapsed(990));
            trex.Update(Elapsed(990));
            // After Eat, 2970 ms of updates leave its position unchanged.
            Assert.Equal(eaten, trex.pos.X);
        }

        [Fact]
        public void MusicTurnsToTheNextSongAndBackToTheFirst()
        {
            Song first = session.game.Content.Load<Song>("Music/ForestPlatform");
            Song second = session.game.Content.Load<Song>("Music/LevelTrack1");
            InGameMusic music = new InGameMusic();
            music.forestSongs.Add(first);
            music.forestSongs.Add(second);
            music.setForest();
            music.Update();
            Assert.Same(first, MediaPlayer.Queue.ActiveSong);

            // Going from the second song back to the first shows that the list wraps around.
            foreach (Song next in new[] { second, first })
            {
                //as if the song had played to within a second of its end
                Rig.Set(music, "dur", TimeSpan.FromMilliseconds(500));
                music.Update();
                music.Update();
                Assert.Same(next, MediaPlayer.Queue.ActiveSong);
            }
            // The session is shared, so playback is stopped to keep it out of later tests.
            MediaPlayer.Stop();
        }

        [Fact]
        public void FaeryEventsPlayOnceWhenBothHavePassedAndSheIsFree()
        {
            SoundEffect silence = new SoundEffect(new byte[1600], 16000, AudioChannels.Mono);
            BirdFaery faery = new BirdFaery(Vector2.Zero, null);
            FaeryEvent first = new FaeryEvent(100, silence, 999);
            FaeryEvent second = new FaeryEvent(200, silence, 999);
            faery.eventsList.AddRange(new[] { first, second });

            // The event at 100 needs both values past it; 90 is not, so nothing plays.
            faery.checkForEvent(150, 90);
            Assert.False(first.played);
            faery.checkForEvent(250, 250);
            Assert.True(first.played);
            Assert.False(second.played);
            // Playing one event starts the 999 countdown, which holds back the second event even
            // though both values passed it.
            Assert.Equal(999, faery.eventCountdown);

            faery.Update(Elapsed(999));
            faery.checkForEvent(250, 250);
            Assert.True(second.played);
            faery.Update(Elapsed(999));
            faery.checkForEvent(250, 250);
            // With no events left, the countdown is not restarted and stays at zero or below.
            Assert.True(faery.eventCountdown <= 0);
        }
    }
}
