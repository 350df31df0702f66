// Stand-in for the device behind AndroidJavaObject/AndroidJavaClass: every call is printed (class,
// method, arguments) so a share intent or an alarm can be read, and answered plainly.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			if (!(this is AndroidJavaClass)) Engine.Print("[Android] new " + className + "(" + Join(args) + ")");
		}

		protected static string Join(object[] args)
		{
			return args == null ? "" : string.Join(", ", args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).className : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture)));
		}

		public void Call(string method, params object[] args) { Engine.Print("[Android] " + className + "." + method + "(" + Join(args) + ")"); }
		public T Call<T>(string method, params object[] args)
		{
			Call(method, args);
			return Answer<T>(method, method == "getLaunchIntentForPackage" ? className + ".launchIntent" : className);
		}
		public void CallStatic(string method, params object[] args) { Engine.Print("[Android] " + className + "." + method + "(" + Join(args) + ")"); }
		public T CallStatic<T>(string method, params object[] args)
		{
			CallStatic(method, args);
			return Answer<T>(method, className + "." + method);
		}
		public T GetStatic<T>(string field) { return Answer<T>(field, field); }

		// A method returning an object gives a handle that names where it came from; a string field
		// gives its own name; a notification message is empty.
		static T Answer<T>(string member, string handle)
		{
			if (typeof(T) == typeof(string)) return (T)(object)(member == "getNotificationMessage" ? "" : member);
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaClass(member == "currentActivity" ? "currentActivity" : handle);
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
