using System;
using UnityEngine;

namespace Pelvomex
{
    /// <summary>
    /// The component that the engine calls each frame. It holds the gamepad state that
    /// PelvomexManager_Android writes and the game reads, and runs its frame loop.
    /// </summary>
    public class PelvomexManager : MonoBehaviour
    {
        // Android's key codes of the gamepad buttons; keyArray and its companions are indexed by them.
        public const int KEYCODE_BUTTON_A = 96;
        public const int KEYCODE_BUTTON_B = 97;
        public const int KEYCODE_BUTTON_X = 99;
        public const int KEYCODE_BUTTON_Y = 100;
        public const int KEYCODE_BUTTON_L1 = 102;
        public const int KEYCODE_BUTTON_R1 = 103;
        public const int KEYCODE_BUTTON_L2 = 104;
        public const int KEYCODE_BUTTON_R2 = 105;
        public const int KEYCODE_BUTTON_THUMBL = 106;
        public const int KEYCODE_BUTTON_THUMBR = 107;
        public const int KEYCODE_BUTTON_START = 108;
        public const int KEYCODE_BUTTON_SELECT = 109;

        /// <summary>
        /// The state of each key code, this frame and before its last change: true means released,
        /// false pressed.
        /// </summary>
        public static bool[] keyArray = NewKeyArray();
        public static bool[] prekeyArray = NewKeyArray();
        /// <summary>
        /// A press or release once seen stays seen until LateUpdate, so every caller in a frame agrees.
        /// </summary>
        public static bool[] KeyDownLock = new bool[KEYCODE_BUTTON_SELECT + 1];
        public static bool[] KeyUpLock = new bool[KEYCODE_BUTTON_SELECT + 1];

        /// <summary>
        /// Hat directions held: 5TH axis negative and positive, 6TH axis negative and positive.
        /// </summary>
        public static bool[] hatDirectionHeld = new bool[4];
        /// <summary>
        /// Left stick directions held by the stick simulation: codes 21, 22, 19 and 20.
        /// </summary>
        public static bool[] sticksim_dir4 = new bool[4];
        /// <summary>
        /// Left and right stick axes, as sent to the service in touch mode.
        /// </summary>
        public static float[] axisvalue = new float[4];

        public static float stickx, sticky, stickrx, stickry;
        /// <summary>
        /// The virtual mouse's position on the screen.
        /// </summary>
        public static float x, y;
        public static int playerOrder;

        public static bool googleHID;
        public static bool isTouchMode;
        public static bool isCursor;
        public static bool isStarty;
        public static bool isPause;
        public static bool StickSimLock;

        /// <summary>
        /// The virtual mouse's cursor; without it the cursor can't be shown.
        /// </summary>
        public static Texture2D mouseTexture;

        static bool[] NewKeyArray()
        {
            bool[] keys = new bool[KEYCODE_BUTTON_SELECT + 1];
            Array.Fill(keys, true);
            return keys;
        }

        /// <summary>
        /// True while the key is held.
        /// </summary>
        public static bool GetKey(int key)
        {
            return !keyArray[key];
        }

        /// <summary>
        /// True in the frame the key goes down: was released, is now pressed.
        /// </summary>
        public static bool GetKeyDown(int key)
        {
            if (KeyDownLock[key])
                return true;

            if (prekeyArray[key] && !keyArray[key])
            {
                KeyDownLock[key] = true;
                prekeyArray[key] = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// True in the frame the key goes up: was pressed, is now released.
        /// </summary>
        public static bool GetKeyUp(int key)
        {
            if (KeyUpLock[key])
                return true;

            if (!prekeyArray[key] && keyArray[key])
            {
                KeyUpLock[key] = true;
                prekeyArray[key] = true;
                return true;
            }

            return false;
        }

        public static void DLog(string message)
        {
            Debug.Log(message);
        }

        public void Awake()
        {
            PelvomexManager_Android.onCreate();
        }

        public void Update()
        {
            PelvomexManager_Android.HIDKeyCode();
            PelvomexManager_Android.MouseUpdate();
            PelvomexManager_Android.StartStickSim4();
        }

        /// <summary>
        /// Runs after every Update of the frame: a press or release is seen in its own frame and not in the next.
        /// </summary>
        public void LateUpdate()
        {
            Array.Clear(KeyDownLock);
            Array.Clear(KeyUpLock);
        }

        public void OnGUI()
        {
            PelvomexManager_Android.MouseGUI();
        }

        public void OnApplicationPause(bool pauseStatus)
        {
            PelvomexManager_Android.Pause();
        }

        public void OnApplicationQuit()
        {
            PelvomexManager_Android.Quit();
        }
    }
}
