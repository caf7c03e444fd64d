/*
 * Holds the bytes LoadedSlaves and ActiveSlaves, a signed short DiagEntries and a ushort
 * SlaveIOImageLen.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_SLAVE_PARAM_SYS_INFO
	{
		byte _loadedSlaves;
		byte _activeSlaves;
		short _diagEntries;
		ushort _slaveIOImageLen;

		#region [Getter & Setter]
		public byte LoadedSlaves
		{
			get { return _loadedSlaves; }
			set { _loadedSlaves = value; }
		}

		public byte ActiveSlaves
		{
			get { return _activeSlaves; }
			set { _activeSlaves = value; }
		}

		/// <summary>
		/// DiagEntries is signed, so it ranges from -32768 to 32767, and it can be negative.
		/// </summary>
		public short DiagEntries
		{
			get { return _diagEntries; }
			set { _diagEntries = value; }
		}

		public ushort SlaveIOImageLen
		{
			get { return _slaveIOImageLen; }
			set { _slaveIOImageLen = value; }
		}
		#endregion
	}
}
