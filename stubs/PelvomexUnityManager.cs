// Stand-in for the Pelvomex service's Java class com.pelvomex.lib.controller.PelvomexUnityManager, which
// drives the gamepad device: every method that PelvomexSDK_Android calls, under its Java name. Each one
// records and prints the call it received with its arguments; isDeviceConnected answers true between an
// onCreate that got an activity and onKillProcess.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace com.pelvomex.lib.controller
{
    public class PelvomexUnityManager
    {
        /// <summary>
        /// The calls received, one line each, such as "exeMouseRight(0)".
        /// </summary>
        public static readonly List<string> Received = new List<string>();
        /// <summary>
        /// Where each received call is printed.
        /// </summary>
        public static Action<string> Print = Console.WriteLine;

        static object activity;

        static void Record(string method, params object[] args)
        {
            string line = method + "(" + string.Join(", ", args.Select(Show)) + ")";
            Received.Add(line);
            Print(line);
        }

        static string Show(object arg)
        {
            if (arg is Array array)
                return "[" + string.Join(", ", array.Cast<object>().Select(Show)) + "]";
            return Convert.ToString(arg, CultureInfo.InvariantCulture);
        }

        public static void onCreate(object context)
        {
            activity = context;
            Record(nameof(onCreate), context);
        }

        public static void onResume()
        {
            Record(nameof(onResume));
        }

        public static void onPause()
        {
            Record(nameof(onPause));
        }

        public static void onKillProcess()
        {
            activity = null;
            Record(nameof(onKillProcess));
        }

        public static bool isDeviceConnected()
        {
            Record(nameof(isDeviceConnected));
            return activity != null;
        }

        public static void HIDKeyEvent(int action, int keyCode, string deviceName)
        {
            Record(nameof(HIDKeyEvent), action, keyCode, deviceName);
        }

        public static void HIDMotionEvent(int action, float[] axes, string deviceName)
        {
            Record(nameof(HIDMotionEvent), action, axes, deviceName);
        }

        public static void exeMouseLeft(int x, int y, int action)
        {
            Record(nameof(exeMouseLeft), x, y, action);
        }

        public static void exeMouseRight(int action)
        {
            Record(nameof(exeMouseRight), action);
        }

        public static void updateCursorState(bool state)
        {
            Record(nameof(updateCursorState), state);
        }

        public static void startTouchSimConfig()
        {
            Record(nameof(startTouchSimConfig));
        }

        public static void switchGameMode(int mode)
        {
            Record(nameof(switchGameMode), mode);
        }

        public static void sendFeedbackPose(int player, float x, float y, float z, float yaw, float roll, float pitch)
        {
            Record(nameof(sendFeedbackPose), player, x, y, z, yaw, roll, pitch);
        }

        public static void startFeedbackEvent(int player, int id, float strength)
        {
            Record(nameof(startFeedbackEvent), player, id, strength);
        }

        public static void startFeedbackEvent(int player, int id, float[] axis, float strength)
        {
            Record(nameof(startFeedbackEvent), player, id, axis, strength);
        }

        public static void setFeedbackSpeed(int player, float speed, float gspeed)
        {
            Record(nameof(setFeedbackSpeed), player, speed, gspeed);
        }

        public static void setFeedbackSpeed(int player, float[] speed, float[] gspeed)
        {
            Record(nameof(setFeedbackSpeed), player, speed, gspeed);
        }

        public static void stopFeedbackMotor(int playerOrder, int pos)
        {
            Record(nameof(stopFeedbackMotor), playerOrder, pos);
        }

        public static void startFeedbackMotor(int playerOrder, int pos, long duration)
        {
            Record(nameof(startFeedbackMotor), playerOrder, pos, duration);
        }

        public static void endFeedbackEvent(int player, int id)
        {
            Record(nameof(endFeedbackEvent), player, id);
        }

        public static void syncFeedbackOnce()
        {
            Record(nameof(syncFeedbackOnce));
        }

        public static void startStickSim()
        {
            Record(nameof(startStickSim));
        }
    }
}
