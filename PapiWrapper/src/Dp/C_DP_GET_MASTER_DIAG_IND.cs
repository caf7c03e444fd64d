/*
 * Holds two bytes, ReqAdd and Identifier, each kept in its own private field with no validation.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_GET_MASTER_DIAG_IND
	{
		byte _reqAdd;
		byte _identifier;

		#region [Getter & Setter]
		public byte ReqAdd
		{
			get { return _reqAdd; }
			set { _reqAdd = value; }
		}

		public byte Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}
		#endregion
	}
}
