// Stand-in for the phone's Java side, reached in the game through the Unity engine: each call prints
// itself and answers default(T); a static Java object is answered with a stand-in object.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Console.WriteLine($"java: {className}.{methodName}({string.Join(", ", args)})");
			return default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			Console.WriteLine($"java: {className}.{fieldName}");
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default;
		}
	}
}
