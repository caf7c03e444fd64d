/*
 * Holds the bytes ReqAdd and AreaCode plus a ushort Timeout from 0 to 65535, and nothing here
 * gives Timeout a unit.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_START_SEQ_IND
	{
		byte _reqAdd;
		byte _areaCode;
		ushort _timeout;

		#region [Getter & Setter]
		public byte ReqAdd
		{
			get { return _reqAdd; }
			set { _reqAdd = value; }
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
