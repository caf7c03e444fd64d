/*
 * Holds seven byte status values, including identity bytes kept as separate high and low parts,
 * and a 9-byte Reserved buffer.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_MASTER_STATUS
	{
		byte _usifState;
		byte _identNumberHigh;
		byte _identNumberLow;
		byte _dpHardwareVersion;
		byte _dpFirmwareVersion;
		byte _userHardwareVersion;
		byte _userFirmwareVersion;
		byte[] _reserved;

		/// <summary>
		/// Reserved starts as nine zero bytes, and the setter can replace it with an array of a
		/// different length.
		/// </summary>
		public C_DP_MASTER_STATUS()
		{
			_reserved = new byte[9];
		}

		#region [Getter & Setter]
		public byte UsifState{
			get{ return _usifState;	}
			set { _usifState = value; }
		}

		/// <summary>
		/// IdentNumberHigh and IdentNumberLow are separate fields, and nothing here combines them
		/// into one value.
		/// </summary>
		public byte IdentNumberHigh{
			get{ return _identNumberHigh; }
			set{ _identNumberHigh = value;	}
		}

		public byte IdentNumberLow{
			get{ return _identNumberLow; }
			set{ _identNumberLow = value; }
		}

		public byte DpHardwareVersion{
			get{ return _dpHardwareVersion;	}
			set{ _dpHardwareVersion = value; }
		}

		public byte DpFirmwareVersion{
			get{ return _dpFirmwareVersion;	}
			set{ _dpFirmwareVersion = value; }
		}

		public byte UserHardwareVersion{
			get{ return _userHardwareVersion; }
			set{ _userHardwareVersion = value; }
		}

		public byte UserFirmwareVersion{
			get{ return _userFirmwareVersion; }
			set{	_userFirmwareVersion = value; }
		}

		public byte[] Reserved
		{
			get { return _reserved; }
			set { _reserved = value; }
		}
		#endregion
	}
}
