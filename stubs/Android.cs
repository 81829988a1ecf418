// Stand-in for Unity's bridge to Android's Java classes: enough of an intent and of the current
// activity for Button_Script.shareGame. startActivity prints "share: " with what the intent holds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		Dictionary<string, object> extras = new Dictionary<string, object>();

		public AndroidJavaObject(string className) { }

		/// <summary>setAction, setType and putExtra store their values and return the intent.</summary>
		public T Call<T>(string methodName, params object[] args)
		{
			extras[methodName == "putExtra" ? (string)args[0] : methodName] = args[^1];
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "startActivity")
				Console.WriteLine("share: " + string.Join(", ", ((AndroidJavaObject)args[0]).extras.Select(e => e.Key + " " + e.Value)));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		/// <summary>The activity, or an Intent constant such as ACTION_SEND: "android.intent.action.SEND".</summary>
		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject("android.app.Activity");
			var parts = fieldName.Split('_', 2);
			return (T)(object)("android.intent." + parts[0].ToLower() + "." + parts[1]);
		}
	}
}
