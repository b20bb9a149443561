// Stand-in for Unity's Java player class com.unity3d.player.UnityPlayer: only its static
// currentActivity, the activity that the game runs in.
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = "UnityPlayerActivity";
    }
}
