/*
 * Holds a ushort Status, a raw byte buffer SlaveParamData with its own DataLen, and seven optional
 * sub-objects typed C_DP_SLAVE_PARAM_HEADER, C_DP_PRM_DATA, C_DP_CFG_DATA, C_DP_AAT_DATA,
 * C_DP_SLAVE_USER_DATA, C_DP_SLAVE_PARAM_SLAVE_INFO and C_DP_SLAVE_PARAM_SYS_INFO. Nothing in the
 * class fills the typed objects from the raw bytes, so a caller assigns whichever ones apply.
 */
using PapiWrapper.Dp;

namespace PapiWrapper.Dp
{
	public class C_DP_GET_SLAVE_PARAM_CON
	{
		C_DP_SLAVE_PARAM_HEADER _slaveParamHeader;
		C_DP_PRM_DATA _slaveParamPrmData;
		C_DP_CFG_DATA _slaveParamCfgData;
		C_DP_AAT_DATA _slaveParamAatData;
		C_DP_SLAVE_USER_DATA _slaveParamUserData;
		C_DP_SLAVE_PARAM_SLAVE_INFO _slaveParamSlaveInfo;
		C_DP_SLAVE_PARAM_SYS_INFO _slaveParamSysInfo;
		ushort _status;
		ushort _dataLen;
		byte[] _slaveParamData;

		/// <summary>
		/// SlaveParamData starts as an empty array while every typed sub-object is set to null, so
		/// readers must check each one for null before use.
		/// </summary>
		public C_DP_GET_SLAVE_PARAM_CON()
		{
			_slaveParamData = new byte[0];
			slaveParamHeader = null;
			slaveParamPrmData = null;
			slaveParamCfgData = null;
			slaveParamAatData = null;
			slaveParamUserData = null;
			slaveParamSlaveInfo = null;
			slaveParamSysInfo = null;
		}

		#region [Getter & Setter]
		public ushort Status
		{
			get { return _status; }
			set { _status = value; }
		}

		/// <summary>
		/// DataLen is independent of SlaveParamData.Length and changes only when set directly.
		/// </summary>
		public ushort DataLen
		{
			get { return _dataLen; }
			set { _dataLen = value; }
		}

		public byte[] SlaveParamData
		{
			get { return _slaveParamData; }
			set { _slaveParamData = value; }
		}

		public C_DP_SLAVE_PARAM_HEADER slaveParamHeader
		{
			get { return _slaveParamHeader; }
			set { _slaveParamHeader = value; }
		}

		public C_DP_PRM_DATA slaveParamPrmData
		{
			get { return _slaveParamPrmData; }
			set { _slaveParamPrmData = value; }
		}

		public C_DP_CFG_DATA slaveParamCfgData
		{
			get { return _slaveParamCfgData; }
			set { _slaveParamCfgData = value; }
		}

		public C_DP_AAT_DATA slaveParamAatData
		{
			get { return _slaveParamAatData; }
			set { _slaveParamAatData = value; }
		}

		public C_DP_SLAVE_USER_DATA slaveParamUserData
		{
			get { return _slaveParamUserData; }
			set { _slaveParamUserData = value; }
		}

		public C_DP_SLAVE_PARAM_SLAVE_INFO slaveParamSlaveInfo
		{
			get { return _slaveParamSlaveInfo; }
			set { _slaveParamSlaveInfo = value; }
		}

		public C_DP_SLAVE_PARAM_SYS_INFO slaveParamSysInfo
		{
			get { return _slaveParamSysInfo; }
			set { _slaveParamSysInfo = value; }
		}
		#endregion

    }
}
