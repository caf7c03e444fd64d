using System;

namespace GlobalModule
{
    /// <summary>
    /// Where Global.OutputString writes a line; the values combine with |.
    /// With neither OmScreen nor OmFile a line goes to both, a same-line text to the screen only.
    /// </summary>
    [Flags]
    public enum OutputMode
    {
        /// <summary>
        /// console only
        /// </summary>
        OmScreen = 0x01,
        /// <summary>
        /// log file only
        /// </summary>
        OmFile = 0x02,
        OmBoth = OmScreen | OmFile,
        /// <summary>
        /// a progress sign written over the current console line
        /// </summary>
        OmProgress = 0x04,
        /// <summary>
        /// written over the current console line, as the countdown needs
        /// </summary>
        SameLine = 0x08,
        /// <summary>
        /// the next line starts below this same-line text instead of overwriting it
        /// </summary>
        ForceNewLine = 0x10,
        /// <summary>
        /// shown highlighted on the console
        /// </summary>
        Warning = 0x20
    }
}
