/*
 * Bridges a gamepad to the native Android layer through PelvomexSDK_Android, in one of two modes
 * picked by PelvomexManager.isTouchMode. HIDKeyCode reads Unity joystick buttons, analog axes and
 * the hat. In touch mode it forwards each change to the SDK as a HID key or motion event.
 * Otherwise it records button edges in PelvomexManager.keyArray and prekeyArray, with false
 * meaning pressed, and stick values in stickx, sticky, stickrx and stickry. MouseUpdate and
 * StartStickSim4 then read that stored state to drive a virtual cursor, mouse clicks and four
 * directional codes, and MouseGUI draws the cursor. All state lives in static fields of
 * PelvomexManager, and the remaining methods pass feedback, pose and lifecycle calls straight to
 * the SDK.
 */
using System;
using UnityEngine;
using Pelvomex;

namespace Pelvomex
{
    /// <summary>
    /// Has no fields of its own; every method is static and works on PelvomexManager fields, so the
    /// methods share state only through that class.
    /// </summary>
    public class PelvomexManager_Android
    {
        /// <summary>
        /// Passes straight to the SDK with no checks and no change to PelvomexManager state.
        /// </summary>
        public static void onCreate()
        {
            PelvomexSDK_Android.onCreate();
        }

        /// <summary>
        /// Same pass-through pattern; nothing in this class records whether the sync has already
        /// run.
        /// </summary>
        public static void _syncFeedbackOnce()
        {
            PelvomexSDK_Android.syncFeedbackOnce();
        }

        /// <summary>
        /// Moves the virtual cursor with the right stick and turns L1 and R1 edges into left and
        /// right mouse events at the cursor position. The coordinates are never clamped here, so
        /// they can leave the screen. MouseGUI then stops drawing the cursor, but clicks are still
        /// sent with the off-screen values, cast to int.
        /// </summary>
        public static void MouseUpdate()
        {
            // A dead zone of 0.1 ignores small drift, and each call adds 20 times the stick value,
            // so speed depends on how often this runs. For example, stickrx = 0.5 moves x by 10
            // per call, while stickrx = 0.08 moves nothing. stickrx and stickry are only written
            // by HIDKeyCode outside touch mode.
            if (Math.Abs(PelvomexManager.stickrx) > 0.1)
                PelvomexManager.x += 20 * PelvomexManager.stickrx;

            if (Math.Abs(PelvomexManager.stickry) > 0.1)
                PelvomexManager.y += 20 * PelvomexManager.stickry;

            // Start or the right thumb button toggles the cursor, but only outside touch mode and
            // only when a cursor texture exists, matching the texture check MouseGUI makes before
            // drawing.
            if ((GetKeyDown("Start") || PelvomexManager.GetKeyDown(PelvomexManager.KEYCODE_BUTTON_THUMBR)) && !PelvomexManager.isTouchMode
                            && PelvomexManager.mouseTexture != null)
            {

                // Each toggle recentres the cursor, so showing it again starts from the middle of
                // the screen, not from where it was hidden. Screen.width / 2 is integer division,
                // so a width of 1081 gives 540.
                PelvomexManager.x = Screen.width / 2;
                PelvomexManager.y = Screen.height / 2;

                // Toggling flips the flag either way, so the same button both shows and hides the
                // cursor.
                PelvomexManager.isCursor = !PelvomexManager.isCursor;
            }


            // StartY runs after the toggle and asks GetKeyDown("Start") again. The KeyDownLock set
            // by the first query makes the second one return true as well, so a Start press that
            // completes the Start+Y combo can also toggle the cursor in the same call.
            StartY();
            // Touch mode forces the cursor off on every call, and that also blocks the L1 and R1
            // clicks below, since both need isCursor.
            if (PelvomexManager.isTouchMode)
            {
                PelvomexManager.isCursor = false;
            }
            // As with HIDKeyEvent in HIDKeyCode, 0 goes with the press and 1 with the release. The
            // else-if means that if both a press and a release are reported in one call, only the
            // press is sent.
            if (GetKeyDown("L1") && PelvomexManager.isCursor)
            {
                PelvomexSDK_Android.exeMouseLeft((int)PelvomexManager.x, (int)PelvomexManager.y, 0);
            }
            else if (GetKeyUp("L1") && PelvomexManager.isCursor)
            {
                PelvomexSDK_Android.exeMouseLeft((int)PelvomexManager.x, (int)PelvomexManager.y, 1);
            }

            // Right clicks carry no coordinates, only the same 0 press and 1 release flag, and are
            // gated by isCursor like the left button.
            if (GetKeyDown("R1") && PelvomexManager.isCursor)
            {
                PelvomexSDK_Android.exeMouseRight(0);
            }
            else if (GetKeyUp("R1") && PelvomexManager.isCursor)
            {
                PelvomexSDK_Android.exeMouseRight(1);
            }
        }

