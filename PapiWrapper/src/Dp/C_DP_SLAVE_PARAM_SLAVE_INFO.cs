/*
 * Holds three ushort values, DiagEntries, OffsetInputs and OffsetOutputs, and four bytes,
 * NumberInputs, NumberOutputs, SlFlag and SlaveType.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_SLAVE_PARAM_SLAVE_INFO
	{
		ushort _diagEntries;
		ushort _offsetInputs;
		ushort _offsetOutputs;
		byte _numberInputs;
		byte _numberOutputs;
		byte _slFlag;
		byte _slaveType;

		#region [Getter & Setter]
        /// <summary>
        /// DiagEntries is unsigned here, from 0 to 65535, while C_DP_SLAVE_PARAM_SYS_INFO and
        /// C_DP_GET_SLAVE_DIAG_CON keep it as a signed short.
        /// </summary>
        public ushort DiagEntries
		{
			get { return _diagEntries; }
			set { _diagEntries = value; }
		}

		public ushort OffsetInputs
		{
			get { return _offsetInputs; }
			set { _offsetInputs = value; }
		}

		public ushort OffsetOutputs
		{
			get { return _offsetOutputs; }
			set { _offsetOutputs = value; }
		}

		/// <summary>
		/// NumberInputs and NumberOutputs are bytes capped at 255, while the offsets are ushort
		/// values.
		/// </summary>
		public byte NumberInputs
		{
			get { return _numberInputs; }
			set { _numberInputs = value; }
		}

		public byte NumberOutputs
		{
			get { return _numberOutputs; }
			set { _numberOutputs = value; }
		}

		public byte SlFlag
		{
			get { return _slFlag; }
			set { _slFlag = value; }
		}

		public byte SlaveType
		{
			get { return _slaveType; }
			set { _slaveType = value; }
		}
		#endregion
	}
}
