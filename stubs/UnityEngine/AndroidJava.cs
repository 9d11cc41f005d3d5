// Stand-in for the Unity engine's Java bridge and, behind it, the Java side of the channel SDKs.
// There is no Java VM: each call is logged. Where the Java side answers the game by a message to a
// scene object's method, the answer is sent on a later frame: sign-in (and sign-in after privacy
// consent) with the one local account below, an ad as watched to the end, a quit as a quit; the
// device's low-memory message is sent when the player asks for it (ReportLowMemory).
// A purchase never answers: only a test's call to ReportPurchasePaid reports one as paid.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// The one local account of the channel sign-in; the game server stand-in accepts its token.
		public const string LocalUid = "mi_local_1";
		public const string LocalOpenId = "mi_local_1";
		public const string LocalToken = "mi-local-token-1";

		private static readonly List<KeyValuePair<string, string>> s_Answers = new List<KeyValuePair<string, string>>();
		private static int s_AnswerFrame;
		private static int s_Orders;

		// The product key of the purchase that the Java side holds open, or null.
		public static string PendingPurchase { get; private set; }

		private readonly string m_Name;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_Name = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Java: " + m_Name + "." + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m_Name + "." + fieldName) : default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Java: " + m_Name + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
			switch (methodName)
			{
				case "Login":
				case "alertUserAgreement":
					Answer("SetIsLlogin", LocalUid + "|" + LocalOpenId + "|" + LocalToken);
					break;
				case "LoadAd":
					Answer("LoadAdEnd", "0");
					break;
				case "playVideoAd":
					Answer("ShowViewEnd", "0");
					break;
				case "MiPay":
					PendingPurchase = args.Length > 0 ? (string)args[0] : null;
					break;
				case "QuitGame":
					Application.Quit();
					break;
			}
		}

		// A test's own call: the Java side reports the open purchase as paid ("product|order").
		public static void ReportPurchasePaid()
		{
			if (PendingPurchase != null)
			{
				Answer("MIBuyCallBack", PendingPurchase + "|standin-order-" + ++s_Orders);
				PendingPurchase = null;
			}
		}

		// The device's low-memory message, as the Java side sends it to the game when memory runs low.
		public static void ReportLowMemory()
		{
			Answer("ReceiveMemoryWarning", "low memory");
		}

		private static void Answer(string method, string message)
		{
			s_Answers.Add(new KeyValuePair<string, string>(method, message));
			s_AnswerFrame = Time.frameCount + 1;
		}

		internal static void Deliver()
		{
			if (s_Answers.Count == 0 || Time.frameCount < s_AnswerFrame)
			{
				return;
			}
			KeyValuePair<string, string>[] answers = s_Answers.ToArray();
			s_Answers.Clear();
			foreach (KeyValuePair<string, string> a in answers)
			{
				// UnitySendMessage: to the first active scene object whose script has the method.
				MonoBehaviour receiver = World.Behaviours.Find(mb => !mb.m_Destroyed && mb.gameObject.activeInHierarchy
					&& mb.GetType().GetMethod(a.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null) != null);
				if (receiver == null)
				{
					Debug.LogError("Java: no scene object receives " + a.Key);
					continue;
				}
				receiver.gameObject.SendMessage(a.Key, a.Value);
			}
		}

		internal static void Reset()
		{
			s_Answers.Clear();
			PendingPurchase = null;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