        /// <summary>
        /// Detects Start and Y together, whichever is pressed second, and starts the SDK touch
        /// simulation configuration when the combo is seen.
        /// </summary>
        static private void StartY()
        {
            // The Y state comes from PelvomexManager.GetKey, not from the local GetKey, so its
            // encoding is whatever that method defines.
            if ((GetKeyDown("Start") && PelvomexManager.GetKey(PelvomexManager.KEYCODE_BUTTON_Y))
                || (PelvomexManager.GetKeyDown(PelvomexManager.KEYCODE_BUTTON_Y) && GetKey("Start")))
                PelvomexManager.isStarty = true;

            // isStarty is consumed in the same call that sets it, so the flag never carries over
            // to the next call; the log line and startTouchSimConfig run once per detection.
            if (PelvomexManager.isStarty)
            {
                PelvomexManager.DLog("StartY Success");
                PelvomexManager.isStarty = false;
                PelvomexSDK_Android.startTouchSimConfig();
            }

            // Releasing either key also clears the flag.
            if (GetKeyUp("Start") || PelvomexManager.GetKeyUp(PelvomexManager.KEYCODE_BUTTON_Y))
                PelvomexManager.isStarty = false;
        }

        /// <summary>
        /// Passes one player's position and yaw, roll and pitch through in the same order; no range
        /// check or unit conversion happens here.
        /// </summary>
        public static void _SetPoseState(int feedback_player, float feedback_x,float feedback_y,float feedback_z,float feedback_yaw,float feedback_roll,float feedback_pitch)
        {
            PelvomexSDK_Android.syncPoseState(feedback_player, feedback_x, feedback_y,feedback_z,feedback_yaw,feedback_roll,feedback_pitch);
        }
        /// <summary>
        /// The single-strength form of the feedback event; the player, id and strength go to the
        /// SDK unchanged.
        /// </summary>
        public static void _StartEvent(int feedback_player, int feedback_id, float feedback_strength)
        {
            PelvomexSDK_Android.startFeedbackEvent(feedback_player, feedback_id, feedback_strength);
        }
        /// <summary>
        /// The axis overload hands the float array reference to the SDK as is, with no length check
        /// here.
        /// </summary>
        public static void _StartEvent(int feedback_player, int feedback_id, float[] feedback_axis, float feedback_strength)
        {
            PelvomexSDK_Android.startFeedbackEvent(feedback_player, feedback_id, feedback_axis, feedback_strength);
        }
        /// <summary>
        /// Scalar speed overload: one speed and one gspeed value per player, passed on unchanged.
        /// </summary>
        public static void _SetSpeed(int feedback_player, float feedback_speed, float feedback_gspeed)
        {
            PelvomexSDK_Android.setFeedbackSpeed(feedback_player, feedback_speed, feedback_gspeed);
        }
        /// <summary>
        /// Array speed overload; both arrays are passed on without length checks here.
        /// </summary>
        public static void _SetSpeed(int feedback_player, float[] feedback_speed, float[] feedback_gspeed)
        {
            PelvomexSDK_Android.setFeedbackSpeed(feedback_player, feedback_speed, feedback_gspeed);
        }
        /// <summary>
        /// Motors are addressed by player order and position; this class keeps no record of which
        /// motors are running.
        /// </summary>
        public static void _StopMotor(int feedback_playerOrder, int feedback_pos)
        {
            PelvomexSDK_Android.stopFeedbackMotor(feedback_playerOrder, feedback_pos);
        }
        /// <summary>
        /// The duration is a long passed through unchanged; any unit or limit is up to the SDK.
        /// </summary>
        public static void _StartMotor(int feedback_playerOrder, int feedback_pos, long feedback_duration)
        {
            PelvomexSDK_Android.startFeedbackMotor(feedback_playerOrder, feedback_pos, feedback_duration);
        }
        /// <summary>
        /// Ends the event with the given id for one player; nothing here checks that such an event
        /// was started.
        /// </summary>
        public static void _EndEvent(int feedback_player, int feedback_id)
        {
            PelvomexSDK_Android.endFeedbackEvent(feedback_player, feedback_id);
        }

