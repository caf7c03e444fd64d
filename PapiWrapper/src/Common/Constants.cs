/*
 * Holds compile-time values shared across the wrapper: byte flags for true and false, length
 * limits for names and buffers, and error-class codes. Being const, they are copied into calling
 * code at compile time, so changing one needs a rebuild of its users.
 */
using System;

namespace PapiWrapper.Common
{
    public sealed class Constants
    {
        // General
        public const byte PbTrue = 0xFF;
        /// <summary>
        /// True is all bits set (0xFF) rather than 1.
        /// </summary>
        public const byte PbFalse = 0x00;

        // Length definitions
        public const byte VersionStringLength = 100;
        public const byte VfdStringLength = 32;
        public const byte IdentStringLength = 32;
        public const byte AccessNameLength = 32;
        public const byte ObjectNameLength = 32;
        public const byte ExtentionLength = 32;
        public const byte ExecutionArgumentLength = 32;
        public const byte ErrorDescrLength = 32;
        public const byte CrlSymbolLength = 32;
        public const byte CrlExtentionLength = 2;
        public const byte MaxFmsPduLength = 241;
        public const byte MaxVarListElements = 50;
        public const byte MaxDomListElements = 50;
        public const byte MaxVarRecordElements = 10;
        public const byte MaxComRef = 64;
        public const byte MaxVfd = 5;
        /// <summary>
        /// Length limits are bytes, kept as byte constants so they fit the native record fields.
        /// </summary>
        public const byte Alignment = 2;

        // error classes for SPM
        public const ushort EFmsOther = (0x0800);
        public const ushort EFmsVFDStateOther = (0x0100);
        /// <summary>
        /// EFm7Other and EFmbOther share the value 0x0700, so the two cannot be told apart by value
        /// alone.
        /// </summary>
        public const ushort EFm7Other = (0x0700);
        /// <summary>
        /// Unlike the ushort class codes, this flag is 32-bit and sets only the top three bits.
        /// </summary>
        public const UInt32 ProfiErrorFlag = (0xE0000000);
        public const ushort EFmbOther = (0x0700);

        /// <summary>
        /// This is two bytes more than ErrorDescrLength, 34 against 32.
        /// </summary>
        public const byte MaxErrorDescrLength = 34;
    } // END Constants
} // END PapiWrapper.Common
