using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using PapiWrapper;
using PapiWrapper.Common;
using PapiWrapper.Dp;

namespace GlobalModule
{
    /// <summary>
    /// The demos' link to the board, their log and their console; DpDemo and DpV1Demo compile
    /// this one copy. Its members are static, so the events and wait handles exist before
    /// FmbLayer, DpLayer or a demo first touch them.
    /// </summary>
    public class Global
    {
        #region variables / properties

        // instance of this singleton class
        private static Global _instance;

        // the board's driver library and the log file
        private static CPapi _papi;
        private static StreamWriter _logger;
        private static readonly object _outputLock = new object();

        // tag of the thread that writes a line
        [ThreadStatic]
        private static String _threadIdString;

        // a same-line text on the console: its length and whether the next line goes below it
        private static int _openLineLength;
        private static bool _forceNewLine;

        // the last error reported, for DisplayLastError
        private static String _lastError = String.Empty;

        private static volatile bool _canReadServiceInterface;

        private static readonly EventWaitHandle _ewhExit = new EventWaitHandle(false, EventResetMode.AutoReset);
        private static readonly EventWaitHandle _ewhRead = new EventWaitHandle(false, EventResetMode.AutoReset);
        private static readonly EventWaitHandle _ewhDpRead = new EventWaitHandle(false, EventResetMode.AutoReset);
        private static readonly EventWaitHandle _ewhFmbRead = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// raised with each DP confirmation or indication the board hands on
        /// </summary>
        public static event EventHandler<EventArgs<C_PROFI_SERVICE_DESCR>> DPServiceConIndReceived;

        /// <summary>
        /// raised with each FMB confirmation or indication the board hands on
        /// </summary>
        public static event EventHandler<EventArgs<C_PROFI_SERVICE_DESCR>> FMBServiceConIndReceived;

