// Stand-in for the Unity engine's UnityEvent and UnityAction (UnityEngine.Events).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Listeners added by code are not serialized, so a copy made by Instantiate starts with none.
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized]
		private List<Delegate> m_Calls = new List<Delegate>();

		// The calls set on the prefab (the view): copied by Instantiate, their target mapped into the copy.
		private List<Object> m_PersistentTargets = new List<Object>();
		private List<string> m_PersistentMethods = new List<string>();
		private List<Object> m_PersistentArguments = new List<Object>();

		private List<Delegate> Calls { get { return m_Calls ?? (m_Calls = new List<Delegate>()); } }

		internal void AddPersistentListener(MonoBehaviour target, string method, Object argument)
		{
			m_PersistentTargets.Add(target);
			m_PersistentMethods.Add(method);
			m_PersistentArguments.Add(argument);
		}

		protected void InvokePersistent()
		{
			for (int i = 0; i < m_PersistentTargets.Count; i++)
			{
				if (m_PersistentTargets[i] is MonoBehaviour mb && mb)
				{
					Scripts.Call(mb, m_PersistentMethods[i], m_PersistentArguments[i]);
				}
			}
		}
		protected void Add(Delegate call) { Calls.Add(call); }
		protected void Remove(Delegate call) { Calls.Remove(call); }
		protected Delegate[] Current() { return Calls.ToArray(); }
		public void RemoveAllListeners() { Calls.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }

		public void Invoke()
		{
			InvokePersistent();
			foreach (Delegate call in Current())
			{
				((UnityAction)call)();
			}
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }

		public void Invoke(T0 arg0)
		{
			InvokePersistent();
			foreach (Delegate call in Current())
			{
				((UnityAction<T0>)call)(arg0);
			}
		}
	}
}
