using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MeldavelMC.Unity.Net
{
	/// <summary>
	/// Runs queued steps one after another: Run yields each pushed coroutine in turn on the
	/// behaviour that starts it, then calls didEnd. Reset empties the queue, and a run that was
	/// reset ends without calling its didEnd.
	/// </summary>
	public class MCCoroutineChain : MonoBehaviour
	{
		private readonly Queue<IEnumerator> m_steps = new Queue<IEnumerator>();
		private int m_runID;

		public void Push( IEnumerator step )
		{
			m_steps.Enqueue( step );
		}

		public void Reset()
		{
			m_steps.Clear();
			m_runID++;
		}

		public IEnumerator Run( Action didEnd )
		{
			int runID = m_runID;
			while( m_steps.Count > 0 )
			{
				yield return m_steps.Dequeue();
				if( runID != m_runID ) yield break;
			}
			if( didEnd != null ) didEnd();
		}
	}
}
