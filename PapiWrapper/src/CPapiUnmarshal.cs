/*
 * Copies managed byte arrays into unmanaged memory at a raw pointer through Marshal.Copy; the
 * destination must hold every byte copied.
 */
using System;
using System.Runtime.InteropServices;

namespace PapiWrapper
{
    public class CPapiUnmarshal
    {
        public unsafe static void SetByteArray(byte[] mBuffer, byte* buffer, UInt16 length)
        {
            // A length of 300 for a 200-byte array copies only 200 bytes.
            if (length > mBuffer.Length)
            {
                length = (UInt16)mBuffer.Length;
            }
            IntPtr PtrTarget = new IntPtr(buffer);

            Marshal.Copy(mBuffer, 0, PtrTarget, length);
        }

        public unsafe static void SetByteArray(byte[] mBuffer, byte* buffer)
        {
            IntPtr PtrTarget = new IntPtr(buffer);

            Marshal.Copy(mBuffer, 0, PtrTarget, mBuffer.Length);
        }
    } // END CPapiUnmarshal
} // END PapiWrapper
