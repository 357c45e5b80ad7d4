// Stand-in for the Android platform: the Java.Lang types as Xamarin binds them, only what the app calls.
using System;

namespace Java.Lang
{
    public class Object
    {
        private object value;

        public Class Class { get { return new Class(GetType()); } }

        /// <summary>
        /// An int becomes a plain Object holding it here, where Xamarin wraps it in a
        /// Java.Lang.Integer.
        /// </summary>
        public static implicit operator Object(int value)
        {
            return new Object() { value = value };
        }

        public override string ToString()
        {
            return value != null ? value.ToString() : base.ToString();
        }
    }

    public class Class : Object
    {
        public Class(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }

    public interface IRunnable
    {
        void Run();
    }

    public interface ICharSequence
    {
    }
}

// Namespaces that the app only imports.
namespace Java.Util { internal class Placeholder { } }
namespace Java.IO { internal class Placeholder { } }
namespace Android.Runtime { internal class Placeholder { } }
namespace Android.Util { internal class Placeholder { } }
namespace Android.Locations { internal class Placeholder { } }
namespace Android.Bluetooth { internal class Placeholder { } }
namespace Android.Views.InputMethods { internal class Placeholder { } }
