// Stand-in for the Unity engine: a Java class of the device. A call is logged with its class,
// method and arguments, and answered with what the host set for that class and method (a function
// of the arguments is called with them), else the type's default (a string: empty).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaClass : IDisposable
	{
		internal static Dictionary<string, object> s_answers = new Dictionary<string, object>();

		string m_className;

		public AndroidJavaClass(string className)
		{
			m_className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaClass " + m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			object answer;
			if (s_answers.TryGetValue(m_className + "." + methodName, out answer))
			{
				return (T)(answer is Func<object[], object> ? ((Func<object[], object>)answer)(args) : answer);
			}
			return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
		}

		public void Dispose()
		{
		}
	}
}
