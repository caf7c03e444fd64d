/*
 * Holds three bytes, RemAdd, AreaCode and Activate, in a plain mutable object where each property
 * reads and writes its own private field without checks.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_ACT_PARAM_REQ
	{
		byte _remAdd;
		byte _areaCode;
		byte _activate;
		byte _dummy;

		#region [Getter & Setter]
		public byte RemAdd
		{
			get { return _remAdd;	}
			set { _remAdd = value; }
		}

		public byte AreaCode
		{
			get { return _areaCode; }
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
