/*
 * Holds three bytes, ReqAdd, AreaCode and Activate, in a plain mutable object where each property
 * reads and writes its own private field without checks.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_ACT_PARAM_IND
	{
		byte _reqAdd;
		byte _areaCode;
		byte _activate;
		byte _dummy;

		#region [Getter & Setter]
		public byte ReqAdd
		{
			get { return _reqAdd; }
			set { _reqAdd = value; }
		}

		public byte AreaCode
		{
			get {	return _areaCode; }
			set { _areaCode = value; }
		}

		public byte Activate
		{
			get { return _activate; }
			set { _activate = value; }
		}
		#endregion
	}
}
