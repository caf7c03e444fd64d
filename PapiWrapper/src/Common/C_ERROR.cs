/*
 * Read-only holder for an error's class code, signed detail value and description; the constructor
 * sets the description to an empty string, so a new instance returns that rather than null.
 */
using System;

namespace PapiWrapper.Common
{
    public class C_ERROR
    {
        private UInt16 _classCode;
        private Int16 _addDetail;
        private String _addDescription;

        public C_ERROR()
        {
            _addDescription = String.Empty;
        }

        public UInt16 ClassCode
        {
            get { return _classCode; }
        }
        public Int16 AddDetail
        {
            get { return _addDetail; }
        }

        public String AddDescription
        {
            get { return _addDescription; }
        }   
    } // END C_ERROR
} // END PapiWrapper.Common
