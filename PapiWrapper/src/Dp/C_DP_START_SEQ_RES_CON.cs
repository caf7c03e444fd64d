/*
 * Holds a ushort Status and a byte MaxLenDataUnit, which is at most 255, and the third private
 * byte has no property.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_START_SEQ_RES_CON
	{
		ushort _status;
		byte _maxLenDataUnit;
		byte _dummy;

		#region [Getter & Setter]
		public ushort Status
		{
			get { return _status; }
			set { _status = value; }
		}

		public byte MaxLenDataUnit
		{
			get { return _maxLenDataUnit; }
			set { _maxLenDataUnit = value; }
		}
		#endregion
	}
}
