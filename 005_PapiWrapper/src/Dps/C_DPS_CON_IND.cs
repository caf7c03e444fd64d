namespace PapiWrapper.Dps{

    /// <summary>
    /// Generic confirmation or indication carrying only a status word.
    /// </summary>
    public class C_DPS_CON_IND {
        private ushort _status;

        public ushort Status{
            get
            {
                ushort n = _status;
                return (n);
            }
            set{
                _status = value;
            }
        }

    }
}
