using System;
using System.Collections.Generic;
using System.Linq;
using com.pelvomex.lib.controller;
using Pelvomex;
using UnityEngine;
using Xunit;

// The manager's state is static, shared by every test: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pelvomex.Tests
{
    /// <summary>
    /// Each test plays the engine's part: it sets the stand-in Input, runs frames through
    /// PelvomexManager and reads what the service stand-in received, what was drawn or what the keys answer.
    /// </summary>
    public class PelvomexManagerTests
    {
        readonly PelvomexManager manager = new PelvomexManager();
        static List<string> Received => PelvomexUnityManager.Received;

        public PelvomexManagerTests()
        {
            // True means released, so this returns every key to the state NewKeyArray starts with.
            Array.Fill(PelvomexManager.keyArray, true);
            Array.Fill(PelvomexManager.prekeyArray, true);
            Array.Clear(PelvomexManager.KeyDownLock);
            Array.Clear(PelvomexManager.KeyUpLock);
            Array.Clear(PelvomexManager.hatDirectionHeld);
            Array.Clear(PelvomexManager.sticksim_dir4);
            Array.Clear(PelvomexManager.axisvalue);
            PelvomexManager.stickx = PelvomexManager.sticky = PelvomexManager.stickrx = PelvomexManager.stickry = 0;
            PelvomexManager.x = PelvomexManager.y = 0;
            PelvomexManager.googleHID = PelvomexManager.isTouchMode = PelvomexManager.isCursor = false;
            PelvomexManager.isStarty = PelvomexManager.isPause = PelvomexManager.StickSimLock = false;
            PelvomexManager.mouseTexture = new Texture2D(32, 32);
            Input.EndFrame();
            Input.Axes.Clear();
            // The tests expect this name to be passed on as the device name of forwarded HID
            // events.
            Input.JoystickNames = new[] { "Pad" };
            Screen.width = 1280;
            Screen.height = 720;
            GUI.Drawn.Clear();
            PelvomexUnityManager.Print = call => { };
            PelvomexUnityManager.onKillProcess();
            Received.Clear();
        }

        /// <summary>
        /// One frame: the buttons go down and up, then Update, the game's reads, LateUpdate and OnGUI.
        /// </summary>
        void Frame(KeyCode[] down = null, KeyCode[] up = null, Action game = null)
        {
            Input.KeysDown.UnionWith(down ?? new KeyCode[0]);
            Input.KeysUp.UnionWith(up ?? new KeyCode[0]);
            manager.Update();
            // The game callback runs between Update and LateUpdate, the only window in which
            // KeyDownLock and KeyUpLock hold.
            game?.Invoke();
            manager.LateUpdate();
            manager.OnGUI();
            Input.EndFrame();
        }

        [Fact]
        public void LifecycleReachesTheServiceAndTheFirstPauseResumes()
        {
            Assert.False(PelvomexManager_Android._IsDeviceConnected());
            manager.Awake();
            Assert.True(PelvomexManager_Android._IsDeviceConnected());
            manager.OnApplicationPause(false);
            manager.OnApplicationPause(true);
            manager.OnApplicationPause(false);
            manager.OnApplicationQuit();
            Assert.False(PelvomexManager_Android._IsDeviceConnected());
            // Each _IsDeviceConnected assert adds its own isDeviceConnected() line. Awake adds
            // only onCreate, with UnityPlayer's currentActivity. OnApplicationPause adds onResume
            // for false and onPause for true, and quitting adds onKillProcess.
            Assert.Equal(new[] { "isDeviceConnected()", "onCreate(UnityPlayerActivity)", "isDeviceConnected()",
                "onResume()", "onPause()", "onResume()", "onKillProcess()", "isDeviceConnected()" }, Received);
        }

        [Fact]
        public void GamepadKeysAreSeenByEveryCallerInTheirFrameAndNotInTheNext()
        {
            Input.Axes["6TH Axis"] = 1f;
            Input.Axes["X Axis"] = -0.4f;
            Input.Axes["3RD Axis"] = -0.6f;
            Input.Axes["14TH Axis"] = -0.4f;
            Frame(down: new[] { KeyCode.JoystickButton0 }, game: () =>
            {
                Assert.True(PelvomexManager.GetKeyDown(PelvomexManager.KEYCODE_BUTTON_A));
                // The first call set KeyDownLock and cleared prekeyArray, so this second call
                // returns true from the lock.
                Assert.True(PelvomexManager.GetKeyDown(PelvomexManager.KEYCODE_BUTTON_A));
                Assert.True(PelvomexManager.GetKeyDown(19));
                // The key is pressed and prekeyArray is now false, so the released-after-pressed
                // test fails.
                Assert.False(PelvomexManager.GetKeyUp(PelvomexManager.KEYCODE_BUTTON_A));
            });
            Assert.Equal((0.4f, 1f), (PelvomexManager.stickx, PelvomexManager.stickrx));
            Frame(game: () =>
            {
                // LateUpdate cleared the lock, and prekeyArray is already false, so no new press
                // is seen. The key is still held, so GetKey stays true.
                Assert.False(PelvomexManager.GetKeyDown(PelvomexManager.KEYCODE_BUTTON_A));
                Assert.True(PelvomexManager.GetKey(PelvomexManager.KEYCODE_BUTTON_A));
            });
            Frame(up: new[] { KeyCode.JoystickButton0 }, game: () =>
            {
                // keyArray is now true and prekeyArray false, so the first call reports the
                // release and sets KeyUpLock. The second call answers from that lock.
                Assert.True(PelvomexManager.GetKeyUp(PelvomexManager.KEYCODE_BUTTON_A));
                Assert.True(PelvomexManager.GetKeyUp(PelvomexManager.KEYCODE_BUTTON_A));
                Assert.False(PelvomexManager.GetKey(PelvomexManager.KEYCODE_BUTTON_A));
            });
            // The earlier GetKeyUp set prekeyArray to true, so the release is not reported again.
            Frame(game: () => Assert.False(PelvomexManager.GetKeyUp(PelvomexManager.KEYCODE_BUTTON_A)));
            // Outside touch mode, nothing is sent to the service.
            Assert.Empty(Received);
        }

        [Fact]
        public void TouchModeForwardsOneKeyEventPerFrameAndTheStickAxes()
        {
            PelvomexManager.isTouchMode = true;
            Assert.True(PelvomexManager_Android.GetTouchMode());
            // Two buttons go down in one frame, but only one HIDKeyEvent is expected: action 0 and
            // code 96 for A. The game does not see the press.
            Frame(down: new[] { KeyCode.JoystickButton0, KeyCode.JoystickButton1 },
                game: () => Assert.False(PelvomexManager.GetKeyDown(PelvomexManager.KEYCODE_BUTTON_A)));
            Assert.Equal(new[] { "HIDKeyEvent(0, 96, Pad)" }, Received);
            Received.Clear();
            // Each axis is expected to be sent negated: X Axis -0.5 becomes 0.5, Y Axis 0.25
            // becomes -0.25, 3RD Axis 0.5 becomes -0.5 and 4TH Axis -1 becomes 1.
            Input.Axes["X Axis"] = -0.5f;
            Input.Axes["Y Axis"] = 0.25f;
            Input.Axes["3RD Axis"] = 0.5f;
            Input.Axes["4TH Axis"] = -1f;
            Frame();
            // The array is sent after each axis is refreshed, as written.
            Assert.Equal(new[] { "HIDMotionEvent(2, [0.5, 0, 0, 0], Pad)", "HIDMotionEvent(2, [0.5, -0.25, 0, 0], Pad)",
                "HIDMotionEvent(2, [0.5, -0.25, -0.5, 0], Pad)", "HIDMotionEvent(2, [0.5, -0.25, -0.5, 1], Pad)" }, Received);
        }

        [Fact]
        public void VirtualMouseTogglesMovesAndClicks()
        {
            // Button 10 going down shows the cursor at the screen's centre, half of 1280 by 720.
            Frame(down: new[] { KeyCode.JoystickButton10 });
            Assert.True(PelvomexManager.isCursor);
            Assert.Equal((640f, 360f), (PelvomexManager.x, PelvomexManager.y));
            Input.Axes["3RD Axis"] = -0.5f;
            Input.Axes["4TH Axis"] = 0.25f;
            Frame(up: new[] { KeyCode.JoystickButton10 });
            // From the centre the cursor moves by 10 and -5, which is twenty times each axis value
            // with the sign flipped: -0.5 gives 10 and 0.25 gives -5.
            Assert.Equal((650f, 355f), (PelvomexManager.x, PelvomexManager.y));
            // With the axes cleared, the cursor stays still while the clicks are made.
            Input.Axes.Clear();
            Frame(down: new[] { KeyCode.JoystickButton4 });
            Frame(down: new[] { KeyCode.JoystickButton5 }, up: new[] { KeyCode.JoystickButton4 });
            Frame(up: new[] { KeyCode.JoystickButton5 });
            // Buttons 4 and 5 give a left and a right click. Action 0 is sent on the way down and
            // 1 on the way up, and the left click carries the cursor position as ints.
            Assert.Equal(new[] { "exeMouseLeft(650, 355, 0)", "exeMouseLeft(650, 355, 1)", "exeMouseRight(0)", "exeMouseRight(1)" }, Received);
            // Button 9 going down hides the cursor.
            Frame(down: new[] { KeyCode.JoystickButton9 });
            Assert.False(PelvomexManager.isCursor);
            PelvomexManager_Android.showCursor();
            Assert.True(PelvomexManager.isCursor);
            PelvomexManager_Android.hideCursor();
            Assert.False(PelvomexManager.isCursor);
        }

        [Fact]
        public void CursorNeedsATextureAndTouchModeOff()
        {
            // Without a texture, button 10 does not show the cursor.
            PelvomexManager.mouseTexture = null;
            Frame(down: new[] { KeyCode.JoystickButton10 });
            Assert.False(PelvomexManager.isCursor);
            PelvomexManager.mouseTexture = new Texture2D(32, 32);
            PelvomexManager_Android.showCursor();
            // Turning touch mode on hides a shown cursor on the next frame.
            PelvomexManager.isTouchMode = true;
            Frame();
            Assert.False(PelvomexManager.isCursor);
        }

        [Fact]
        public void RightStickInsideTheDeadZoneDoesNotMoveTheCursor()
        {
            PelvomexManager.googleHID = true;
            PelvomexManager.x = 100;
            PelvomexManager.y = 100;
            // These small right-stick values, with googleHID on, are expected to leave the cursor
            // where it is.
            Input.Axes["3RD Axis"] = -0.05f;
            Input.Axes["15TH Axis"] = 0.09f;
            Frame();
            Assert.Equal((100f, 100f), (PelvomexManager.x, PelvomexManager.y));
        }

        [Fact]
        public void CursorIsDrawnWhileShownAndOnScreen()
        {
            PelvomexManager_Android.showCursor();
            PelvomexManager.x = 100;
            PelvomexManager.y = 200;
            manager.OnGUI();
            (Rect position, Texture image) = Assert.Single(GUI.Drawn);
            // The cursor is drawn at x, y at the texture's size, with GUI.depth set to
            // int.MinValue.
            Assert.Equal(new Rect(100, 200, 32, 32), position);
            Assert.Same(PelvomexManager.mouseTexture, image);
            Assert.Equal(int.MinValue, GUI.depth);
            // x is now past Screen.width, so nothing is drawn. After hideCursor nothing is drawn
            // either, so the single entry from the first draw remains.
            PelvomexManager.x = 1281;
            manager.OnGUI();
            PelvomexManager.x = 100;
            PelvomexManager_Android.hideCursor();
            manager.OnGUI();
            Assert.Single(GUI.Drawn);
        }

        [Theory]
        [InlineData(KeyCode.JoystickButton10, KeyCode.JoystickButton3)]
        [InlineData(KeyCode.JoystickButton3, KeyCode.JoystickButton10)]
        public void StartAndYInEitherOrderStartTouchConfigurationOnce(KeyCode first, KeyCode second)
        {
            Frame(down: new[] { first });
            Frame(down: new[] { second });
            // The empty third frame checks that the configuration is not started again while the
            // two buttons are still held.
            Frame();
            Assert.Equal(new[] { "startTouchSimConfig()" }, Received);
        }

        [Theory]
        [InlineData(0.9f, 0.6f, 21)]
        [InlineData(-0.9f, -0.6f, 22)]
        [InlineData(0.6f, 0.9f, 19)]
        public void LeftStickPressesOnlyTheDominantDirection(float xAxis, float yAxis, int code)
        {
            // Unity's axes are negated: X Axis 0.9 and Y Axis 0.6 give stickx -0.9 and sticky -0.6.
            Input.Axes["X Axis"] = xAxis;
            Input.Axes["Y Axis"] = yAxis;
            // Only the direction of the axis with the larger magnitude is expected to be held: 0.9
            // against 0.6 gives 21, -0.9 against -0.6 gives 22, and 0.6 against 0.9 gives 19.
            Frame(game: () => Assert.Equal(new[] { code }, new[] { 19, 20, 21, 22 }.Where(PelvomexManager.GetKey)));
            Input.Axes.Clear();
            // Returning the stick to centre releases the simulated key.
            Frame(game: () => Assert.True(PelvomexManager.GetKeyUp(code)));
            // After the stick simulation is switched off, the same axes press nothing.
            PelvomexManager_Android.SetStickSim4(false);
            Input.Axes["X Axis"] = xAxis;
            Input.Axes["Y Axis"] = yAxis;
            Frame(game: () => Assert.False(PelvomexManager.GetKey(code)));
        }

        [Fact]
        public void VibrationCallsReachTheServiceWithTheirArguments()
        {
            PelvomexManager_Android._StartEvent(1, 3, 2.5f);
            PelvomexManager_Android._StartEvent(1, 3, new[] { 0.5f, 0.25f, 0f }, 2.5f);
            PelvomexManager_Android._EndEvent(1, 3);
            PelvomexManager_Android._SetSpeed(1, 250f, 125f);
            PelvomexManager_Android._SetSpeed(1, new[] { 250f, 200f, 150f }, new[] { 100f, 50f, 25f });
            PelvomexManager_Android._StartMotor(2, 1, 500L);
            PelvomexManager_Android._StopMotor(2, 1);
            PelvomexManager_Android._syncFeedbackOnce();
            PelvomexManager_Android._SetPoseState(1, 0.5f, 1.5f, 2.5f, 10f, 20f, 30f);
            // Each call is expected to reach its service method with its arguments unchanged.
            // Floats are printed with the invariant culture, such as 2.5.
            Assert.Equal(new[] { "startFeedbackEvent(1, 3, 2.5)", "startFeedbackEvent(1, 3, [0.5, 0.25, 0], 2.5)",
                "endFeedbackEvent(1, 3)", "setFeedbackSpeed(1, 250, 125)", "setFeedbackSpeed(1, [250, 200, 150], [100, 50, 25])",
                "startFeedbackMotor(2, 1, 500)", "stopFeedbackMotor(2, 1)", "syncFeedbackOnce()",
                "sendFeedbackPose(1, 0.5, 1.5, 2.5, 10, 20, 30)" }, Received);
        }

        [Fact]
        public void GameCallsReachTheService()
        {
            // HIDMotionEvent takes its arguments as one object array, the Java call's argument
            // list.
            PelvomexSDK_Android.HIDMotionEvent(new object[] { 2, new[] { 0.5f, 0f, 0f, 0f }, "Pad" });
            PelvomexSDK_Android.updateCursorState(true);
            PelvomexSDK_Android.switchGameMode(1);
            PelvomexSDK_Android.startStickSim();
            Assert.Equal(new[] { "HIDMotionEvent(2, [0.5, 0, 0, 0], Pad)", "updateCursorState(True)", "switchGameMode(1)", "startStickSim()" }, Received);
        }
    }
}
