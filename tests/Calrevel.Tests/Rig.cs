/*
 * Builds a man and a woman that can be stepped frame by frame without loading content or opening a
 * window. An uninitialised Game1 receives them, the shared switch list and their animations
 * through reflection, so the game's private methods can run against them. Both humans get one
 * shared silent sound and fixed movement values, and they hold the rig's own terrain and switch
 * lists. Anything a test adds to those lists is therefore seen on the next Step. Step repeats, for
 * each frame, the order that the existing comment on Step names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace Calrevel.Tests
{
    // The man and the woman joined as Game1.UpdateCore joins them, without content or a window.
    class Rig
    {
        /// <summary>
        /// Every Step passes this same GameTime, so each update sees 16 ms elapsed and a total time
        /// of zero.
        /// </summary>
        public static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));
        /// <summary>
        /// XNA takes this buffer as 16-bit PCM, so 1600 bytes at 16000 Hz mono is 800 samples, or
        /// 50 ms.
        /// </summary>
        static readonly SoundEffect silence = new SoundEffect(new byte[1600], 16000, AudioChannels.Mono);

        public Man man;
        public Woman woman;
        public List<TerrainRectangle> terrain = new List<TerrainRectangle>();
        public List<Switch> switches = new List<Switch>();
        /// <summary>
        /// No constructor runs, so every field stays at its default until Set fills it; only the
        /// game methods the rig calls are used on it.
        /// </summary>
        public Game1 game = (Game1)RuntimeHelpers.GetUninitializedObject(typeof(Game1));

        public Rig(Vector2 manPos, Vector2 womanPos)
        {
            woman = new Woman(womanPos, null, new Arrow(0, Color.White, null),
                new PowerBar(new Vector2(300, 664), 0.6f, 300, null), new PowerBar(new Vector2(700, 664), 100, 2, null));
            // Man's constructor takes the woman, so she has to be built first.
            man = new Man(manPos, null, woman);
            Set(game, "gameMan", man);
            Set(game, "gameWoman", woman);
            Set(game, "gameHumans", new List<Human> { man, woman });
            // This is the rig's own list instance, so switches a test adds later are visible to
            // SwitchCheck.
            Set(game, "gameSwitches", switches);
            Call(game, "setManAnimations");
            Call(game, "setWomanAnimation");
            foreach (Human h in new Human[] { man, woman })
            {
                // All sound fields get the one shared instance, so playing them needs no content.
                h.resetSound = h.hitCeiling = h.hitWall = h.landing = h.switchPressed = h.switchReleased = silence;
                h.contiuationPointFinal = h.carryEnded = silence;
                h.maxA = 0.005f;
                h.maxV = 0.23f;
                h.friction = 0.9f;
                // Both humans share the rig's list instances rather than copies.
                h.terrainRects = terrain;
                h.switchList = switches;
            }
            man.grapplingHookFinal = man.jumpingSound = man.carryInitiated = silence;
            woman.birdCorr = silence;
            man.jumpVel = 0.6f;
            man.k = 0.0001f;
            man.swingIncrement = 0.006f;
            man.ropeIncrement = 1.5f;
            woman.birdGravity = 0.0004f;
            woman.flapIncrement = 0.1f;
            woman.boostIncrement = 0.3f;
        }

        /// <summary>
        /// GetField with these flags finds no private field declared on a base type, and a misspelt
        /// name also returns null, so either case throws NullReferenceException.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        public static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// GetMethod throws AmbiguousMatchException if the name is overloaded; args are passed
        /// unchanged to Invoke.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        public static GamePadState Pad(params Buttons[] buttons)
        {
            // Pad(Buttons.A, Buttons.RightTrigger) gives a right trigger value of 1, and
            // Pad(Buttons.A) gives 0; sticks and the left trigger stay at rest.
            float rightTrigger = Array.IndexOf(buttons, Buttons.RightTrigger) >= 0 ? 1 : 0;
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0, rightTrigger, buttons);
        }

        // One frame as UpdateCore runs it: the pads, the switches, then the man and the woman.
        public void Step(GamePadState manPad, GamePadState womanPad, int frames = 1)
        {
            // The same pads are fed on every frame, so prevGPstate differs from gpState only on
            // the first iteration; later frames see a held button, not a new press.
            for (int i = 0; i < frames; i++)
            {
                man.prevGPstate = man.gpState;
                man.gpState = manPad;
                woman.prevGPstate = woman.gpState;
                woman.gpState = womanPad;
                foreach (TerrainRectangle t in terrain)
                {
                    // Intersection flags are cleared before any update so that only this frame's
                    // contacts set them.
                    for (int j = 0; j < t.intersecting.Count; j++)
                    {
                        t.intersecting[j] = false;
                    }
                }
                foreach (Switch s in switches)
                {
                    s.intersecting = false;
                }
                man.ResetValues();
                woman.ResetValues();
                Call(game, "SwitchCheck");
                man.Update(Frame, 0.0012f);
                // The woman reads the list the man's update has just produced.
                woman.hookSwitchList = man.hookSwitchList;
                woman.Update(Frame, 0.0012f, 0.0004f);
            }
        }
    }
}
