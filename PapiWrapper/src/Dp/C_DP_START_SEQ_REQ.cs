/*
 * Holds the bytes RemAdd and AreaCode plus a ushort Timeout from 0 to 65535, and nothing here
 * gives Timeout a unit.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_START_SEQ_REQ
	{
		byte _remAdd;
		byte _areaCode;
		ushort _timeout;

		#region [Getter & Setter]
		public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}

		public byte AreaCode
		{
			get { return _areaCode; }
			set { _areaCode = value; }
		}

		public ushort Timeout
		{
			get { return _timeout; }
			set { _timeout = value; }
		}
		#endregion
	}
}
