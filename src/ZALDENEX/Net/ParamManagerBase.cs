using System;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Holds one ParamFile per ParamName; the subclass decides how they are loaded.
	/// </summary>
	public abstract class ParamManagerBase
	{
		protected Dictionary<ParamName, ParamFile> m_loaderTable = new Dictionary<ParamName, ParamFile>();
		protected DownloadingProgessData m_progressData;
		protected Action<bool> m_didLoadComplete;
		protected int m_loadEndCount;

		protected ParamManagerBase()
		{
			foreach( ParamName name in Enum.GetValues( typeof( ParamName ) ) ) {
				m_loaderTable[name] = new ParamFile( name, DidLoadComplete );
			}
		}

		/// <summary>The loaded table of class T, which is named like its ParamName; null before it is loaded.</summary>
		public T GetParam<T>() where T : class, IMsgPack
		{
			return m_loaderTable[(ParamName)Enum.Parse( typeof( ParamName ), typeof( T ).Name )].Data as T;
		}

		/// <summary>Loads every table; loadComplete gets true on error.</summary>
		public abstract void BootLoad( DownloadingProgessData progressData, Action<bool> loadComplete );
		public abstract void CheckDownloadingNum( DownloadingProgessData progressData );
		public abstract void ClearLoaclCacheAll();
		public abstract void ClearLocalCache( VersionType type );
		/// <summary>Called by each ParamFile when its Load ends.</summary>
		protected abstract void DidLoadComplete( ParamFile loader );
	}
}
