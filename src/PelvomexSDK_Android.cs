using UnityEngine;
using Pelvomex;

namespace Pelvomex
{	
	/// <summary>
	/// Pelvomex Android method
	/// </summary>
	public class PelvomexSDK_Android
	{		
		/// <summary>
		/// Android context class get
		/// </summary>
		static class GetActivity {
			public static AndroidJavaClass instance_class;
			public static AndroidJavaObject instance_context;
			/// <summary>
			/// The static constructor runs once, on first access to instance_class or
			/// instance_context, so the Java class and the current activity are resolved lazily and
			/// then reused for the life of the process; if either lookup throws, every later use of
			/// this wrapper fails with a type initialization error.
			/// </summary>
			static GetActivity()
			{
				instance_class = new AndroidJavaClass("com.pelvomex.lib.controller.PelvomexUnityManager");
				// The UnityPlayer class handle is only needed to read currentActivity, so it is
				// disposed right away; the activity object it returns is kept and never disposed.
				using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{	
					// The activity is captured once, so a later activity change on the Java side
					// is not reflected here.
					instance_context = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				}

			}
		}
		/// <summary>
		/// Get Android  class 
		/// </summary>
		/// <value>The activity  android.</value>
		protected static AndroidJavaClass Activity_Android {
			get {
				return GetActivity.instance_class;
			}
		}
		/// <summary>
		///Get Android Context class
		/// </summary>
		/// <value>The context .</value>
		protected static AndroidJavaObject Context {
			get {
				return GetActivity.instance_context;
			}
		}
		/// <summary>
		///Call Android to  init Nibirusdk
		/// </summary>
		public static void onCreate(){
			// onCreate is the only call that passes the activity context; the other lifecycle
			// calls pass no arguments.
			PelvomexSDK_Android.Activity_Android.CallStatic ("onCreate", Context);
		}
		public static void onResume(){
			PelvomexSDK_Android.Activity_Android.CallStatic ("onResume");
		}
		public static void onPause(){
			PelvomexSDK_Android.Activity_Android.CallStatic ("onPause");
		}

		/// <summary>
		///The call to exit the game
		/// </summary>
		public static void onKillProcess(){
			PelvomexSDK_Android.Activity_Android.CallStatic ("onKillProcess");
		}
		/// <summary>
		///Key message transformation between PC and game
		/// </summary>
		public static void HIDKeyEvent(object[] o){
			// The array is forwarded as the argument list itself, so its element count and types
			// must match a HIDKeyEvent overload on the Java side.
			PelvomexSDK_Android.Activity_Android.CallStatic ("HIDKeyEvent",o);
		}

		/// <summary>
		///Mouse message transformation between PC and game
		/// </summary>
		public static void HIDMotionEvent(object[] o){
			// As with HIDKeyEvent, the elements of o become the separate Java arguments.
			PelvomexSDK_Android.Activity_Android.CallStatic("HIDMotionEvent",o);
		}
		/// <summary>
		/// Simulate left-click
		///mode:1. press    2 press down    3 long press
		/// </summary>
		public static void exeMouseLeft(int x,int y,int action){
			// The int arguments are boxed into an object array, and each one maps to a Java int
			// parameter in the order x, y, action.
			PelvomexSDK_Android.Activity_Android.CallStatic("exeMouseLeft",new object[]{x,y,action});

		}
		/// <summary>
		/// Simulate a right click
		///mode:1. press    2 press down    3 long press
		/// </summary>
		public static void exeMouseRight(int action){
			PelvomexSDK_Android.Activity_Android.CallStatic("exeMouseRight",new object[]{action});

		}
		/// <summary>
		/// Set the state of the mouse display 
		/// </summary>
		public static void updateCursorState( bool state){
			PelvomexSDK_Android.Activity_Android.CallStatic("updateCursorState",new object[]{state});

		}
		public static void startTouchSimConfig(){
			PelvomexSDK_Android.Activity_Android.CallStatic("startTouchSimConfig");

		}

