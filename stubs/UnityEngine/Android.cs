// Stand-in for Unity's bridge to Android's Java: classes and objects record what they are told, and
// an activity's startActivity prints the intent that it was given. Java calls a proxy's method by
// name through Invoke.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// How the object came to be (a class name, a static field or a call) and what it was told.
		readonly string origin;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { origin = className + Describe(args); }

		public T GetStatic<T>(string fieldName) { return Result<T>(origin + "." + fieldName); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(origin + "." + methodName + Describe(args)); }
		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return Result<T>(origin + "." + methodName + Describe(args));
		}
		public void Call(string methodName, params object[] args)
		{
			calls.Add(methodName + Describe(args));
			if (methodName == "startActivity") Console.WriteLine("Android: startActivity " + Describe(args));
		}

		static T Result<T>(string origin)
		{
			return typeof(T) == typeof(string) ? (T)(object)origin : (T)(object)new AndroidJavaObject(origin);
		}

		// An object shows as its origin and, after a colon, its calls.
		public override string ToString() { return origin + (calls.Count > 0 ? ": " + string.Join(", ", calls) : ""); }
		static string Describe(object[] args)
		{
			return args.Length == 0 ? "" : "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : "" + a)) + ")";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

		// Java calls the proxy's method of that name.
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			return (AndroidJavaObject)Host.Find(GetType(), methodName).Invoke(this, args);
		}
	}
}
