/*
 * Holds ReqAdd, AreaCode, a ushort AddOffset and a byte DataLen, all without checks.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_UPLOAD_IND
	{
		byte _reqAdd;
		byte _areaCode;
		ushort _addOffset;
		byte _dataLen;
		byte _dummy;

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

		public ushort AddOffset
		{
			get { return _addOffset;	}
			set { _addOffset = value; }
		}

		/// <summary>
		/// DataLen is a byte, so its range is 0 to 255, which is narrower than the ushort
		/// AddOffset.
		/// </summary>
		public byte DataLen
		{
			get { return _dataLen; }
			set { _dataLen = value; }
		}
		#endregion
	}
}
