// Plain stand-in for the game's Android activity with its ad and payment SDKs, not the activity
// itself: it prints and records each call, shows no ad and takes no payment. A payment always
// answers unpaid (BuyFailed), and the exit call answers Exit, both sent to the "IAP" object as
// the activity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		static AndroidJavaObject activity = new AndroidJavaObject();

		public AndroidJavaClass(string className)
		{
		}

		public T GetStatic<T>(string fieldName) where T : class
		{
			return fieldName == "currentActivity" ? activity as T : null;
		}
	}

	public class AndroidJavaObject
	{
		/// <summary>Each call made, as "method arguments".</summary>
		public static List<string> calls = new List<string>();

		public void Call(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			string call = (methodName + " " + string.Join(" ", args)).Trim();
			calls.Add(call);
			Console.WriteLine("activity: " + call);
			if (methodName == "payProduct")
				GameObject.Find("IAP")?.SendMessage("BuyFailed", args[0]);
			else if (methodName == "gameExit")
				GameObject.Find("IAP")?.SendMessage("Exit", "");
		}
	}
}
