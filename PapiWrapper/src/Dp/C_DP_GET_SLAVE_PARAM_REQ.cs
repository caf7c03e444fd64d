/*
 * Holds two bytes, Identifier and RemAdd, in private fields that are read and written without
 * checks.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_GET_SLAVE_PARAM_REQ
	{
		byte _identifier;
		byte _remAdd;

		#region [Getter & Setter]
		public byte Identifier
		{
			get { return _identifier; }
			set {	_identifier = value; }
		}
		
		public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}
		#endregion
	}
}
