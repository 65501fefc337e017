// Stand-in for the game's Android activity: its ads and billing are not rebuilt. Every call is printed and kept in calls;
// what a call asks back is default: unpaid, false, status 0.
namespace UnityEngine {
	public class AndroidJavaObject {
		public static readonly List<(string className, string method, object[] args)> calls = new List<(string, string, object[])>();
		readonly string className;

		public AndroidJavaObject(string className) {
			this.className = className;
		}

		public void Call(string methodName, params object[] args) {
			calls.Add((className, methodName, args));
			Debug.Log($"Android: {className}.{methodName}({string.Join(", ", args)})");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}

		public void CallStatic(string methodName, params object[] args) => Call(methodName, args);

		public T CallStatic<T>(string methodName, params object[] args) {
			Call(methodName, args);
			return default;
		}

		/// <summary>
		/// Any field but currentActivity gives default here; Unity reads the Java field.
		/// </summary>
		public T GetStatic<T>(string fieldName) => fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject("com.unity.www.MainActivity") : default;
	}
}
