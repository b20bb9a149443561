// Plays the Unity engine's part, and the game's calls: loads PelvomexManager as the engine would and runs
// frames from the commands read from the file named as the argument, or from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using com.pelvomex.lib.controller;
using UnityEngine;

namespace Pelvomex.Example
{
    public static class Program
    {
        /// <summary>
        /// Counts the frames run so far. Frame raises it before any of the frame's work, so every
        /// print during frame N carries N, and output from Awake and the first unpause carries 0.
        /// </summary>
        static int frame;
        /// <summary>
        /// The single component instance. Most of what it reads and writes is static in
        /// PelvomexManager, so this instance only serves as the receiver of the engine's calls.
        /// </summary>
        static readonly PelvomexManager manager = new PelvomexManager();

        public static void Main(string[] args)
        {
            // With a path as the first argument, commands come from that file, one per line;
            // otherwise they come from standard input until it ends.
            TextReader commands = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            PelvomexUnityManager.Print = call => Print("service: " + call);
            // The engine state is set before Awake runs. The screen size bounds where the cursor
            // may be drawn, and the tests expect a newly shown cursor to start at its centre, 640,
            // 360.
            Screen.width = 1280;
            Screen.height = 720;
            Input.JoystickNames = new[] { "Pelvomex-Gamepad" };
            // Without this texture the virtual mouse cannot be shown.
            PelvomexManager.mouseTexture = new Texture2D(32, 32);

            // Starts the component in the engine's order: Awake first, then an unpause.
            manager.Awake();
            manager.OnApplicationPause(false);

            string line;
            while ((line = commands.ReadLine()) != null)
            {
                // Drops everything from the first '#' onward and trims the rest, so "down 0 1 # A
                // and B" becomes "down 0 1". A blank line or a comment-only line becomes empty and
                // is skipped.
                string command = line.Split('#')[0].Trim();
                // Removing empty entries lets words be separated by any number of spaces. Because
                // the trimmed command is not empty, words[0] always exists.
                if (command.Length > 0 && !Run(command.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                    Print("cannot read: " + command);
            }
        }

        static void Print(string text)
        {
            Console.WriteLine("[frame " + frame + "] " + text);
        }

        /// <summary>
        /// Runs one command; false when it can't be read.
        /// </summary>
        static bool Run(string[] words)
        {
            string[] rest = words.Skip(1).ToArray();
            switch (words[0])
            {
                case "down":
                case "up":
                    // Every argument is checked before any is added, so one bad word such as 12 or
                    // "x" leaves Input unchanged. The range 0 to 11 matches the twelve
                    // JoystickButton values.
                    if (rest.Length == 0 || !rest.All(word => int.TryParse(word, out int button) && button >= 0 && button <= 11))
                        return false;
                    foreach (string word in rest)
                        (words[0] == "down" ? Input.KeysDown : Input.KeysUp).Add(KeyCode.JoystickButton0 + int.Parse(word));
                    return true;
                case "axis":
                    // The last word is the value, read with the invariant culture so that "0.5"
                    // parses whatever the locale is. The words before it, joined with single
                    // spaces, name the axis, so "axis 3RD Axis -0.5" sets "3RD Axis". The value
                    // holds until it is set again.
                    if (rest.Length < 2 || !float.TryParse(rest[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                        return false;
                    Input.Axes[string.Join(" ", rest[..^1])] = value;
                    return true;
                case "frame":
                    int count = 1;
                    // "frame" alone runs one frame and "frame 5" runs five. A count of zero or
                    // less runs none but still counts as read.
                    if (rest.Length > 1 || rest.Length == 1 && !int.TryParse(rest[0], out count))
                        return false;
                    for (int i = 0; i < count; i++)
                        Frame();
                    return true;
                case "touch":
                    if (rest.Length != 1 || rest[0] != "on" && rest[0] != "off")
                        return false;
                    PelvomexManager.isTouchMode = rest[0] == "on";
                    return true;
                case "call":
                    // The first word after "call" is the method name, and the rest are converted
                    // by Call.
                    return rest.Length > 0 && Call(rest[0], rest.Skip(1).ToArray());
                case "pause":
                case "resume":
                    if (rest.Length > 0)
                        return false;
                    manager.OnApplicationPause(words[0] == "pause");
                    return true;
                case "quit":
                    if (rest.Length > 0)
                        return false;
                    manager.OnApplicationQuit();
                    return true;
            }
            // Any other command word falls through to here and is reported as "cannot read".
            return false;
        }

        /// <summary>
        /// One frame as the engine runs it: Update, the game's key reads, LateUpdate, OnGUI.
        /// </summary>
        static void Frame()
        {
            frame++;
            manager.Update();
            // Polls every index of keyArray the way the game would, between Update and LateUpdate.
            // Printed keys are Android key codes, such as 96 for A. The first poll of a transition
            // sets its lock, so later readers in the same frame agree with this one.
            for (int key = 0; key < PelvomexManager.keyArray.Length; key++)
            {
                if (PelvomexManager.GetKeyDown(key))
                    Print("key down: " + key);
                if (PelvomexManager.GetKeyUp(key))
                    Print("key up: " + key);
            }
            // Clears the locks only after all of the frame's reads are done.
            manager.LateUpdate();
            manager.OnGUI();
            // OnGUI only records what it draws. The records are printed and then cleared, so each
            // frame lists just its own draws.
            foreach ((Rect position, Texture image) in GUI.Drawn)
                Print("cursor drawn at " + position.x + ", " + position.y + ", " + image.width + "x" + image.height);
            GUI.Drawn.Clear();
            Input.EndFrame();
        }

        /// <summary>
        /// Calls the public static method of that name whose parameters the arguments convert to.
        /// </summary>
        static bool Call(string name, string[] args)
        {
            // Searches the public static methods of both classes with this name,
            // PelvomexManager_Android's first, and invokes only the first one whose parameters the
            // arguments fit. Overloads are tried in reflection order.
            foreach (MethodInfo method in typeof(PelvomexManager_Android).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Concat(typeof(PelvomexSDK_Android).GetMethods(BindingFlags.Public | BindingFlags.Static))
                .Where(method => method.Name == name))
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] values;
                // An object[] parameter takes the arguments themselves, as the Java call's argument list.
                if (parameters.Length == 1 && parameters[0].ParameterType == typeof(object[]))
                    values = new object[] { args.Select(JavaArgument).ToArray() };
                else if (parameters.Length != args.Length)
                    continue;
                else
                {
                    values = new object[args.Length];
                    // Every argument must convert to its parameter's type; if one fails, the next
                    // candidate is tried. For example, "_StartMotor 2 1 500" fits (int, int,
                    // long).
                    if (!Enumerable.Range(0, args.Length).All(i => TryConvert(args[i], parameters[i].ParameterType, out values[i])))
                        continue;
                }
                // Reflection wraps any exception thrown by the method itself in a
                // TargetInvocationException. Its inner message is printed, and the call still
                // counts as read.
                try
                {
                    object result = method.Invoke(null, values);
                    Print("call " + name + (method.ReturnType == typeof(void) ? " done" : " returned " + result));
                }
                catch (TargetInvocationException e)
                {
                    Print("call " + name + " failed: " + e.InnerException.Message);
                }
                return true;
            }
            // False when no method with this name took the arguments.
            return false;
        }

        /// <summary>
        /// An array is written with commas, such as 0.5,0.2,0.1.
        /// </summary>
        static bool TryConvert(string word, Type type, out object value)
        {
            value = null;
            // A word is treated as an array exactly when it contains a comma. A one-item array is
            // therefore written with a trailing comma, as in "0.5,", and a comma in a word meant
            // for a scalar parameter fails.
            if (type.IsArray != word.Contains(','))
                return false;
            if (type.IsArray)
            {
                string[] items = word.Split(',', StringSplitOptions.RemoveEmptyEntries);
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    // Each item holds no comma, so it takes the scalar path below with the element
                    // type.
                    if (!TryConvert(items[i], type.GetElementType(), out object item))
                        return false;
                    array.SetValue(item, i);
                }
                value = array;
                return true;
            }
            try
            {
                // Uses the invariant culture, so "2.5" becomes the float 2.5 and "true" becomes a
                // bool.
                value = Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
            {
                return false;
            }
        }

        /// <summary>
        /// An argument of a Java argument list: an int, a float[], a float or else a string.
        /// </summary>
        static object JavaArgument(string word)
        {
            // The order matters. "3" becomes an int rather than a float, "0.5,0.2" becomes a
            // float[], and "2.5" fails as an int and as an array, then becomes a float. A word
            // such as "Pad" stays a string.
            foreach (Type type in new[] { typeof(int), typeof(float[]), typeof(float) })
                if (TryConvert(word, type, out object value))
                    return value;
            return word;
        }
    }
}
