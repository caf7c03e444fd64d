/*
 * Pairs a byte RemAdd with a C_DP_PRM_DATA object.
 */
namespace PapiWrapper.Dp
{
	public class C_DP_SET_PRM_REQ
	{
		byte _remAdd;
		byte _dummy;
		C_DP_PRM_DATA _prmData;

		/// <summary>
		/// Creates a new C_DP_PRM_DATA, so PrmData is non-null until a caller assigns null.
		/// </summary>
		public C_DP_SET_PRM_REQ()
		{
			_prmData = new C_DP_PRM_DATA();
		}

		#region [Getter & Setter]
		public byte RemAdd
		{
			get { return _remAdd; }
			set { _remAdd = value; }
		}

		public C_DP_PRM_DATA PrmData
		{
			get { return _prmData; }
			set { _prmData = value; }
		}
		#endregion
	}
}