        /// <summary>
        /// Reads Unity joystick buttons 0 to 11, then the analog axes and the hat, for the current
        /// frame. Any button edge or strong axis movement sets googleHID. In touch mode the first
        /// button edge found is sent to the SDK and the method returns at once, so later buttons,
        /// the axes and the hat are not read in that call. Outside touch mode each edge updates
        /// keyArray and keeps the previous value in prekeyArray, with false meaning pressed and
        /// true meaning released.
        /// </summary>
        public static void HIDKeyCode()
        {
            // Down and up for the same button are exclusive through else-if; Unity reports each
            // only in the frame the edge happens, so an edge not handled in that call is not seen
            // again.
            if (Input.GetKeyDown(KeyCode.JoystickButton0))
            {
                // Any button edge marks the input as coming from a HID gamepad, which later
                // enables the stick reading and the playerOrder update below.
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    // The payload is {action, key code, device name}: action 0 for a press, 1 for
                    // a release, and the first name Unity lists, whichever device produced the
                    // press.
                    object[] properties = {0, PelvomexManager.KEYCODE_BUTTON_A, Input.GetJoystickNames()[0]};

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    // This return skips every later button, the axes and the hat for this call, so
                    // at most one key event is sent per call in touch mode.
                    return;
                }
                else
                {
                    // prekeyArray takes the old value before keyArray is overwritten, so
                    // GetKeyDown and GetKeyUp can compare old with new; reversing the two lines
                    // would lose the old value.
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_A] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_A];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_A] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton0))
            {
                // A release follows the same path as a press, with action 1 instead of 0 in touch
                // mode and true instead of false in keyArray.
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_A, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_A] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_A];
                    // A release stores true, so keyArray reads true for a key that is up; GetKey,
                    // GetKeyDown and GetKeyUp all rely on this inverted encoding.
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_A] = true;
                }
            }

            // Buttons 1 to 9 repeat the same pattern, each mapped to its own PelvomexManager key
            // code.
            if (Input.GetKeyDown(KeyCode.JoystickButton1))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_B, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_B] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_B];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_B] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton1))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_B, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_B] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_B];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_B] = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_X, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_X] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_X];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_X] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton2))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_X, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_X] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_X];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_X] = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.JoystickButton3))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_Y, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_Y] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_Y];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_Y] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton3))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_Y, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_Y] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_Y];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_Y] = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.JoystickButton4))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_L1, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_L1] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_L1];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_L1] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton4))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_L1, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_L1] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_L1];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_L1] = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.JoystickButton5))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_R1, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_R1] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_R1];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_R1] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton5))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_R1, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_R1] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_R1];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_R1] = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.JoystickButton6))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_L2, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_L2] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_L2];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_L2] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton6))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_L2, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_L2] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_L2];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_L2] = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.JoystickButton7))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_R2, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_R2] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_R2];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_R2] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton7))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_R2, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_R2] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_R2];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_R2] = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.JoystickButton8))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_THUMBL, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_THUMBL] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_THUMBL];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_THUMBL] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton8))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_THUMBL, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_THUMBL] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_THUMBL];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_THUMBL] = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.JoystickButton9))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_THUMBR, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_THUMBR] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_THUMBR];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_THUMBR] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton9))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_THUMBR, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_THUMBR] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_THUMBR];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_THUMBR] = true;
                }
            }

            // Button 11 is checked before button 10. In touch mode, if SELECT and START change in
            // the same frame, SELECT is the one sent because of the early return.
            if (Input.GetKeyDown(KeyCode.JoystickButton11))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_SELECT, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_SELECT] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_SELECT];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_SELECT] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton11))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_SELECT, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_SELECT] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_SELECT];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_SELECT] = true;
                }
            }

            // Button 10 maps to START, the key that the Start queries in GetKeyDown, GetKeyUp and
            // GetKey read.
            if (Input.GetKeyDown(KeyCode.JoystickButton10))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 0, PelvomexManager.KEYCODE_BUTTON_START, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_START] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_START];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_START] = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.JoystickButton10))
            {
                PelvomexManager.googleHID = true;
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 1, PelvomexManager.KEYCODE_BUTTON_START, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDKeyEvent(properties);
                    return;
                }
                else
                {
                    PelvomexManager.prekeyArray[PelvomexManager.KEYCODE_BUTTON_START] = PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_START];
                    PelvomexManager.keyArray[PelvomexManager.KEYCODE_BUTTON_START] = true;
                }
            }

            // Axis movement is only tested while googleHID is still false. 0.3 is the threshold: a
            // resting stick at 0.1 does not count, but 0.35 on any one of the six axes sets the
            // flag.
            if(!PelvomexManager.googleHID)
            {
                if (Math.Abs(Input.GetAxis("X Axis")) > 0.3 || Math.Abs(Input.GetAxis("Y Axis")) > 0.3
                    || Math.Abs(Input.GetAxis("3RD Axis")) > 0.3 || Math.Abs(Input.GetAxis("4TH Axis")) > 0.3
                    || Math.Abs(Input.GetAxis("14TH Axis")) > 0.3 || Math.Abs(Input.GetAxis("15TH Axis")) > 0.3)
                {
                    PelvomexManager.googleHID = true;
                }
            }
            

            // Once googleHID is set, the four stick components are refreshed on every call, even
            // without a new button edge.
            if (PelvomexManager.googleHID)
            {
                // X is negated before storing, and so is Y below. axisvalue holds all four
                // components and is written in both modes, while stickx and sticky are written
                // only outside touch mode.
                PelvomexManager.axisvalue[0] = -Input.GetAxis("X Axis");
                if (!PelvomexManager.isTouchMode)
                {
                    PelvomexManager.stickx = -Input.GetAxis("X Axis");
                }
                else
                {
                    // In touch mode the whole axisvalue array is sent after each component is
                    // written, so one call sends it four times. The first send still holds
                    // components 1 to 3 from the previous call.
                    object[] properties = { 2, PelvomexManager.axisvalue, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDMotionEvent(properties);
                }

                // Same pattern for Y: the shared array is always updated, then either sticky is
                // set or the array is sent again.
                PelvomexManager.axisvalue[1] = -Input.GetAxis("Y Axis");
                if (!PelvomexManager.isTouchMode)
                {
                    PelvomexManager.sticky = -Input.GetAxis("Y Axis");
                }
                else
                {
                    object[] properties = { 2, PelvomexManager.axisvalue, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDMotionEvent(properties);
                }

                // Each right-stick component is the negated sum of two axes. For example, 3RD =
                // 0.4 with 14TH = 0.0 gives -0.4, and 3RD = 0.6 with 14TH = 0.6 gives -1.2, so the
                // result is not limited to the range from -1 to 1.
                PelvomexManager.axisvalue[2] = -Input.GetAxis("3RD Axis") - Input.GetAxis("14TH Axis");
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 2, PelvomexManager.axisvalue, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDMotionEvent(properties);
                }
                else
                {
                    // stickrx and stickry feed MouseUpdate's cursor movement; a sum beyond 1 makes
                    // the cursor move faster than 20 per call.
                    PelvomexManager.stickrx = -Input.GetAxis("3RD Axis") - Input.GetAxis("14TH Axis");
                }

                // Vertical right-stick component, built like axisvalue[2] from 4TH and 15TH; the
                // touch and non-touch branches are ordered the other way round from the X and Y
                // blocks, with the same effect.
                PelvomexManager.axisvalue[3] = -Input.GetAxis("4TH Axis") - Input.GetAxis("15TH Axis");
                if (PelvomexManager.isTouchMode)
                {
                    object[] properties = { 2, PelvomexManager.axisvalue, Input.GetJoystickNames()[0] };

                    PelvomexSDK_Android.HIDMotionEvent(properties);
                }
                else
                {
                    PelvomexManager.stickry = -Input.GetAxis("4TH Axis") - Input.GetAxis("15TH Axis");
                }
            }
            

            // The hat is turned into key presses. A reading below -0.5 presses code 22, and
            // returning to the range (-0.5, 0] releases it. hatDirectionHeld remembers the pressed
            // state, so each press and release is reported once.
            if (Input.GetAxis("5TH Axis") < -0.5f)
            {
                // hatDirectionHeld makes the press fire only on the first call past the threshold;
                // later calls with the axis still below -0.5 change nothing.
                if (!PelvomexManager.hatDirectionHeld[0])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 0, 22, Input.GetJoystickNames()[0] };

                        PelvomexSDK_Android.HIDKeyEvent(properties);
                        PelvomexManager.hatDirectionHeld[0] = true;
                        // Returning here skips the other hat directions and the playerOrder update
                        // for this call.
                        return;
                    }
                    else
                    {
                        // Outside touch mode the hat writes keyArray entries 22, 21, 20 and 19
                        // with the same false-pressed, true-released encoding as the buttons.
                        PelvomexManager.prekeyArray[22] = PelvomexManager.keyArray[22];
                        PelvomexManager.keyArray[22] = false;
                        PelvomexManager.hatDirectionHeld[0] = true;
                    }
                    
                }
            }
            else if(Input.GetAxis("5TH Axis") > -0.5 && Input.GetAxis("5TH Axis") <= 0)
            {
                // The release only fires if this direction was recorded as pressed, so a hat
                // resting near 0 sends nothing.
                if (PelvomexManager.hatDirectionHeld[0])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 1, 22, Input.GetJoystickNames()[0] };

                        PelvomexSDK_Android.HIDKeyEvent(properties);
                        PelvomexManager.hatDirectionHeld[0] = false;
                        return;
                    }
                    else
                    {
                        // The non-touch release stores the old value first and then true, keeping
                        // the prekeyArray/keyArray order that the edge queries need.
                        PelvomexManager.prekeyArray[22] = PelvomexManager.keyArray[22];
                        PelvomexManager.keyArray[22] = true;
                        PelvomexManager.hatDirectionHeld[0] = false;
                    }
                }
            }

            // The positive side of the same axis uses code 21 and hatDirectionHeld[1]. Its release
            // range is [0, 0.5), so an exact 0 reading can release both sides in one frame.
            if (Input.GetAxis("5TH Axis") > 0.5f)
            {
                if (!PelvomexManager.hatDirectionHeld[1])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 0, 21, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.hatDirectionHeld[1] = true;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[21] = PelvomexManager.keyArray[21];
                        PelvomexManager.keyArray[21] = false;
                        PelvomexManager.hatDirectionHeld[1] = true;
                    }
                }
            }
            else if (Input.GetAxis("5TH Axis") < 0.5 && Input.GetAxis("5TH Axis") >= 0)
            {
                // A reading of exactly 0.5 matches neither branch of this side, so the pressed
                // state is kept until the axis drops below 0.5.
                if (PelvomexManager.hatDirectionHeld[1])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 1, 21, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.hatDirectionHeld[1] = false;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[21] = PelvomexManager.keyArray[21];
                        PelvomexManager.keyArray[21] = true;
                        PelvomexManager.hatDirectionHeld[1] = false;
                    }
                }
            }

            // The same scheme on the 6TH axis: below -0.5 drives code 20 (hatDirectionHeld[2]), and
            // above 0.5 drives code 19 (hatDirectionHeld[3]).
            if (Input.GetAxis("6TH Axis") < -0.5f)
            {
                if (!PelvomexManager.hatDirectionHeld[2])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 0, 20, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.hatDirectionHeld[2] = true;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[20] = PelvomexManager.keyArray[20];
                        PelvomexManager.keyArray[20] = false;
                        PelvomexManager.hatDirectionHeld[2] = true;
                    }
                }
            }
            else if (Input.GetAxis("6TH Axis") > -0.5 && Input.GetAxis("6TH Axis") <= 0)
            {
                // The 6TH-axis releases use the same ranges as the 5TH, so an exact 0 releases
                // codes 20 and 19 in the same call when both were held outside touch mode.
                if (PelvomexManager.hatDirectionHeld[2])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 1, 20, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.hatDirectionHeld[2] = false;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[20] = PelvomexManager.keyArray[20];
                        PelvomexManager.keyArray[20] = true;
                        PelvomexManager.hatDirectionHeld[2] = false;
                    }
                }
            }

            if (Input.GetAxis("6TH Axis") > 0.5f)
            {
                if (!PelvomexManager.hatDirectionHeld[3])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 0, 19, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.hatDirectionHeld[3] = true;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[19] = PelvomexManager.keyArray[19];
                        PelvomexManager.keyArray[19] = false;
                        PelvomexManager.hatDirectionHeld[3] = true;
                    }
                }
            }
            else if (Input.GetAxis("6TH Axis") < 0.5 && Input.GetAxis("6TH Axis") >= 0)
            {
                if (PelvomexManager.hatDirectionHeld[3])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 1, 19, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.hatDirectionHeld[3] = false;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[19] = PelvomexManager.keyArray[19];
                        PelvomexManager.keyArray[19] = true;
                        PelvomexManager.hatDirectionHeld[3] = false;
                    }
                }
            }

            // Reached only when no touch-mode event has returned earlier, so a call that sends a
            // HID key event leaves playerOrder unchanged.
            if (PelvomexManager.googleHID)
            {
                PelvomexManager.playerOrder = 1;
            }
            
        }

        /// <summary>
        /// Toggles between the two SDK lifecycle calls. When isPause is true the SDK gets onPause
        /// and the flag becomes false; when it is false the SDK gets onResume and the flag becomes
        /// true. Starting from false, the first call therefore resumes.
        /// </summary>
        public static void Pause()
        {
            if(PelvomexManager.isPause)
                PelvomexSDK_Android.onPause();
            else
                PelvomexSDK_Android.onResume();

            // The flag is flipped after the SDK call, so it always records the opposite of the
            // call just made.
            PelvomexManager.isPause = !PelvomexManager.isPause;
        }

        /// <summary>
        /// Hands process termination to the SDK; no PelvomexManager state is reset first.
        /// </summary>
        public static void Quit()
        {
            PelvomexSDK_Android.onKillProcess();
        }

        /// <summary>
        /// Turns the left stick into four one-shot directional codes, like the hat in HIDKeyCode:
        /// negative stickx uses 21, positive stickx 22, negative sticky 19 and positive sticky 20.
        /// stickx and sticky hold negated axis values, so stickx below -0.5 means the raw X Axis is
        /// above 0.5. sticksim_dir4 records which directions are pressed. In touch mode HIDKeyCode
        /// stops updating stickx and sticky, so this reads the values they last held.
        /// </summary>
        public static void StartStickSim4()
        {
            // SetStickSim4(false) sets this lock, which makes the whole method return without
            // reading the stick.
            if(PelvomexManager.StickSimLock)
                return;

            // The dominance test compares abs(stickx) with abs(sticky), so only the axis pushed
            // further may act. For example, stickx = -0.7 fails against both sticky = 0.8 and -0.8.
            if (PelvomexManager.stickx < -0.5 && Math.Abs(PelvomexManager.stickx) >= Math.Abs(PelvomexManager.sticky))
            {
                // sticksim_dir4[0] makes the press fire once; staying past -0.5 on later calls
                // changes nothing.
                if (!PelvomexManager.sticksim_dir4[0])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 0, 21, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.sticksim_dir4[0] = true;
                        return;
                    }
                    else
                    {
                        // Outside touch mode the stick writes the same keyArray slots as the hat,
                        // so the hat and the stick share keys 19 to 22 and their prekeyArray
                        // history.
                        PelvomexManager.prekeyArray[21] = PelvomexManager.keyArray[21];
                        PelvomexManager.keyArray[21] = false;
                        PelvomexManager.sticksim_dir4[0] = true;
                    }
                }
            }
            else if (PelvomexManager.stickx > -0.5 && PelvomexManager.stickx <= 0 && Math.Abs(PelvomexManager.stickx) >= Math.Abs(PelvomexManager.sticky))
            {
                if (PelvomexManager.sticksim_dir4[0])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 1, 21, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.sticksim_dir4[0] = false;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[21] = PelvomexManager.keyArray[21];
                        PelvomexManager.keyArray[21] = true;
                        PelvomexManager.sticksim_dir4[0] = false;
                    }
                }
            }

            // A release also needs the axis to dominate. If sticky takes over first, for example
            // stickx = 0.3 with sticky = 0.6, neither branch for this direction matches and code
            // 22 stays pressed until x dominates again.
            if (PelvomexManager.stickx > 0.5 && Math.Abs(PelvomexManager.stickx) >= Math.Abs(PelvomexManager.sticky))
            {
                if (!PelvomexManager.sticksim_dir4[1])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 0, 22, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.sticksim_dir4[1] = true;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[22] = PelvomexManager.keyArray[22];
                        PelvomexManager.keyArray[22] = false;
                        PelvomexManager.sticksim_dir4[1] = true;
                    }
                }
            }
            else if (PelvomexManager.stickx < 0.5 && PelvomexManager.stickx >= 0 && Math.Abs(PelvomexManager.stickx) >= Math.Abs(PelvomexManager.sticky))
            {
                // The release range [0, 0.5) includes 0, so a centred stick with sticky also at 0
                // releases this direction and, in the block above, the negative one too.
                if (PelvomexManager.sticksim_dir4[1])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 1, 22, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.sticksim_dir4[1] = false;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[22] = PelvomexManager.keyArray[22];
                        PelvomexManager.keyArray[22] = true;
                        PelvomexManager.sticksim_dir4[1] = false;
                    }
                }
            }

            // With equal magnitudes, such as stickx = -0.6 and sticky = -0.6, both the x test and
            // this y test pass, so two directions can be pressed together. In touch mode the
            // return after the first send leaves this one for a later call.
            if (PelvomexManager.sticky < -0.5 && Math.Abs(PelvomexManager.sticky) >= Math.Abs(PelvomexManager.stickx))
            {
                if (!PelvomexManager.sticksim_dir4[2])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 0, 19, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.sticksim_dir4[2] = true;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[19] = PelvomexManager.keyArray[19];
                        PelvomexManager.keyArray[19] = false;
                        PelvomexManager.sticksim_dir4[2] = true;
                    }
                }
            }
            else if (PelvomexManager.sticky > -0.5 && PelvomexManager.sticky <= 0 && Math.Abs(PelvomexManager.sticky) >= Math.Abs(PelvomexManager.stickx))
            {
                // The release for code 19 needs sticky in (-0.5, 0] and at least as large in
                // magnitude as stickx, the same rule as for the x directions.
                if (PelvomexManager.sticksim_dir4[2])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 1, 19, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.sticksim_dir4[2] = false;
                        return;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[19] = PelvomexManager.keyArray[19];
                        PelvomexManager.keyArray[19] = true;
                        PelvomexManager.sticksim_dir4[2] = false;
                    }
                }
            }

            // This last direction has no return after sending, since nothing else in the method
            // follows it.
            if (PelvomexManager.sticky > 0.5 && Math.Abs(PelvomexManager.sticky) >= Math.Abs(PelvomexManager.stickx))
            {
                if (!PelvomexManager.sticksim_dir4[3])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 0, 20, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.sticksim_dir4[3] = true;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[20] = PelvomexManager.keyArray[20];
                        PelvomexManager.keyArray[20] = false;
                        PelvomexManager.sticksim_dir4[3] = true;
                    }
                }
            }
            else if (PelvomexManager.sticky < 0.5 && PelvomexManager.sticky >= 0 && Math.Abs(PelvomexManager.sticky) >= Math.Abs(PelvomexManager.stickx))
            {
                if (PelvomexManager.sticksim_dir4[3])
                {
                    if (PelvomexManager.isTouchMode)
                    {
                        object[] properties = { 1, 20, Input.GetJoystickNames()[0] };
                        PelvomexSDK_Android.HIDKeyEvent(properties);

                        PelvomexManager.sticksim_dir4[3] = false;
                    }
                    else
                    {
                        PelvomexManager.prekeyArray[20] = PelvomexManager.keyArray[20];
                        PelvomexManager.keyArray[20] = true;
                        PelvomexManager.sticksim_dir4[3] = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the SDK's connection state directly; nothing here caches it.
        /// </summary>
        public static bool _IsDeviceConnected()
        {
            return PelvomexSDK_Android.isDeviceConnected();
        }

        /// <summary>
        /// Maps a button name to a PelvomexManager key code. Any other string leaves key at 0, so
        /// index 0 of the arrays is read.
        /// </summary>
        static private bool GetKeyDown(string strKey)
        {
            int key = 0;
            if (strKey.Equals("Start"))
                key = PelvomexManager.KEYCODE_BUTTON_START;
            else if (strKey.Equals("L1")) 
                key = PelvomexManager.KEYCODE_BUTTON_L1;
            else if (strKey.Equals("R1")) 
                key = PelvomexManager.KEYCODE_BUTTON_R1;

            // Once KeyDownLock[key] is set, this returns true without looking at the arrays; this
            // method only sets the lock.
            if (PelvomexManager.KeyDownLock[key])
                return true;

            // A press is prekeyArray true, meaning the key was up, followed by keyArray false,
            // meaning it is now down. Resetting prekeyArray to false stops the same transition
            // from matching again through the arrays.
            if (PelvomexManager.prekeyArray[key] && !PelvomexManager.keyArray[key])
            {
                PelvomexManager.KeyDownLock[key] = true;
                PelvomexManager.prekeyArray[key] = false;
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Mirror of GetKeyDown for releases: prekeyArray false with keyArray true means the key
        /// went from down to up, and KeyUpLock[key] keeps the result true once it is set.
        /// </summary>
        static private bool GetKeyUp(string strKey)
        {
            int  key = 0;
            if (strKey.Equals("Start"))
            {
                key = PelvomexManager.KEYCODE_BUTTON_START;
            }
            else if (strKey.Equals("L1"))
            {
                key = PelvomexManager.KEYCODE_BUTTON_L1;
            }
            else if (strKey.Equals("R1"))
            {
                key = PelvomexManager.KEYCODE_BUTTON_R1;
            }

            if (PelvomexManager.KeyUpLock[key])
                return true;

            // Setting prekeyArray to true after a match records the release, so the next
            // GetKeyDown for this key sees a released previous state.
            if (!PelvomexManager.prekeyArray[key] && PelvomexManager.keyArray[key])
            {
                PelvomexManager.KeyUpLock[key] = true;
                PelvomexManager.prekeyArray[key] = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reports a held key. Under the inverted encoding a false entry means down, so this
        /// returns true while the key is pressed. An unknown name checks index 0.
        /// </summary>
        static private bool GetKey(string strKey)
        {
            int  key = 0;
            if (strKey.Equals("Start"))
                key = PelvomexManager.KEYCODE_BUTTON_START;
            else if (strKey.Equals("L1"))
                key = PelvomexManager.KEYCODE_BUTTON_L1;
            else if (strKey.Equals("R1"))
                key = PelvomexManager.KEYCODE_BUTTON_R1;
                
            if(!PelvomexManager.keyArray[key])
                return true;

            return false;
        }

        /// <summary>
        /// Draws the cursor texture at its native size with its top-left corner at (x, y). The
        /// bounds check is inclusive, so x = Screen.width still draws, with the texture entirely
        /// past the right edge.
        /// </summary>
        public static void MouseGUI()
        {
            if (PelvomexManager.x >= 0 && PelvomexManager.x <= Screen.width && PelvomexManager.y >= 0
                            && PelvomexManager.y <= Screen.height && PelvomexManager.isCursor
                            && PelvomexManager.mouseTexture != null)
            {
                GUI.DrawTexture(new Rect(PelvomexManager.x, PelvomexManager.y, PelvomexManager.mouseTexture.width, PelvomexManager.mouseTexture.height),
                    PelvomexManager.mouseTexture);
            }
            // Unity draws GUI from behaviours with lower depth on top of others, and int.MinValue
            // is the lowest possible value. It is set on every call, whether or not the cursor was
            // drawn.
            GUI.depth = int.MinValue;
        }


        /// <summary>
        /// Sets the flag directly and, unlike the toggle in MouseUpdate, does not recentre the
        /// cursor. While touch mode is on, MouseUpdate clears the flag again on its next call.
        /// </summary>
        public static void showCursor()
        {
            PelvomexManager.isCursor = true;
        }

        /// <summary>
        /// Only clears the flag; the cursor position is kept for the next time it is shown.
        /// </summary>
        public static void hideCursor()
        {
            PelvomexManager.isCursor = false;
        }

        /// <summary>
        /// The mode flag read here decides, in HIDKeyCode and StartStickSim4, whether input goes to
        /// the SDK or into keyArray.
        /// </summary>
        public static bool GetTouchMode()
        {
            return PelvomexManager.isTouchMode;
        }

        /// <summary>
        /// enabled = true clears StickSimLock so StartStickSim4 runs; false makes it return at
        /// once. The pressed states in sticksim_dir4 are left as they are.
        /// </summary>
        public static void SetStickSim4(bool enabled)
        {
            PelvomexManager.StickSimLock = !enabled;
        }
    }
}
