/*
 * Pairs a byte RemAdd with a C_DP_CFG_DATA object.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_CHK_CFG_REQ
	{
		byte _remAdd;
		byte _dummy;
		C_DP_CFG_DATA _cfgData;

		/// <summary>
		/// Creates a new C_DP_CFG_DATA, so CfgData is non-null until a caller assigns null.
		/// </summary>
		public C_DP_CHK_CFG_REQ()
		{
			_cfgData = new C_DP_CFG_DATA();
		}

		#region [Getter & Setter]
        public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}
		
		public C_DP_CFG_DATA CfgData
		{
			get { return _cfgData; }
			set { _cfgData = value; }
		}

		#endregion
	}
}
