/*
 * Holds a ushort IdentNumber and four byte version values, each behind a plain property with no
 * checks.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_SET_IDENT_NUMBER
	{
		ushort _identNumber;
		byte _dpHardwareVersion;
		byte _dpFirmwareVersion;
		byte _userHardwareVersion;
		byte _userFirmwareVersion;

		#region [Getter & Setter]
		/// <summary>
		/// IdentNumber is a single 16-bit value from 0 to 65535, unlike the separate high and low
		/// bytes kept in C_DP_MASTER_STATUS.
		/// </summary>
		public ushort IdentNumber
		{
			get { return _identNumber; }
			set { _identNumber = value; }
		}

		public byte DpHardwareVersion
		{
			get { return _dpHardwareVersion; }
			set { _dpHardwareVersion = value; }
		}

		public byte DpFirmwareVersion
		{
			get { return _dpFirmwareVersion; }
			set { _dpFirmwareVersion = value; }
		}

		public byte UserHardwareVersion
		{
			get { return _userHardwareVersion; }
			set { _userHardwareVersion = value; }
		}

		public byte UserFirmwareVersion
		{
			get { return _userFirmwareVersion; }
			set { _userFirmwareVersion = value; }
		}
		#endregion
	}
}
