// Stand-in for the Unity engine: only the members that the Pelvomex scripts call. Whoever plays the
// engine's part (the example, the tests) sets its state: the joystick buttons that go down or up in a
// frame, the axis values, the joystick names and the screen size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of the components that the engine calls.
    /// </summary>
    public class MonoBehaviour
    {
    }

    public enum KeyCode
    {
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11
    }

    /// <summary>
    /// Gamepad input of the current frame.
    /// </summary>
    public static class Input
    {
        /// <summary>
        /// Keys that go down in the current frame.
        /// </summary>
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        /// <summary>
        /// Keys that go up in the current frame.
        /// </summary>
        public static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        /// <summary>
        /// Axis values, held until set again; an axis never set reads 0.
        /// </summary>
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static string[] JoystickNames = new string[0];

        public static bool GetKeyDown(KeyCode key)
        {
            return KeysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return KeysUp.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return Axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static string[] GetJoystickNames()
        {
            return JoystickNames;
        }

        /// <summary>
        /// Ends the current frame: key transitions are seen only in the frame they happen in.
        /// </summary>
        public static void EndFrame()
        {
            KeysDown.Clear();
            KeysUp.Clear();
        }
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Texture
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// Immediate-mode GUI: records each texture it is asked to draw, in place of a renderer.
    /// </summary>
    public static class GUI
    {
        public static int depth;
        public static readonly List<(Rect position, Texture image)> Drawn = new List<(Rect position, Texture image)>();

        public static void DrawTexture(Rect position, Texture image)
        {
            Drawn.Add((position, image));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
