using System;

namespace PapiWrapper.Common
{
    /// <summary>
    /// Service Description will always be at top of PDU
    /// </summary>
    public class C_PROFI_SERVICE_DESCR
    {
        /// <summary>
        /// The fields mirror the service header in the order the comments describe it.
        /// </summary>
        private UInt16 _commRef;    // Communication Reference for communication relation (VFD)
        private byte _layer;        // Layer, where service should be executed
        private byte _service;      // Profi service
        private byte _primitive;    // Profi primitive, representing type of service pdu
        private sbyte _invokeId;     // InvokeID, if service is invoked by specific initiator the responding 
                                    // application entity has to use the same id
        private Int16 _result;      // result of error, only valid for <service>_CNF/<service>_RES
        /// <summary>
        /// Data holds a service-specific payload. Callers must cast it to the record type that
        /// matches Service and Primitive.
        /// </summary>
        private object _data;       // contains data of different service pdus

        public C_PROFI_SERVICE_DESCR(UInt16 commRef, byte layer, byte service, byte primitive, sbyte invokeId, Int16 result)
        {
            _commRef = commRef;
            _layer = layer;
            _service = service;
            _primitive = primitive;
            _invokeId = invokeId;
            _result = result;
            // The payload starts as a plain object, not null, so reading Data before it is
            // assigned never returns null.
            _data = new object();
        }

        /// <summary>
        /// Left to defaults, every header field is zero until it is set through the properties.
        /// </summary>
        public C_PROFI_SERVICE_DESCR()
        {
            _data = new object();
        }

        public UInt16 CommRef
        {
            get { return _commRef; }
            set { _commRef = value; }
        }

        public byte Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        public byte Service
        {
            get { return _service; }
            set { _service = value; }
        }

        public byte Primitive
        {
            get { return _primitive; }
            set { _primitive = value; }
        }

        public sbyte InvokeId
        {
            get { return _invokeId; }
            set { _invokeId = value; }
        }
        public Int16 Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public object Data
        {
            get { return _data; }
            set { _data = value; }
        }
    } // END C_PROFI_SERVICE_DESCR
} // END PapiWrapper.Common
