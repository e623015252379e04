/*
 * ID-keyed records read from and written to binary streams; ISplitPackDataInfo adds SplitID.
 */
using System.IO;

namespace ZALDENEX
{
	public interface IPackDataInfo
	{
		int ID { get; }

		void ReadFrom( BinaryReader stream );
		void WriteTo( BinaryWriter stream );
	}

	public interface ISplitPackDataInfo : IPackDataInfo
	{
		int SplitID { get; }
	}
}
