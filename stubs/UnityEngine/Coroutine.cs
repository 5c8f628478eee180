// Stand-in for the Unity engine: coroutines and what they may wait for. A routine waits a frame on
// null or a number, game time on WaitForSeconds, and the end of another on its Coroutine.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal bool m_done;
		IEnumerator m_routine;
		object m_wait;
		int m_frame;
		float m_until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		internal bool Ready
		{
			get
			{
				if (m_wait is WaitForSeconds)
				{
					return Time.time >= m_until;
				}
				if (m_wait is Coroutine)
				{
					return ((Coroutine)m_wait).m_done;
				}
				return Player.s_frameCount > m_frame;
			}
		}

		internal void Step()
		{
			try
			{
				m_done = !m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				m_done = true;
			}
			if (!m_done)
			{
				m_wait = m_routine.Current;
				m_frame = Player.s_frameCount;
				if (m_wait is WaitForSeconds)
				{
					m_until = Time.time + ((WaitForSeconds)m_wait).m_seconds;
				}
			}
		}
	}
}
