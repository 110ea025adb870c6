/*
 * Drives one gamepad's rumble. Each event method, if Active, starts both motors at a fixed
 * strength and sets a millisecond countdown (HeadHit 0.5 for 100, GroundHit 0.6 for 150,
 * ContinuePoint 0.7 for 250). Update counts down and stops the motors once the countdown reaches
 * zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Calrevel
{
    class Vibrations
    {
        long maxTime, countDown;
        PlayerIndex pIndex;

        bool m_active;
        public bool Active
        {
            get { return m_active; }
            set { m_active = value; }
        }
        public Vibrations(PlayerIndex pI)
        {
            m_active = true;
            countDown = 0;
            pIndex = pI;
        }
        public void HeadHit()
        {
            if (m_active)
            {
                GamePad.SetVibration(pIndex, .5f, .5f);
                countDown = 100;
            }
        }
        public void GroundHit()
        {
            if (m_active)
            {
                GamePad.SetVibration(pIndex, .6f, .6f);
                countDown = 150;
            }
        }
        public void ContinuePoint()
        {
            if (m_active)
            {
                GamePad.SetVibration(pIndex, .7f, .7f);
                countDown = 250;
            }
        }
        public void Update(GameTime gameTime)
        {
            if (countDown > 0)
            {
                countDown -= gameTime.ElapsedGameTime.Milliseconds;
            }
            // Once the countdown is at or below zero, this stops the motors on every call, even
            // when Active is false.
            if (countDown <= 0)
            {
                GamePad.SetVibration(pIndex, 0f, 0f);
            }
        }
    }
}
