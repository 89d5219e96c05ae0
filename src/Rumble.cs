/*
 * Drives gamepad vibration for one effect at a time. Each Rumble_ method sets both motors to a
 * fixed strength and starts a countdown. Update must then be called every frame with the elapsed
 * seconds, and it turns the motors off once the countdown has run out. Starting a new effect while
 * one is running replaces its strength and time rather than adding to them. Pass the same
 * PlayerIndex to the trigger and to Update, because Update stops only the controller it is given.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

//we use the GamePad, GamePadState and Buttons classes which provide methods that enable the game to interact with the gamepad.


namespace PlatformHack
{ // class declaration
    public class Rumble
    {
        float rumbleTimer; //timer that stops the rumble from continuing too long (such as players bumping into walls
        bool enableRumble; //extra check that you want to rumble

        public Rumble()
        {
           
            enableRumble = false;
        }

        /// <summary>
        /// update (called once per frame)
        /// </summary>
        /// <param name="elapsed">elapsed time in the game (for animations)</param>
        /// <param name="playerIndex">index of the player sending the command</param>
        public void Update(float elapsed, PlayerIndex playerIndex)
        {
            // While disabled, Update does nothing, so vibration is switched off only at the end of
            // a timed effect.
            if (enableRumble)
            {

                //Updates the rumble timer. The Update method 
                //is called every frame – the gameTime.ElapsedGameTime value is the time that has passed since the previous call to Update. Subtract this 
                //value from the current rumbleTimer value. If rumbleTimer is less than or equal to zero, stop the gamepad rumbling 
                //(that is, call GamePad.SetVibration passing in 0.0f; to both the vibration motors).

                if (rumbleTimer > 0.0f)
                {
                    // The motors stop on the first frame after the timer reaches or passes zero.
                    // At 60 frames per second, a 0.15 s hit counts down over about nine frames
                    // before the frame that switches it off.
                    rumbleTimer -= elapsed;
                }
                else
                {
                    enableRumble = false;
                    rumbleTimer = 0.0f;
                    GamePad.SetVibration(playerIndex, 0.0f, 0.0f);
                }
            }
        }

        /// <summary>
        /// Players controller vibrates if it bumps into something (when getting hit)
        /// </summary>
        /// <param name="playerIndex">index of the players controller</param>
        public void Rumble_Hit(PlayerIndex playerIndex)
        {
            rumbleTimer = 0.15f;
            enableRumble = true;
            // Vibration starts immediately here; only the stop waits for Update.
            GamePad.SetVibration(playerIndex, 1.0f, 1.0f);
        }

        /// <summary>
        /// Players controller vibrates when the player is killed
        /// </summary>
        /// <param name="playerIndex">index of the players controller</param>
        public void Rumble_Killed(PlayerIndex playerIndex)
        {
            // The kill and boss-kill effects are longer but weaker than a hit: strength 0.75 for
            // 0.75 s, and strength 0.5 for 1.5 s.
            rumbleTimer = 0.75f;
            enableRumble = true;
            GamePad.SetVibration(playerIndex, 0.75f, 0.75f);
        }


        /// <summary>
        /// Players controller vibrates when a boss is killed
        /// </summary>
        /// <param name="playerIndex">index of the players controller</param>
        public void Rumble_BossKilled(PlayerIndex playerIndex)
        {
            rumbleTimer = 1.5f;
            enableRumble = true;
            GamePad.SetVibration(playerIndex, 0.5f, 0.5f);
        }


    }
}