		//switch game mode
		public static void switchGameMode(int mode){
			PelvomexSDK_Android.Activity_Android.CallStatic("switchGameMode",new object[]{mode});
		}
		/// <summary>
		///Synchronizing Headset Posture and Remote Orientation to the Mobile
		/// </summary>
		/// <param name="player">Player.</param>
		/// <param name="x">The x coordinate</param>
		/// <param name="y">The y-coordinate</param>
		/// <param name="z">The z-coordinate</param>
		/// <param name="yaw">Yaw</param>
		/// <param name="roll">Roll</param>
		/// <param name="pitch">Pitch</param>
		public static void syncPoseState(int player,float x,float y,float z,float yaw,float roll,float pitch){
			// The C# name differs from the Java one: syncPoseState forwards to "sendFeedbackPose".
			// The argument order x, y, z, yaw, roll, pitch must match the Java signature exactly,
			// since CallStatic matches by position and type.
			PelvomexSDK_Android.Activity_Android.CallStatic("sendFeedbackPose",new object[]{player,x, y, z, yaw, roll, pitch});

		}
		/// <summary>
		///Start an infinite mode vibration event
		/// </summary>
		/// <param name="player">Player.</param>
		/// <param name="id">Event id</param>
		/// <param name="strength">Intensity of vibration(1 ~ 4)</param>
		public static void startFeedbackEvent(int player,int id,float strength){
			PelvomexSDK_Android.Activity_Android.CallStatic("startFeedbackEvent",new object[]{player,id,strength});

		}
		/// <summary>
		///Start an infinite mode 3D spacial vibration event
		/// </summary>
		/// <param name="player">Player.</param>
		/// <param name="id">Event id</param>
		/// <param name="axis">(float[] 0~1f) event vibrating position contributions in X-, Y-, Z-coordinates.</param>
		/// <param name="strength">Intensity of vibration(1 ~ 4)</param>
		public static void startFeedbackEvent(int player,int id,float[] axis,float strength){
			// The axis array is passed as a Java float[] and, per the summary, holds X, Y, Z
			// contributions in that order, each from 0 to 1.
			PelvomexSDK_Android.Activity_Android.CallStatic("startFeedbackEvent",new object[]{player,id,axis,strength});
		}
		/// <summary>
		///Vibration speed for set motor（(1)
		///(Unit limit：1Hz to 250HZ
		///Default speed：250hz）
		/// 
		///接口内将按如下计算：
		/// 
		///positive speed = int（1000*（1/注入速度））* 0.75；
		///negative speed = int（1000*（1/注入速度））* 0.25；
		/// </summary>
		/// <param name="player">Player.</param>
		/// <param name="speed">Vibration speed</param>
		/// <param name="gspeed">Vibration speed for G-motor</param>
		public static void setFeedbackSpeed(int player,float speed,float gspeed){
			// Speeds are limited to 1 to 250, with 250 as the default, according to the summary
			// above.
			PelvomexSDK_Android.Activity_Android.CallStatic("setFeedbackSpeed",new object[]{player,speed,gspeed});
		}

		/// <summary>
		///Vibration speed for set motor（(1)
		///(Unit limit：1Hz to 250HZ
		///Default speed：250hz）
		/// 
		///Axis order (X-, Y-, Z-coordinates)
		///接口内将按如下计算：
		/// 
		///positive speed = int（1000*（1/注入速度））* 0.75；
		///negative speed = int（1000*（1/注入速度））* 0.25；
		/// </summary>
		/// <param name="player">Player.</param>
		/// <param name="speed">Vibration speed</param>
		/// <param name="gspeed">Vibration speed for G-motor</param>
		public static void setFeedbackSpeed(int player,float[] speed,float[] gspeed){
			// Both arrays follow X, Y, Z axis order. By the summary's formula a speed of 250 gives
			// int(1000 / 250) = 4, so a positive part of 3 and a negative part of 1.
			PelvomexSDK_Android.Activity_Android.CallStatic("setFeedbackSpeed",new object[]{player,speed,gspeed});
		}
		/// <summary>
		///Stop the vibration of a point motor
		/// 
		/// Axis order (X-, Y-, Z-coordinates)
		/// </summary>
		/// <param name="playerOrder">Player order.</param>
		/// <param name="pos">event vibrating position in X-, Y-, and Z-coordinates.</param>
		public static void stopFeedbackMotor(int playerOrder,int pos){
			PelvomexSDK_Android.Activity_Android.CallStatic("stopFeedbackMotor",new object[]{playerOrder,pos});
		}
		/// <summary>
		///Start a vibration of a point motor(in ms)
		/// 
		/// Axis order (X-, Y-, Z-coordinates)
		/// </summary>
		/// <param name="playerOrder">Player order.</param>
		/// <param name="pos">event vibrating position in X-, Y-, and Z-coordinates.</param>
		/// <param name="duration">Vibration time(in ms).</param>
		public static void startFeedbackMotor(int playerOrder,int pos,long duration){
			// duration is a long so it maps to a Java long; passing an int here would select a
			// different Java signature.
			PelvomexSDK_Android.Activity_Android.CallStatic("startFeedbackMotor",new object[]{playerOrder,pos,duration});
		}
		/// <summary>
		///End a vibration event
		/// </summary>
		/// <param name="player">Player.</param>
		/// <param name="id">Event id.</param>
		public static void endFeedbackEvent(int player, int id){
			PelvomexSDK_Android.Activity_Android.CallStatic("endFeedbackEvent",new object[]{player,id});
		}
		/// <summary>
		///Low Longevity Vibration Mode 
		///=======================================================
		///Suspended preferentially, and only vibrate when certain sync points are not triggered （e.g. Rocking Motion).
		/// </summary>
		public static void syncFeedbackOnce(){
			PelvomexSDK_Android.Activity_Android.CallStatic("syncFeedbackOnce");
		}
		/// <summary>
		///Stick Demo.
		/// </summary>
		public static void startStickSim(){
			PelvomexSDK_Android.Activity_Android.CallStatic("startStickSim");
		}
		public static bool isDeviceConnected()
		{
			// The generic CallStatic reads the Java boolean return value; the result comes
			// straight from the service on each call and is not cached.
			return PelvomexSDK_Android.Activity_Android.CallStatic<bool>("isDeviceConnected");
		}
	}
}
