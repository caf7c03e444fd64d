/*
 * Represents an abort indication: LocallyGenerated, Subnet, Reason and a 16-bit AdditionalDetail.
 * Each is stored as given, with no range checks.
 */
namespace PapiWrapper.Dp{
    public class C_DP_ABORT_IND {
        private byte _locallyGenerated;
        private byte _subnet;
        private byte _reason;
        /// <summary>
        /// _dummy has no property and nothing here writes it, so it stays zero.
        /// </summary>
        private byte _dummy;
        private ushort _additionalDetail;

        public byte LocallyGenerated{
            get
            {
                return _locallyGenerated;
            }
            set{
                _locallyGenerated = value;
            }
        }

        public byte Subnet{
            get
            {
                return _subnet;
            }
            set{
                _subnet = value;
            }
        }

        public byte Reason{
            get
            {
                return _reason;
            }
            set{
                _reason = value;
            }
        }


        public ushort AdditionalDetail{
            get
            {
                return _additionalDetail;
            }
            set{
                _additionalDetail = value;
            }
        }
    }
}
