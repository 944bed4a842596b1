using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using DataRangers;
using Fancy.Mob.Internal.UI;
using TTAds;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fancy.Mob.Tests
{
    /// <summary>
    /// The host's part: each test is a new run of the program in a new empty folder (where PlayerPrefs are kept).
    /// </summary>
    internal static class Engine
    {
        public static FancySettings Start()
        {
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("fancymob-test").FullName);
            return Restart();
        }

        /// <summary>
        /// Lets the ad SDK's thread answer what it was asked, then sets every static of the project and of the
        /// stand-ins back to its start value, as a new start of the program does; PlayerPrefs are read again from
        /// their file. Returns the settings asset, loaded afresh.
        /// </summary>
        public static FancySettings Restart()
        {
            BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            ((BlockingCollection<Action>)typeof(TTAdSdk).GetField("s_calls", statics).GetValue(null)).CompleteAdding();
            ((Thread)typeof(TTAdSdk).GetField("s_thread", statics).GetValue(null)).Join();

            Type[] types = new[] { typeof(FancyMob), typeof(GameObject), typeof(TTAdSdk), typeof(DataRangersSdk) }
                .SelectMany(type => type.Assembly.GetTypes()).Where(type => !type.ContainsGenericParameters).ToArray();
            foreach (Type type in types)
            {
                foreach (FieldInfo field in type.GetFields(statics).Where(field => !field.IsLiteral && !field.IsInitOnly))
                {
                    field.SetValue(null, null);
                }
                if (type.TypeInitializer != null)
                {
                    // Reflection's Invoke does not run a type initializer again; a call in IL does.
                    DynamicMethod initializer = new DynamicMethod("Init", null, Type.EmptyTypes, type.Module, true);
                    initializer.GetILGenerator().Emit(OpCodes.Call, type.TypeInitializer);
                    initializer.GetILGenerator().Emit(OpCodes.Ret);
                    initializer.Invoke(null, null);
                }
            }

            Application.version = "1.0.0";
            Application.identifier = "com.example.game";
            return Resources.Load<FancyMobLoader>(FancyMobLoader.DEFAULT_ASSET_NAME).GetSettings();
        }

        /// <summary>Frames of 0.1 s until done, for up to 10 s of real time.</summary>
        public static bool RunUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(1);
                EngineHost.RunFrame(0.1f);
            }
            return done();
        }

        public static void RunFrames(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / 0.1f); frame++)
            {
                EngineHost.RunFrame(0.1f);
            }
        }

        /// <summary>The game's no-internet notice: UINoInternet with its three texts.</summary>
        public static GameObject NoticePrefab()
        {
            GameObject notice = new GameObject("UINoInternet");
            UINoInternet ui = notice.AddComponent<UINoInternet>();
            ui.tips1 = AddChild<Text>(notice);
            ui.tips2 = AddChild<Text>(notice);
            ui.iosTips = AddChild<Text>(notice);
            EngineHost.KeepAsPrefab(notice);
            return notice;
        }

        private static T AddChild<T>(GameObject parent) where T : Component
        {
            GameObject child = new GameObject(typeof(T).Name);
            child.transform.parent = parent.transform;
            return child.AddComponent<T>();
        }
    }
}
