// Stands in for the Java class com.unity3d.player.UnityPlayer: the current activity and the message path from Java to the game.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static com.words.course.wordgame.MainActivity currentActivity = new com.words.course.wordgame.MainActivity();

        public static void UnitySendMessage(string gameObjectName, string method, string message)
        {
            EngineHost.RunOnMainThread(() =>
            {
                GameObject target = GameObject.Find(gameObjectName);
                if (target != null)
                    target.SendMessage(method, message);
                else
                    Debug.Log("[Android] no object " + gameObjectName + " for " + method);
            });
        }
    }
}
