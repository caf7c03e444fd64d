/*
 * Takes a service descriptor, a data buffer size and a flag in its constructor and exposes them
 * read-only, so they cannot change after construction. IsConInd reduces the flag to a bool.
 */
using PapiWrapper.Common;

namespace PapiWrapper
{
    public class ServiceConfirmationIndication
    {
        private C_PROFI_SERVICE_DESCR _profiServiceDescription;
        private ushort _dataBufferSize;
        private ConIndFlag _conIndFlag;

        public ServiceConfirmationIndication(C_PROFI_SERVICE_DESCR profiServiceDescription, ushort dataBufferSize, ConIndFlag conIndFlag)
        {
            _profiServiceDescription = profiServiceDescription;
            _dataBufferSize = dataBufferSize;
            _conIndFlag = conIndFlag;
        }

        public C_PROFI_SERVICE_DESCR ServiceDescriptor { get { return _profiServiceDescription; } }
        public ushort DataBufferSize { get { return _dataBufferSize; } }

        public bool IsConInd
        {
            // True only for ConIndFlag.ConIndReceived. Every other flag value reads as false.
            get { return _conIndFlag == ConIndFlag.ConIndReceived; }
        }
    }
}
