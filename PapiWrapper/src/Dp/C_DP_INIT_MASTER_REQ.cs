/*
 * Holds settings as byte fields plus a 32-entry signed byte name buffer, MasterClass2Name, and
 * every property is a direct field accessor with no checks.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_INIT_MASTER_REQ
	{
		byte _masterDefaultAddress;
		byte _masterClass2;
		sbyte[] _masterClass2Name;
		byte _lowestSlaveAddress;
		byte _slaveIOAddressMode;
		byte _clearOutputs;
		byte _autoRemoteServices;
		byte _cyclicDataTransfer;
		byte _dummy;

		/// <summary>
		/// Allocates MasterClass2Name as 32 zeroed sbytes, so a shorter name leaves trailing zeros.
		/// The setter accepts arrays of any length, so the 32-entry size holds only until the array
		/// is replaced.
		/// </summary>
		public C_DP_INIT_MASTER_REQ()
		{
			_masterClass2Name = new sbyte[32];
		}
		#region [Getter & Setter]
		public byte MasterDefaultAddress{
			get{ return _masterDefaultAddress; }
			set{ _masterDefaultAddress = value; }
		}

		public byte MasterClass2{
			get { return _masterClass2; }
			set { _masterClass2 = value; }
		}

		/// <summary>
		/// sbyte elements range from -128 to 127, so byte values above 127 must be cast; for
		/// example, (sbyte)0xC3 is -61.
		/// </summary>
		public sbyte[] MasterClass2Name{
			get {	return _masterClass2Name; }
			set { _masterClass2Name = value; }
		}

		public byte LowestSlaveAddress{
			get { return _lowestSlaveAddress; }
			set { _lowestSlaveAddress = value; }
		}

		public byte SlaveIOAddressMode{
			get { return _slaveIOAddressMode; }
			set { _slaveIOAddressMode = value; }
		}

		public byte ClearOutputs{
			get { return _clearOutputs;	}
			set { _clearOutputs = value; }
		}

		public byte AutoRemoteServices{
			get { return _autoRemoteServices; }
			set{ _autoRemoteServices = value; }
		}

		public byte CyclicDataTransfer{
			get{ return _cyclicDataTransfer; }
			set{ _cyclicDataTransfer = value; }
		}
		#endregion
	}
}