        public static Global Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Global();
                }
                return _instance;
            }
        }

        public static byte BoardNumber { get; set; }
        public static byte MasterAddr { get; set; }
        public static int Baudrate { get; set; }

        /// <summary>
        /// Cleared when a confirmation or indication is handed to the DP or FMB layer, set again by
        /// that layer once it has taken it; the demos' read threads read only while it is set.
        /// </summary>
        public static bool CanReadServiceInterface
        {
            get { return _canReadServiceInterface; }
            set { _canReadServiceInterface = value; }
        }

        public static EventWaitHandle EwhExit { get { return _ewhExit; } }
        public static EventWaitHandle EwhRead { get { return _ewhRead; } }
        public static EventWaitHandle EwhDpRead { get { return _ewhDpRead; } }
        public static EventWaitHandle EwhFmbRead { get { return _ewhFmbRead; } }

        #endregion variables / properties

        private Global()
        {
        }

        #region board
        /// <summary>
        /// creates the link to the board's driver library and opens the log file
        /// </summary>
        public static bool OpenPapiAndLogger()
        {
            try
            {
                _papi = new CPapi();
                _logger = new StreamWriter(Path.ChangeExtension(AppDomain.CurrentDomain.FriendlyName, ".log"), false);
                _logger.AutoFlush = true;
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        public static void CloseLoggerAndHandlers()
        {
            lock (_outputLock)
            {
                if (_logger != null)
                {
                    _logger.Close();
                    _logger = null;
                }
            }
            DPServiceConIndReceived = null;
            FMBServiceConIndReceived = null;
        }

        public static bool PapiInit(byte boardNumber, uint readTimeout, uint writeTimeout)
        {
            try
            {
                _papi.Init(boardNumber, readTimeout, writeTimeout);
                return true;
            }
            catch (CPapiException ex)
            {
                _lastError = ex.Message;
                return false;
            }
        }

        public static bool PapiEnd(byte boardNumber)
        {
            try
            {
                _papi.End(boardNumber);
                return true;
            }
            catch (CPapiException ex)
            {
                _lastError = ex.Message;
                return false;
            }
        }

        public static String GetPapiVersion()
        {
            return _papi.GetPapiVersion();
        }

        /// <summary>
        /// the board's firmware version text, from its version data area
        /// </summary>
        public static String GetFirmwareVersion()
        {
            byte[] version = new byte[Constants.VersionStringLength];
            ushort length = (ushort)version.Length;
            try
            {
                _papi.GetData(BoardNumber, (byte)DataImage.IdFwVers, 0, ref length, ref version);
            }
            catch (CPapiException ex)
            {
                _lastError = ex.Message;
                return String.Empty;
            }
            return Encoding.ASCII.GetString(version, 0, length).Split('\0')[0];
        }

        /// <summary>
        /// sends one service request; false when the board refuses it
        /// </summary>
        public static bool WriteServiceInterface(C_PROFI_SERVICE_DESCR profiSdb, object data)
        {
            try
            {
                _papi.SendServiceRequestResponse(BoardNumber, profiSdb, data);
                return true;
            }
            catch (CPapiException ex)
            {
                _lastError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// takes one confirmation or indication from the board, if any, and raises the event of its layer
        /// </summary>
        public static bool ReadServiceInterface()
        {
            ServiceConfirmationIndication conInd;
            try
            {
                conInd = _papi.ReceiveServiceConfirmIndication(BoardNumber);
            }
            catch (CPapiException ex)
            {
                _lastError = ex.Message;
                return false;
            }
            if (!conInd.IsConInd)
            {
                return false;
            }

            EventArgs<C_PROFI_SERVICE_DESCR> e = new EventArgs<C_PROFI_SERVICE_DESCR>(conInd.ServiceDescriptor);
            EventHandler<EventArgs<C_PROFI_SERVICE_DESCR>> handler;
            if (conInd.ServiceDescriptor.Layer == (byte)LayerIdentifier.Dp)
            {
                handler = DPServiceConIndReceived;
            }
            else
            {
                handler = conInd.ServiceDescriptor.Layer == (byte)LayerIdentifier.Fmb ? FMBServiceConIndReceived : null;
            }
            if (handler != null)
            {
                // the layer sets it again once it has taken this one
                CanReadServiceInterface = false;
                handler(Instance, e);
            }
            return true;
        }

        /// <summary>
        /// writes the DP slave I/O image at an offset
        /// </summary>
        public static bool SetData(byte[] data, uint offset, uint dataSize, out uint bytesWritten)
        {
            bytesWritten = 0;
            try
            {
                _papi.SetData(BoardNumber, (byte)DataImage.IdDPSlaveIo, (ushort)offset, (ushort)dataSize, data);
                bytesWritten = dataSize;
                return true;
            }
            catch (CPapiException ex)
            {
                _lastError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// reads the DP slave I/O image at an offset
        /// </summary>
        public static bool GetData(out byte[] data, uint offset, uint dataSize, out uint bytesRead)
        {
            ushort length = (ushort)dataSize;
            data = new byte[dataSize];
            bytesRead = 0;
            try
            {
                _papi.GetData(BoardNumber, (byte)DataImage.IdDPSlaveIo, (ushort)offset, ref length, ref data);
                bytesRead = length;
                return true;
            }
            catch (CPapiException ex)
            {
                _lastError = ex.Message;
                return false;
            }
        }
        #endregion board

        #region DP configuration
        /// <summary>
        /// Accepts a slave parameter set for a slave address whose length fields agree with its
        /// parts: SlaveParaLen = 16 + PrmDataLen + CfgDataLen + AATDataLen + SlaveUserDataLen,
        /// each counting its own 2 length bytes (all stored byte-swapped).
        /// </summary>
        public static bool DpSetSlaveParaSet(byte slaveAddress, C_DP_SLAVE_PARA_SET slaveParaSet)
        {
            if (slaveAddress > DPConstants.MaxSlaveAddress || slaveParaSet == null)
            {
                return false;
            }
            int prmDataLen = Swap16(slaveParaSet.PrmData.PrmDataLen);
            int cfgDataLen = Swap16(slaveParaSet.CfgData.CfgDataLen);
            int aatDataLen = Swap16(slaveParaSet.AATData.AATDataLen);
            int userDataLen = Swap16(slaveParaSet.UserData.SlaveUserDataLen);

            return prmDataLen == DPConstants.MinPrmDataLen + slaveParaSet.PrmData.UserPrmData.Length &&
                   cfgDataLen == 2 + slaveParaSet.CfgData.CfgData.Length &&
                   aatDataLen == 2 + slaveParaSet.AATData.AATData.Length &&
                   userDataLen == 2 + slaveParaSet.UserData.SlaveUserData.Length &&
                   Swap16(slaveParaSet.SlaveParaLen) == 4 + slaveParaSet.Reserved.Length + prmDataLen + cfgDataLen + aatDataLen + userDataLen;
        }

        /// <summary>
        /// Reads a binary DP configuration file: the bus parameter set as C_DP_BUS_PARA_SET lays it
        /// out (Bus_Para_Len bytes), then for each slave its address byte and its slave parameter
        /// set as C_DP_SLAVE_PARA_SET.ObjectToArray writes it. Values are kept as stored
        /// (big-endian, as on the bus). False, with the reason kept, when the file is shorter than
        /// its lengths say.
        /// </summary>
        public static bool ImportBinaryDpConfigurationFile(String fileName, out C_DP_BUS_PARA_SET busParaSet, Dictionary<byte, C_DP_SLAVE_PARA_SET> slaveParaSets)
        {
            busParaSet = new C_DP_BUS_PARA_SET();
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
                {
                    busParaSet.BusParaLen = reader.ReadUInt16();
                    busParaSet.FdlAdd = reader.ReadByte();
                    busParaSet.BaudRate = reader.ReadByte();
                    busParaSet.Tsl = reader.ReadUInt16();
                    busParaSet.MinTsdr = reader.ReadUInt16();
                    busParaSet.MaxTsdr = reader.ReadUInt16();
                    busParaSet.Tqui = reader.ReadByte();
                    busParaSet.Tset = reader.ReadByte();
                    busParaSet.Ttr = reader.ReadUInt32();
                    busParaSet.G = reader.ReadByte();
                    busParaSet.Hsa = reader.ReadByte();
                    busParaSet.MaxRetryLimit = reader.ReadByte();
                    busParaSet.BpFlag = reader.ReadByte();
                    busParaSet.MinSlaveInterval = reader.ReadUInt16();
                    busParaSet.PollTimeout = reader.ReadUInt16();
                    busParaSet.DataControlTime = reader.ReadUInt16();
                    busParaSet.Reserved = ReadBytes(reader, busParaSet.Reserved.Length);
                    busParaSet.MasterUserDataLen = reader.ReadUInt16();
                    busParaSet.MasterClass2Name = Array.ConvertAll(ReadBytes(reader, busParaSet.MasterClass2Name.Length), b => (sbyte)b);
                    busParaSet.MasterUserData = ReadBytes(reader, Swap16(busParaSet.BusParaLen) - DPConstants.MinBusParaLen);

                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        byte slaveAddress = reader.ReadByte();
                        C_DP_SLAVE_PARA_SET slaveParaSet = new C_DP_SLAVE_PARA_SET();
                        slaveParaSet.SlaveParaLen = reader.ReadUInt16();
                        slaveParaSet.SlFlag = reader.ReadByte();
                        slaveParaSet.SlaveType = reader.ReadByte();
                        slaveParaSet.Reserved = ReadBytes(reader, slaveParaSet.Reserved.Length);
                        slaveParaSet.PrmData.PrmDataLen = reader.ReadUInt16();
                        slaveParaSet.PrmData.StationStatus = reader.ReadByte();
                        slaveParaSet.PrmData.WdFact1 = reader.ReadByte();
                        slaveParaSet.PrmData.WdFact2 = reader.ReadByte();
                        slaveParaSet.PrmData.MinTsdr = reader.ReadByte();
                        slaveParaSet.PrmData.IdentNumber = reader.ReadUInt16();
                        slaveParaSet.PrmData.GroupIdent = reader.ReadByte();
                        slaveParaSet.PrmData.UserPrmData = ReadBytes(reader, Swap16(slaveParaSet.PrmData.PrmDataLen) - DPConstants.MinPrmDataLen);
                        slaveParaSet.CfgData.CfgDataLen = reader.ReadUInt16();
                        slaveParaSet.CfgData.CfgData = ReadBytes(reader, Swap16(slaveParaSet.CfgData.CfgDataLen) - 2);
                        slaveParaSet.AATData.AATDataLen = reader.ReadUInt16();
                        slaveParaSet.AATData.AATData = ReadBytes(reader, Swap16(slaveParaSet.AATData.AATDataLen) - 2);
                        slaveParaSet.UserData.SlaveUserDataLen = reader.ReadUInt16();
                        slaveParaSet.UserData.SlaveUserData = ReadBytes(reader, Swap16(slaveParaSet.UserData.SlaveUserDataLen) - 2);
                        slaveParaSets[slaveAddress] = slaveParaSet;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _lastError = String.Format("{0}: {1}", fileName, ex.Message);
                return false;
            }
        }

        private static byte[] ReadBytes(BinaryReader reader, int count)
        {
            byte[] bytes = reader.ReadBytes(count);
            if (bytes.Length != count)
            {
                throw new EndOfStreamException("the file is shorter than its lengths say");
            }
            return bytes;
        }
        #endregion DP configuration

        #region output
        /// <summary>
        /// tags each line the calling thread writes
        /// </summary>
        public static void OutputSetThreadIdString(String threadIdString)
        {
            _threadIdString = threadIdString;
        }

        public static void OutputString(String text)
        {
            OutputString(OutputMode.OmBoth, text);
        }

        /// <summary>
        /// writes a line tagged with its thread's tag to the console and the log, as the mode says
        /// </summary>
        public static void OutputString(OutputMode mode, String text)
        {
            bool sameLine = (mode & (OutputMode.SameLine | OutputMode.OmProgress)) != 0;
            bool toScreen = (mode & OutputMode.OmScreen) != 0 || (mode & OutputMode.OmBoth) == 0;
            bool toFile = (mode & OutputMode.OmFile) != 0 || ((mode & OutputMode.OmBoth) == 0 && !sameLine);
            String line = String.Format("{0}: {1}", _threadIdString ?? "     ", text).TrimEnd('\r');

            lock (_outputLock)
            {
                if (toScreen && sameLine)
                {
                    Console.Write("\r" + line.PadRight(_openLineLength));
                    _openLineLength = line.Length;
                    _forceNewLine = (mode & OutputMode.ForceNewLine) != 0;
                }
                else if (toScreen)
                {
                    if (_openLineLength > 0)
                    {
                        Console.Write(_forceNewLine ? Environment.NewLine : "\r");
                        line = _forceNewLine ? line : line.PadRight(_openLineLength);
                        _openLineLength = 0;
                    }
                    if ((mode & OutputMode.Warning) != 0)
                    {
                        Console.ForegroundColor = ConsoleColor.Yellow;
                        Console.WriteLine(line);
                        Console.ResetColor();
                    }
                    else
                    {
                        Console.WriteLine(line);
                    }
                }
                if (toFile && _logger != null)
                {
                    _logger.WriteLine(line.TrimEnd());
                }
            }
        }

        /// <summary>
        /// shows the last error the board or a file reported, if any, once
        /// </summary>
        public static void DisplayLastError()
        {
            String error = _lastError;
            _lastError = String.Empty;
            if (error.Length > 0)
            {
                OutputString(OutputMode.OmBoth | OutputMode.Warning, "Error: " + error);
            }
        }

        public static void DisplayError(Exception ex)
        {
            OutputString(OutputMode.OmBoth | OutputMode.Warning, "Exception: " + ex.Message);
        }

        /// <summary>
        /// swaps the two bytes of a value, as the byte-swapped length fields need
        /// </summary>
        public static ushort Swap16(ushort value)
        {
            return (ushort)((value >> 8) | (value << 8));
        }
        #endregion output
    }
}
