// Stand-in for the Unity engine's MonoBehaviour, coroutines and yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		public void Invoke(string methodName, float time)
		{
			World.Invokes.Add(new World.Invocation { target = this, method = methodName, time = Time.time + time });
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			World.Coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in World.Coroutines)
			{
				if (co.m_Owner == this && co.m_Stack.Count > 0 && co.m_Stack[0] == routine)
				{
					co.m_Done = true;
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in World.Coroutines)
			{
				if (co.m_Owner == this)
				{
					co.m_Done = true;
				}
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	// A running coroutine: a stack of iterators (nested ones on top) and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly List<IEnumerator> m_Stack = new List<IEnumerator>();
		internal bool m_Done;
		internal object m_Wait;
		internal float m_WakeTime;
		internal int m_WakeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Add(routine);
		}

		internal bool Ready()
		{
			if (m_Done || Time.frameCount < m_WakeFrame || Time.time < m_WakeTime)
			{
				return false;
			}
			if (m_Wait is Coroutine co)
			{
				return co.m_Done;
			}
			if (m_Wait is AsyncOperation op)
			{
				return op.isDone;
			}
			return true;
		}

		internal void Step()
		{
			m_Wait = null;
			m_WakeTime = 0f;
			while (!m_Done)
			{
				IEnumerator top = m_Stack[m_Stack.Count - 1];
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (System.Exception e)
				{
					World.Report(e);
					m_Done = true;
					return;
				}
				if (!more)
				{
					m_Stack.RemoveAt(m_Stack.Count - 1);
					m_Done = m_Stack.Count == 0;
					continue;
				}
				object cur = top.Current;
				m_WakeFrame = Time.frameCount + 1;
				if (cur is WaitForSeconds w)
				{
					m_WakeTime = Time.time + w.m_Seconds;
				}
				else if (cur is Coroutine || cur is AsyncOperation)
				{
					m_Wait = cur;
				}
				else if (cur is IEnumerator nested)
				{
					m_Stack.Add(nested);
					continue;
				}
				return;
			}
		}
	}
}
