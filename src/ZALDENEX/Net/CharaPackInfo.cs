/*
 * Stores a character pack's ID and version and reads or writes them as two int32 values, 8 bytes
 * in that order; Dump logs both.
 */
using System.IO;
using ZALDENEX.IO;
using System;

namespace ZALDENEX.Net
{
	public class CharaPackInfo
	{
		public CharaPackInfo (int id, int version)
		{
			ID = id;
			Version = version;
		}

		public CharaPackInfo ()
		{
		}

		public int ID{ get; protected set; }

		public int Version{ get; protected set; }

		public virtual void Pack (BinaryWriter writer)
		{
			writer.Write (ID);
			writer.Write (Version);
		}

		/// <summary>
		/// Reads in the order Pack writes, so a written record read back restores both values.
		/// </summary>
		public virtual void Unpack (BinaryReader reader)
		{
			ID = reader.ReadInt32 ();
			Version = reader.ReadInt32 ();
		}

		/// <summary>
		/// Example: ID 21 and Version 5 log "ID      : 21" and "Version : 5".
		/// </summary>
		public void Dump ()
		{
			var result = string.Empty;
			result += "ID      : " + ID + "\n";
			result += "Version : " + Version + "\n";
			UnityEngine.Debug.Log (result);
		}
	}
}
