// Stands in for a fresh Unity player process: the static state of the game and the stand-ins goes back to its start.
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace Player
{
    public static class StaticState
    {
        // The game's types (global namespace and GoogleMobileAds.Android) get their static fields cleared and
        // their type initializers run again; types with readonly statics only get the clearing.
        public static void Reset()
        {
            foreach (Type t in typeof(UIManager).Assembly.GetTypes())
            {
                if ((t.Namespace != null && t.Namespace != "GoogleMobileAds.Android") || t.ContainsGenericParameters
                    || t.IsDefined(typeof(CompilerGeneratedAttribute), false) || t.Name.StartsWith("<"))
                    continue;
                FieldInfo[] fields = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                foreach (FieldInfo f in fields)
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer != null && !fields.Any(f => f.IsInitOnly))
                    Rerun(t.TypeInitializer);
            }
            com.words.course.wordgame.MainActivity.Reset();
            com.calrilio.notification.AndroidNotificator.Reset();
            com.calrilio.window.UnlockScreenReceiver.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        }

        // Reflection runs a type initializer only once per process, so it is called from emitted code.
        static void Rerun(ConstructorInfo initializer)
        {
            DynamicMethod call = new DynamicMethod("rerun", null, Type.EmptyTypes, initializer.Module, true);
            ILGenerator il = call.GetILGenerator();
            il.Emit(OpCodes.Call, initializer);
            il.Emit(OpCodes.Ret);
            ((Action)call.CreateDelegate(typeof(Action)))();
        }
    }
}
