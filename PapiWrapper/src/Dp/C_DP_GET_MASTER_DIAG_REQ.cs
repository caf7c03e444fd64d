/*
 * Holds two bytes, RemAdd and Identifier, each kept in its own private field with no validation.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_GET_MASTER_DIAG_REQ
	{
		byte _remAdd;
		byte _identifier;

		#region [Getter & Setter]
		public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}

		public byte Identifier
		{
			get {	return _identifier; }
			set { _identifier = value; }
		}
		#endregion
	}
}
