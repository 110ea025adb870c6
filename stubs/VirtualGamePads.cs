// Stand-in for the two Xbox 360 controllers: two SDL virtual game controllers, attached in the SDL library
// that MonoGame has loaded, which MonoGame's GamePad sees as PlayerIndex.One and Two. The players' hands come
// from standard input, one line at a time: a pad number and the Buttons names that it holds from then on,
// until that pad's next line ("1 Start", "2 A LeftThumbstickRight", "1" lets go of everything on pad 1).
// A thumbstick direction or a trigger puts its axis fully over. Rumble does nothing.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Calrevel
{
    static class VirtualGamePads
    {
        [DllImport("SDL2")]
        static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);
        [DllImport("SDL2")]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport("SDL2")]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport("SDL2")]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport("SDL2")]
        static extern void SDL_JoystickUpdate();

        //SDL's game controller buttons, in its order
        static readonly Buttons[] buttonOrder = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton,
            Buttons.Start, Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
        //the first four put axes 0 to 3 fully negative, the next four fully positive; then the triggers, axes 4 and 5
        static readonly Buttons[] axisButtons = { Buttons.LeftThumbstickLeft, Buttons.LeftThumbstickUp,
            Buttons.RightThumbstickLeft, Buttons.RightThumbstickUp, Buttons.LeftThumbstickRight, Buttons.LeftThumbstickDown,
            Buttons.RightThumbstickRight, Buttons.RightThumbstickDown, Buttons.LeftTrigger, Buttons.RightTrigger };
        static readonly IntPtr[] pads = new IntPtr[2];

        //called once the game is constructed (SDL is started by the Game constructor)
        public static void Attach()
        {
            IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            NativeLibrary.SetDllImportResolver(typeof(VirtualGamePads).Assembly, (name, assembly, path) => name == "SDL2" ? sdl : IntPtr.Zero);
            for (int i = 0; i < pads.Length; i++)
            {
                pads[i] = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, buttonOrder.Length, 0));
            }
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    Read(line);
                }
            });
            reader.IsBackground = true;
            reader.Start();
        }

        public static void Read(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int pad = 0;
            Buttons[] held = new Buttons[Math.Max(words.Length - 1, 0)];
            bool readable = words.Length > 0 && int.TryParse(words[0], out pad) && pad >= 1 && pad <= pads.Length;
            for (int i = 0; readable && i < held.Length; i++)
            {
                readable = Enum.TryParse(words[i + 1], out held[i]) && Enum.IsDefined(held[i]) && !char.IsDigit(words[i + 1][0]);
            }
            if (!readable)
            {
                Console.Error.WriteLine("pads: cannot read \"" + line + "\": a pad number (1 or 2) and Buttons names");
                return;
            }
            Hold(pad, held);
        }

        public static void Hold(int pad, params Buttons[] held)
        {
            IntPtr joystick = pads[pad - 1];
            for (int i = 0; i < buttonOrder.Length; i++)
            {
                SDL_JoystickSetVirtualButton(joystick, i, (byte)(Array.IndexOf(held, buttonOrder[i]) >= 0 ? 1 : 0));
            }
            //SDL maps the whole axis range onto a trigger's travel: the triggers rest at the axis' minimum
            for (int axis = 0; axis < 6; axis++)
            {
                SDL_JoystickSetVirtualAxis(joystick, axis, axis < 4 ? (short)0 : short.MinValue);
            }
            foreach (Buttons b in held)
            {
                int index = Array.IndexOf(axisButtons, b);
                if (index >= 0)
                {
                    SDL_JoystickSetVirtualAxis(joystick, index < 4 ? index : index - 4, index < 4 ? short.MinValue : short.MaxValue);
                }
            }
            SDL_JoystickUpdate();
        }
    }
}
