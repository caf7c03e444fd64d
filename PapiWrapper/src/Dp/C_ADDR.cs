/*
 * Keeps an address record as two single-byte values and two byte arrays. Each value can be reached
 * through a public field or through a property that reads or replaces that same field, with no
 * checks.
 */
using System;

namespace PapiWrapper.Dp{

    public class C_ADDR {
        public byte _api;
        public byte _scl;
        public byte[] _networkAddress;
        public byte[] _macAddress;
        /// <summary>
        /// A new instance has a six-byte zeroed network address and an empty MAC array. Assigning
        /// either array property swaps in the caller's array as it is, whatever its length, or
        /// null.
        /// </summary>
        public C_ADDR() {
            _networkAddress = new Byte[6];
            _macAddress = new Byte[0];
        }


        public Byte Api{
            get
            {
                return _api;
            }
            set{
                _api = value;
            }
        }

        public byte Scl{
            get
            {
                return _scl;
            }
            set{
                _scl = value;
            }
        }

        public byte[] NetworkAddress{
            get
            {
                return _networkAddress;
            }
            set{
                _networkAddress = value;
            }
        }

        public byte[] MacAddress{
            get
            {
                return _macAddress;
            }
            set{
                _macAddress = value;
            }
        }
    }
}
