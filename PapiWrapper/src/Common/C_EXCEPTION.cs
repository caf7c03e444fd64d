/*
 * Holds a task id and three parameters of an exception report; the fields are public and writable,
 * while the matching properties only read them.
 */
using System;

namespace PapiWrapper.Common
{
    public class C_EXCEPTION
    {
        public byte _taskId;
        public byte _par1;
        public UInt16 _par2;
        public UInt16 _par3;
       
        public byte TaskId
        {
            get { return _taskId; }
        }
        public byte Par1
        {
            get { return _par1; }
        }
        public UInt16 Par2
        {
            get { return _par2; }
        }
        public UInt16 Par3
        {
            get { return _par3; }
        }
    } // END_C_EXCEPTION
} // END PapiWrapper.Common
