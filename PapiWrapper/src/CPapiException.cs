using System;

namespace PapiWrapper
{
    /// <summary>
    /// Thrown by CPapi for each error the board's driver library reports.
    /// </summary>
    public class CPapiException : Exception
    {
        private InterfaceErrorCode _error;

        public CPapiException(InterfaceErrorCode error)
            : base(String.Format("PAPI error {0} (0x{1:X2})", error, (int)error))
        {
            _error = error;
        }

        /// <summary>
        /// What the driver reported.
        /// </summary>
        public InterfaceErrorCode Error
        {
            get { return _error; }
        }
    } // END CPapiException
} // END PapiWrapper
