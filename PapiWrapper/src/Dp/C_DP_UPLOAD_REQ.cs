/*
 * Holds RemAdd, AreaCode, a ushort AddOffset and a byte DataLen, all without checks.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_UPLOAD_REQ
	{
		byte _remAdd;
		byte _areaCode;
		ushort _addOffset;
		byte _dataLen;
		byte _dummy;

		#region [Getter & Setter]
		public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}
		
		public byte AreaCode
		{
			get { return _areaCode;	}
			set {	_areaCode = value; }
		}

		public ushort AddOffset
		{
			get { return _addOffset; }
			set { _addOffset = value; }
		}

		/// <summary>
		/// DataLen is a byte, so its range is 0 to 255, which is narrower than the ushort
		/// AddOffset.
		/// </summary>
		public byte DataLen
		{
			get {	return _dataLen; }
			set { _dataLen = value; }
		}
		#endregion
	}
}
