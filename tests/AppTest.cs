using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android;
using Stubs.Engine;
using Xunit;
using XBSlink.Android;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XBSlink.Tests
{
    /// <summary>
    /// Each test starts from fresh app statics, an engine stand-in on a free loopback port and the
    /// tab screen as the device starts it.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        private readonly StringWriter phone = new StringWriter();
        private readonly StringWriter engineLog = new StringWriter();
        protected readonly LinkEngine engine;

        protected AppTest()
        {
            ResetStatics();
            engine = new LinkEngine(0, "me", engineLog);
            EnvironmentEx.ENGINE_PORT = engine.Port;
            Device.Out = phone;
            Device.Start(typeof(MainTabActivity).Assembly);
        }

        public void Dispose()
        {
            EnvironmentEx.udp_client?.Stop();
            Device.Reset();
            engine.Dispose();
        }

        private static Dictionary<FieldInfo, object> pristine;

        /// <summary>
        /// The app keeps its state in statics: each gets back its first value, or a new object of the
        /// same class in place of a mutable one.
        /// </summary>
        public static void ResetStatics()
        {
            pristine ??= typeof(EnvironmentEx).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
            foreach (KeyValuePair<FieldInfo, object> field in pristine)
                field.Key.SetValue(null, field.Value == null || field.Value is string || field.Value.GetType().IsValueType
                    ? field.Value : Activator.CreateInstance(field.Value.GetType()));
        }

        protected string Phone { get { lock (Device.UiLock) return phone.ToString(); } }
        protected string EngineLog { get { lock (engineLog) return engineLog.ToString(); } }
        protected static string Screen { get { return Device.Screen(); } }

        protected static void Do(params string[] commands)
        {
            foreach (string command in commands)
                Device.Command(command);
        }

        protected static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The chat screen's Send is the first command to the service, which connects.
        /// </summary>
        protected void Connect()
        {
            Do("tap btnChatMessage");
            WaitFor(() => EnvironmentEx.NICKNAME == "me");
        }

        protected void Network(params string[] commands)
        {
            foreach (string command in commands)
                engine.Command(command);
        }
    }
}
