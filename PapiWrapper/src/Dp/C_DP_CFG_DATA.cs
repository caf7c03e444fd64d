/*
 * Holds a slave's configuration identifier bytes with their length field and turns them into total
 * input and output byte counts. DpConvertCfgToLength reads CfgDataLen byte-swapped, so the field
 * holds the length in the opposite byte order to the host value, and that length includes its own
 * two bytes. It then walks CfgData one identifier at a time, adding each identifier's data size to
 * an input sum or an output sum. C_DP_SLAVE_PARA_SET.ObjectToArray writes this same field and
 * array into a slave parameter block.
 */
using System;

namespace PapiWrapper.Dp
{
    public class C_DP_CFG_DATA
    {
        private UInt16 _cfgDataLen;
        private byte[] _cfgData;

        public C_DP_CFG_DATA()
        {
            _cfgData = new byte[0];
        }
        public UInt16 CfgDataLen
        {
            get { return _cfgDataLen; }
            set { _cfgDataLen = value; } 
        }
        public byte[] CfgData
        {
            get { return _cfgData; }
            set { _cfgData = value; }
        }

        /// <summary>
        /// Returns false with both counts left at zero when the swapped length is outside 3 to 244;
        /// otherwise it returns true with the sums truncated to a byte.
        /// </summary>
        public bool DpConvertCfgToLength(ref byte nNumberInputs, ref byte nNumberOutputs)
        { 
            int i;
            byte[] cfgData = null;

            nNumberInputs = 0;
            nNumberOutputs = 0;

            const byte PNU_WORD_OFFSET  = 0xC0;
            const byte INPUT_DIR        = 0x10;
            const byte OUTPUT_DIR       = 0x20;
            const byte BYTE_6_BIT       = 0x40;
            const byte LENGTH_MASK      = 0x0F;

            // Swaps the two bytes: a stored 0x0500 gives nLen 5, meaning the two length bytes plus
            // three identifier bytes.
            int nLen = (ushort)((CfgDataLen>>8) | (CfgDataLen<<8));

            if ((nLen < 3) || (nLen > 244))
            {
                return false;
            }

            int nLength = 0;
            int nLengthOut = 0;
            // nIndex starts at 2 to cover the length bytes, while i indexes CfgData from 0. Both
            // advance together, so the loop reads nLen - 2 identifier bytes, and CfgData must also
            // hold any length bytes a special identifier points to.
            int nIndex  = 2;
            i    = 0;

            cfgData = CfgData;

            while (nIndex < nLen)
            {
                int nManufacturerBytes;
                int nSize;
                // Bits 4 and 5 give the direction: 0 is the special format, 0x10 is input, 0x20 is
                // output and 0x30 is both.
                switch ( cfgData[i] & (INPUT_DIR | OUTPUT_DIR) )
                {
                    case 0:
                        // special format
                        switch (cfgData[i] & PNU_WORD_OFFSET)
                        {
                            // A special identifier without length bytes skips itself and its
                            // manufacturer bytes; the low nibble gives their count, which is taken
                            // as zero when it is 0 or 15.
                            case 0x00:
                                if( (cfgData[i] & LENGTH_MASK) != 0 && ((cfgData[i] & LENGTH_MASK) != LENGTH_MASK) ) { nManufacturerBytes = cfgData[i] & LENGTH_MASK; } else { nManufacturerBytes = 0; }
                                i      = i + nManufacturerBytes + 0x01;
                                nIndex = nIndex + nManufacturerBytes + 0x01;
                                break;
                            // With bits 6 and 7 at 0x40, one length byte follows for inputs; the
                            // step skips the identifier, that byte and any manufacturer bytes.
                            case 0x40:
                                // A length byte holds the count minus one in its low six bits and
                                // is doubled when bit 6 marks words: 0x45 gives (5+1)*2 = 12
                                // bytes, while 0x05 gives 6.
                                if((cfgData[ i + 1 ] & BYTE_6_BIT) != 0)	{ nSize =((cfgData[ i + 1 ] & 0x3f) + 1) * 2; }
                                else										{ nSize = (cfgData[ i + 1 ] & 0x3f) + 1;}
                                nLength += nSize;

                                if((cfgData[i] & LENGTH_MASK) != 0 && ((cfgData[i] & LENGTH_MASK) != LENGTH_MASK))
                                {
                                    nManufacturerBytes = cfgData[i] & LENGTH_MASK;
                                }
                                else
                                {
                                    nManufacturerBytes = 0;
                                }
                                i      = i + nManufacturerBytes + 0x02;
                                nIndex = nIndex + nManufacturerBytes + 0x02;
                                break;
                            // Same layout as 0x40, but the size goes to the outputs.
                            case 0x80:
                                if((cfgData[ i + 1 ] & BYTE_6_BIT) != 0)	{ nSize =((cfgData[ i + 1 ] & 0x3f) + 1) * 2; }
                                else										{ nSize = (cfgData[ i + 1 ] & 0x3f) + 1;}
                                nLengthOut += nSize;

                                if((cfgData[i] & LENGTH_MASK) != 0 && ((cfgData[i] & LENGTH_MASK) != LENGTH_MASK))
                                {
                                    nManufacturerBytes = cfgData[i] & LENGTH_MASK;
                                }
                                else
                                {
                                    nManufacturerBytes = 0;
                                }
                                i      = i + nManufacturerBytes + 0x02;
                                nIndex = nIndex + nManufacturerBytes + 0x02;
                                break;
                            // For both directions the first length byte counts outputs and the
                            // second counts inputs, so three bytes are skipped before the
                            // manufacturer bytes.
                            case 0xC0:
                                if((cfgData[ i + 1 ] & BYTE_6_BIT) != 0)	{ nSize =((cfgData[ i + 1 ] & 0x3f) + 1) * 2; }
                                else										{ nSize = (cfgData[ i + 1 ] & 0x3f) + 1;}
                                nLengthOut += nSize;

                                if((cfgData[ i + 2 ] & BYTE_6_BIT) != 0)	{ nSize =((cfgData[ i + 2 ] & 0x3f) + 1) * 2; }
                                else										{ nSize = (cfgData[ i + 2 ] & 0x3f) + 1;}
                                nLength += nSize;

                                if((cfgData[i] & LENGTH_MASK) != 0 && ((cfgData[i] & LENGTH_MASK) != LENGTH_MASK))
                                {
                                    nManufacturerBytes = cfgData[i] & LENGTH_MASK;
                                }
                                else
                                {
                                    nManufacturerBytes = 0;
                                }
                                i      = i + nManufacturerBytes + 0x03;
                                nIndex = nIndex + nManufacturerBytes + 0x03;
                                break;
                        }
                        break;
                    case INPUT_DIR:
                        // A compact identifier counts its low nibble plus one, doubled for words:
                        // 0x13 adds 4 input bytes and 0x53 adds 8.
                        if((cfgData[ i ] & BYTE_6_BIT) != 0)	{ nSize =((cfgData[ i ] & LENGTH_MASK) + 1) * 2; }
                        else									{ nSize = (cfgData[ i ] & LENGTH_MASK) + 1;}
                        nLength += nSize;

                        i      = i + 1;
                        nIndex = nIndex + 1;
                        break;
                    case OUTPUT_DIR:
                        if((cfgData[ i ] & BYTE_6_BIT) != 0)	{ nSize =((cfgData[ i ] & LENGTH_MASK) + 1) * 2; }
                        else									{ nSize = (cfgData[ i ] & LENGTH_MASK) + 1;}
                        nLengthOut += nSize;

                        i      = i + 1;
                        nIndex = nIndex + 1;
                        break;
                    // Input and output each get the same size: 0x71 adds 4 bytes to both.
                    case INPUT_DIR | OUTPUT_DIR:
                        if((cfgData[ i ] & BYTE_6_BIT) != 0)	{ nSize =((cfgData[ i ] & LENGTH_MASK) + 1) * 2; }
                        else									{ nSize = (cfgData[ i ] & LENGTH_MASK) + 1;}
                        nLength += nSize;

                        if((cfgData[ i ] & BYTE_6_BIT) != 0)	{ nSize =((cfgData[ i ] & LENGTH_MASK) + 1) * 2; }
                        else									{ nSize = (cfgData[ i ] & LENGTH_MASK) + 1;}
                        nLengthOut += nSize;

                        i      = i + 1;
                        nIndex = nIndex + 1;
                        break;
                }
            }

            // The cast keeps only the low eight bits, so 300 input bytes would report 44.
            nNumberInputs  = (byte)nLength;
            nNumberOutputs = (byte)nLengthOut;
            return true;
        }
    } // END C_DP_CFG_DATA
} // END PapiWrapper.Dp
