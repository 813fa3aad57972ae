// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJNIHelper).
// The game reaches it only when Application.platform is Android, which never happens here, so every
// member only throws NotSupportedException.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException("AndroidJavaObject.Call"); }

		public T Get<T>(string fieldName) { throw new NotSupportedException("AndroidJavaObject.Get"); }

		public IntPtr GetRawObject() { throw new NotSupportedException("AndroidJavaObject.GetRawObject"); }

		public T GetStatic<T>(string fieldName) { throw new NotSupportedException("AndroidJavaObject.GetStatic"); }

		public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException("AndroidJavaObject.CallStatic"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { throw new NotSupportedException("AndroidJavaClass " + className); }
	}

	public static class AndroidJNIHelper
	{
		public static T ConvertFromJNIArray<T>(IntPtr array) { throw new NotSupportedException("AndroidJNIHelper.ConvertFromJNIArray"); }
	}
}
