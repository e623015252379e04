// Stand-in for the Unity engine (headless): Coroutine, an IEnumerator the frame driver advances, and what it waits for.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { NextFrame, Seconds, EndOfFrame, Routine, Async }

		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_methodName;
		internal bool m_done;
		Wait m_wait;
		int m_yieldFrame;
		bool m_yieldAtEnd;
		float m_until;
		object m_async;
		PropertyInfo m_isDone;
		Coroutine m_waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_owner = owner;
			m_routine = routine;
			m_methodName = methodName;
		}

		internal void Stop()
		{
			m_done = true;
		}

		// True when the thing it waits for has come, in the normal (after Update) or end-of-frame phase.
		internal bool Ready(bool endOfFrame)
		{
			if (m_done) return false;
			int frame = Time.frameCount;
			switch (m_wait)
			{
			case Wait.EndOfFrame: return endOfFrame && (frame > m_yieldFrame || !m_yieldAtEnd);
			case Wait.Routine: return false;
			case Wait.Seconds: return !endOfFrame && frame > m_yieldFrame && Time.time >= m_until;
			case Wait.Async: return !endOfFrame && frame > m_yieldFrame && IsDone();
			default: return !endOfFrame && frame > m_yieldFrame;
			}
		}

		internal bool WaitsOnAsync() { return !m_done && m_wait == Wait.Async && !IsDone(); }
		bool IsDone() { return (bool)m_isDone.GetValue(m_async, null); }

		// Runs the routine to its next yield and records what it waits for.
		internal void Advance()
		{
			if (m_done) return;
			bool more;
			try { more = m_routine.MoveNext(); }
			catch (Exception e) { Engine.LogException(e); more = false; }
			if (!more || m_done) { Finish(); return; }
			object cur = m_routine.Current;
			m_yieldFrame = Time.frameCount;
			m_yieldAtEnd = Engine.s_inEndOfFrame;
			m_wait = Wait.NextFrame;
			if (cur is WaitForSeconds) { m_wait = Wait.Seconds; m_until = Time.time + ((WaitForSeconds)cur).m_Seconds; }
			else if (cur is WaitForEndOfFrame) m_wait = Wait.EndOfFrame;
			else if (cur is IEnumerator) cur = Engine.StartCoroutine(m_owner, (IEnumerator)cur, null);
			if (cur is Coroutine)
			{
				Coroutine c = (Coroutine)cur;
				if (!c.m_done) { m_wait = Wait.Routine; c.m_waiter = this; }
			}
			else if (cur != null && m_wait == Wait.NextFrame)
			{
				// Any yielded object with a public bool isDone is waited on, unlike Unity, which
				// waits only on its own async operations and yield instructions.
				PropertyInfo p = cur.GetType().GetProperty("isDone", BindingFlags.Public | BindingFlags.Instance);
				if (p != null && p.PropertyType == typeof(bool)) { m_wait = Wait.Async; m_async = cur; m_isDone = p; }
			}
		}

		void Finish()
		{
			m_done = true;
			Coroutine w = m_waiter;
			m_waiter = null;
			if (w != null && !w.m_done && w.m_wait == Wait.Routine) w.Advance();
		}
	}
}
