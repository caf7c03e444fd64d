/*
 * Wraps the board's native driver library: each public method makes one driver call and turns any
 * error code it returns into a CPapiException through Check. Requests go out as raw bytes, which
 * MarshalRecord builds by walking a record's fields in declared order. Replies come back as raw
 * bytes that UnmarshalRecord reads into a record. The record type is chosen from the layer,
 * service, primitive and result in the 8-byte header the driver returns. _slaveParamIdentifier is
 * the only state kept between calls: SendServiceRequestResponse sets it and
 * ReceiveServiceConfirmIndication reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using PapiWrapper.Common;
using PapiWrapper.Dp;
using PapiWrapper.Dps;
using PapiWrapper.Fmb;

namespace PapiWrapper
{
    /// <summary>
    /// Wrapper over the board's driver library (the PAPI). A request record is handed to the
    /// driver as its C_ record's fields in their declared order, arrays at the length the record
    /// holds; a confirmation or indication comes back as the C_ record of its layer, service and
    /// primitive. Each error the driver reports is thrown as a CPapiException.
    /// </summary>
    public class CPapi
    {
        #region driver library
        private const string PapiLibrary = "papi";
        /// <summary>
        /// The service descriptor is packed into these 8 bytes; MarshalRecord throws
        /// InvalidDataSize if its fields need more.
        /// </summary>
        private const int HeaderLength = 8;
        /// <summary>
        /// Bounds both request data and received data: a request record larger than this throws
        /// InvalidDataSize, and the receive buffer's length is the most the driver is told it may
        /// fill.
        /// </summary>
        private const int MaxServiceDataLength = 1024;

        [DllImport(PapiLibrary)]
        private static extern IntPtr papi_version();
        /// <summary>
        /// Every entry point except papi_version returns an int that the public methods hand to
        /// Check, where any code other than OK becomes an exception.
        /// </summary>
        [DllImport(PapiLibrary)]
        private static extern int papi_init(byte board, uint readTimeout, uint writeTimeout);
        [DllImport(PapiLibrary)]
        private static extern int papi_end(byte board);
        [DllImport(PapiLibrary)]
        private static extern int papi_send(byte board, byte[] header, byte[] data, ushort length);
        [DllImport(PapiLibrary)]
        private static extern int papi_receive(byte board, byte[] header, byte[] data, ref ushort length, out byte conInd);
        [DllImport(PapiLibrary)]
        private static extern int papi_set_data(byte board, byte area, ushort offset, ushort length, byte[] data);
        [DllImport(PapiLibrary)]
        private static extern int papi_get_data(byte board, byte area, ushort offset, ref ushort length, byte[] data);
        [DllImport(PapiLibrary)]
        private static extern int papi_set_dps_input(byte board, byte[] data, byte length, ref byte state);
        [DllImport(PapiLibrary)]
        private static extern int papi_get_dps_output(byte board, byte[] data, ref byte length, ref byte state);
        #endregion

        #region record types
        /// <summary>
        /// The record of each confirmation and indication, by layer, service and primitive.
        /// </summary>
        private static readonly Dictionary<int, Type> _conIndTypes = new Dictionary<int, Type>
        {
            { Key(LayerIdentifier.Dps, (byte)DPSService.InitSlave, ServicePrimitive.Con), typeof(C_DPS_INIT_SLAVE_CON) },
            { Key(LayerIdentifier.Dps, (byte)DPSService.GetStatus, ServicePrimitive.Con), typeof(C_DPS_GET_STATUS_CON_IND) },
            { Key(LayerIdentifier.Dps, (byte)DPSService.GetStatus, ServicePrimitive.Ind), typeof(C_DPS_GET_STATUS_CON_IND) },
            { Key(LayerIdentifier.Fmb, (byte)FMBService.GetLiveList, ServicePrimitive.Con), typeof(C_FMB_GET_LIVE_LIST_CNF) },
            { Key(LayerIdentifier.Fmb, (byte)FMBService.ReadBusParameter, ServicePrimitive.Con), typeof(C_FMB_READ_BUSPARAMETER_CNF) },
            { Key(LayerIdentifier.Fmb, (byte)FMBService.Fm2Event, ServicePrimitive.Ind), typeof(C_FMB_FM2_EVENT_IND) },
            { Key(LayerIdentifier.Fmb, (byte)FMBService.Exception, ServicePrimitive.Ind), typeof(C_EXCEPTION) },
            { Key(LayerIdentifier.Dp, (byte)DPService.InitMaster, ServicePrimitive.Con), typeof(C_DP_INIT_MASTER_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.ExitMaster, ServicePrimitive.Con), typeof(C_DP_EXIT_MASTER_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.ActParamLoc, ServicePrimitive.Con), typeof(C_DP_ACT_PARAM_RES_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.ActParamLoc, ServicePrimitive.Ind), typeof(C_DP_ACT_PARAM_IND) },
            { Key(LayerIdentifier.Dp, (byte)DPService.SlaveDiag, ServicePrimitive.Con), typeof(C_DP_SLAVE_DIAG_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.GetCfg, ServicePrimitive.Con), typeof(C_DP_GET_CFG_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.SetBusParameter, ServicePrimitive.Con), typeof(C_DP_SET_BUSPARAMETER_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.StartSeqLoc, ServicePrimitive.Con), typeof(C_DP_START_SEQ_RES_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.DownloadLoc, ServicePrimitive.Con), typeof(C_DP_DOWNLOAD_RES_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.EndSeqLoc, ServicePrimitive.Con), typeof(C_DP_END_SEQ_RES_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.GetSlaveParam, ServicePrimitive.Con), typeof(C_DP_GET_SLAVE_PARAM_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.GetSlaveDiag, ServicePrimitive.Con), typeof(C_DP_GET_SLAVE_DIAG_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.GetSlaveDiag, ServicePrimitive.Ind), typeof(C_DP_GET_SLAVE_DIAG_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.DpInitiate, ServicePrimitive.Con), typeof(C_DP_INITIATE_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.DpRead, ServicePrimitive.Con), typeof(C_DP_READ_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.DpWrite, ServicePrimitive.Con), typeof(C_DP_WRITE_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.DpAbort, ServicePrimitive.Ind), typeof(C_DP_ABORT_IND) }
        };

        /// <summary>
        /// The record of a negative confirmation where it is not the positive one: C_ERROR on the
        /// FMB layer, C_DP_ERROR_CON for the DP-V1 class 2 services.
        /// </summary>
        private static readonly Dictionary<int, Type> _negativeConTypes = new Dictionary<int, Type>
        {
            { Key(LayerIdentifier.Dp, (byte)DPService.DpInitiate, ServicePrimitive.Con), typeof(C_DP_ERROR_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.DpRead, ServicePrimitive.Con), typeof(C_DP_ERROR_CON) },
            { Key(LayerIdentifier.Dp, (byte)DPService.DpWrite, ServicePrimitive.Con), typeof(C_DP_ERROR_CON) }
        };
        #endregion

        /// <summary>
        /// Identifier of the last DP_Get_Slave_Param request, which says what its confirmation holds.
        /// </summary>
        private byte _slaveParamIdentifier;

        #region public methods
        /// <summary>
        /// Must come first for a board. readTimeout bounds how long ReceiveServiceConfirmIndication
        /// waits, which the tests measure in milliseconds.
        /// </summary>
        public void Init(byte board, uint readTimeout, uint writeTimeout)
        {
            Check(papi_init(board, readTimeout, writeTimeout));
        }

        /// <summary>
        /// After End, receiving on the board throws PapiNotInitialized, as the tests show, until
        /// Init is called again.
        /// </summary>
        public void End(byte board)
        {
            Check(papi_end(board));
        }

        /// <summary>
        /// Sends one request or response; data is its C_ record, or null for a service without data.
        /// </summary>
        public void SendServiceRequestResponse(byte board, C_PROFI_SERVICE_DESCR sdb, object data)
        {
            // Both buffers are fresh on each call, so bytes from an earlier request never leak
            // into this one.
            byte[] header = new byte[HeaderLength];
            byte[] buffer = new byte[MaxServiceDataLength];
            // Stays 0 for a service without data; the empty buffer is still passed, but with
            // length 0.
            int length = 0;

            // The returned offset is not needed here: the header's size is fixed, and overflow
            // already throws.
            MarshalRecord(sdb, header, 0);
            if (data != null)
            {
                // MarshalRecord returns the offset after the last field, which from 0 is the
                // number of bytes to send.
                length = MarshalRecord(data, buffer, 0);
            }
            if (data is C_DP_GET_SLAVE_PARAM_REQ)
            {
                // Remembered before the send so the matching confirmation can be decoded; only
                // this request type overwrites it, so its confirmation must be received before
                // another DP_Get_Slave_Param is sent.
                _slaveParamIdentifier = ((C_DP_GET_SLAVE_PARAM_REQ)data).Identifier;
            }
            // The cast cannot truncate, since MarshalRecord never writes past 1024 bytes.
            Check(papi_send(board, header, buffer, (ushort)length));
        }

        /// <summary>
        /// Takes the next confirmation or indication; with none pending it waits at most the read
        /// timeout given to Init and then reports no con/ind.
        /// </summary>
        public ServiceConfirmationIndication ReceiveServiceConfirmIndication(byte board)
        {
            byte[] header = new byte[HeaderLength];
            byte[] buffer = new byte[MaxServiceDataLength];
            // Goes in as the room in buffer and comes back from the driver as the number of bytes
            // received.
            ushort length = (ushort)buffer.Length;
            byte conInd;
            // Created before the call so the no-con/ind path still returns a descriptor, left with
            // its default fields.
            C_PROFI_SERVICE_DESCR sdb = new C_PROFI_SERVICE_DESCR();

            Check(papi_receive(board, header, buffer, ref length, out conInd));
            // A zero conInd means the read timeout passed with nothing pending; this is a normal
            // result, not an error.
            if (conInd == 0)
            {
                return new ServiceConfirmationIndication(sdb, 0, ConIndFlag.NoConIndReceived);
            }
            UnmarshalRecord(sdb, header, 0, HeaderLength);

            int key = Key((LayerIdentifier)sdb.Layer, sdb.Service, (ServicePrimitive)sdb.Primitive);
            bool positive = sdb.Result == (short)ServiceResult.Pos;
            Type type = null;
            // A negative FMB reply is always C_ERROR, and a negative DpRead, DpInitiate or DpWrite
            // reply is C_DP_ERROR_CON. Every other reply, positive or not, uses its positive
            // record: a negative InitSlave confirmation still decodes as C_DPS_INIT_SLAVE_CON with
            // its Status. When TryGetValue fails it sets type to null, so the lookup below still
            // runs.
            if (!positive && sdb.Layer == (byte)LayerIdentifier.Fmb)
            {
                type = typeof(C_ERROR);
            }
            else if (positive || !_negativeConTypes.TryGetValue(key, out type))
            {
                _conIndTypes.TryGetValue(key, out type);
            }
            // With no record known for the key, Data keeps its default, but the length and flag
            // are still returned.
            if (type != null)
            {
                // true allows a non-public constructor. The arrays that constructor creates set
                // how many bytes each array field takes when the bytes are read in.
                sdb.Data = Activator.CreateInstance(type, true);
                UnmarshalRecord(sdb.Data, buffer, 0, length);
            }
            C_DP_GET_SLAVE_PARAM_CON slaveParamCon = sdb.Data as C_DP_GET_SLAVE_PARAM_CON;
            // SlaveParamData is decoded further only when the last request asked for SlaveInfo;
            // for any other identifier the raw bytes are left as they are.
            if (slaveParamCon != null && _slaveParamIdentifier == (byte)DPSlaveParam.SlaveInfo)
            {
                slaveParamCon.slaveParamSlaveInfo = new C_DP_SLAVE_PARAM_SLAVE_INFO();
                UnmarshalRecord(slaveParamCon.slaveParamSlaveInfo, slaveParamCon.SlaveParamData, 0, slaveParamCon.SlaveParamData.Length);
            }
            // The length is the driver's byte count, not how many bytes the record used.
            return new ServiceConfirmationIndication(sdb, length, ConIndFlag.ConIndReceived);
        }

        public void SetData(byte board, byte area, ushort offset, ushort length, byte[] data)
        {
            Check(papi_set_data(board, area, offset, length, data));
        }

        /// <summary>
        /// Reads length bytes of a data area into data, which grows when it is shorter.
        /// </summary>
        public void GetData(byte board, byte area, ushort offset, ref ushort length, ref byte[] data)
        {
            // A new array replaces a missing or short one, and the caller gets it back through
            // ref; a longer array is reused, with bytes past length left as they were.
            if (data == null || data.Length < length)
            {
                data = new byte[length];
            }
            // The driver may change length to the number of bytes it actually returned.
            Check(papi_get_data(board, area, offset, ref length, data));
        }

        public void SetDpsInputData(byte board, byte[] data, byte length, ref byte state)
        {
            Check(papi_set_dps_input(board, data, length, ref state));
        }

        /// <summary>
        /// length gives the room in data and comes back as the number of output bytes.
        /// </summary>
        public void GetDpsOutputData(byte board, ref byte[] data, ref byte length, ref byte state)
        {
            // Same growth rule as GetData, with length as the room asked for.
            if (data == null || data.Length < length)
            {
                data = new byte[length];
            }
            Check(papi_get_dps_output(board, data, ref length, ref state));
        }

        public string GetPapiVersion()
        {
            // A zero pointer from the driver gives null instead of a string.
            return Marshal.PtrToStringAnsi(papi_version());
        }
        #endregion

        #region helper methods
        private static int Key(LayerIdentifier layer, byte service, ServicePrimitive primitive)
        {
            // Packs the three parts into separate bytes: layer 1, service 0x10 and primitive 2
            // give 0x011002. The layer and service tables above depend on these keys not
            // colliding.
            return ((int)layer << 16) | (service << 8) | (int)primitive;
        }

        private static void Check(int error)
        {
            if (error != (int)InterfaceErrorCode.OK)
            {
                throw new CPapiException((InterfaceErrorCode)error);
            }
        }

        /// <summary>
        /// The fields of a C_ record in their declared order, which is the native layout.
        /// </summary>
        private static FieldInfo[] RecordFields(Type type)
        {
            // MetadataToken follows declaration order within a type, so sorting by it recovers the
            // field order the byte layout depends on.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                       .OrderBy(field => field.MetadataToken).ToArray();
        }

        /// <summary>
        /// Writes a record's fields at offset; returns the offset after them.
        /// </summary>
        private static unsafe int MarshalRecord(object record, byte[] buffer, int offset)
        {
            // A field contributes either bytes of its own or, as a nested record, its fields in
            // turn. A field of any other type adds no bytes, and neither does a string or a null
            // nested record.
            foreach (FieldInfo field in RecordFields(record.GetType()))
            {
                object value = field.GetValue(record);
                byte[] bytes = FieldBytes(value);
                if (bytes != null)
                {
                    // Checked before copying: a 4-byte field at offset 1022 needs 1026 bytes and
                    // throws rather than overrun the 1024-byte buffer.
                    if (offset + bytes.Length > buffer.Length)
                    {
                        throw new CPapiException(InterfaceErrorCode.InvalidDataSize);
                    }
                    fixed (byte* target = buffer)
                    {
                        CPapiUnmarshal.SetByteArray(bytes, target + offset);
                    }
                    // An array adds its current length, so the record's array sizes decide how
                    // much is sent.
                    offset += bytes.Length;
                }
                else if (value != null && field.FieldType.IsClass && !(value is String))
                {
                    // Nested records continue at the returned offset, so their fields sit inline
                    // with the outer ones.
                    offset = MarshalRecord(value, buffer, offset);
                }
            }
            return offset;
        }

        private static byte[] FieldBytes(object value)
        {
            if (value is byte) return new byte[] { (byte)value };
            if (value is sbyte) return new byte[] { (byte)(sbyte)value };
            // BitConverter writes in host byte order, so fields the bus expects in another order
            // must be swapped before they are stored; the tests use Global.Swap16 for this.
            if (value is ushort) return BitConverter.GetBytes((ushort)value);
            if (value is short) return BitConverter.GetBytes((short)value);
            if (value is uint) return BitConverter.GetBytes((uint)value);
            if (value is byte[]) return (byte[])value;
            if (value is sbyte[])
            {
                byte[] bytes = new byte[((sbyte[])value).Length];
                // BlockCopy copies bits as they are, so an sbyte of -1 becomes 0xFF.
                Buffer.BlockCopy((sbyte[])value, 0, bytes, 0, bytes.Length);
                return bytes;
            }
            // Null tells MarshalRecord the value is not a plain scalar or array.
            return null;
        }

        /// <summary>
        /// Fills a record's fields from buffer at offset, up to length; returns the offset after
        /// them. An array keeps the length the record holds, except an empty one at the end of
        /// the record, which takes the rest.
        /// </summary>
        private static int UnmarshalRecord(object record, byte[] buffer, int offset, int length)
        {
            FieldInfo[] fields = RecordFields(record.GetType());
            // Stops once length bytes have been used; any fields left over keep the values their
            // constructor gave them.
            for (int i = 0; i < fields.Length && offset < length; i++)
            {
                FieldInfo field = fields[i];
                Type type = field.FieldType;
                object value = field.GetValue(record);

                if (type == typeof(byte) || type == typeof(sbyte))
                {
                    field.SetValue(record, type == typeof(byte) ? (object)buffer[offset] : (object)(sbyte)buffer[offset]);
                    offset += 1;
                }
                else if ((type == typeof(ushort) || type == typeof(short)) && offset + 2 <= length)
                {
                    field.SetValue(record, type == typeof(ushort) ? (object)BitConverter.ToUInt16(buffer, offset) : (object)BitConverter.ToInt16(buffer, offset));
                    offset += 2;
                }
                else if (type == typeof(uint) && offset + 4 <= length)
                {
                    field.SetValue(record, BitConverter.ToUInt32(buffer, offset));
                    offset += 4;
                }
                else if (type == typeof(byte[]) || type == typeof(sbyte[]))
                {
                    // The array already in the record gives its size, so its constructor must
                    // create it.
                    int count = ((Array)value).Length;
                    if (count == 0 && i == fields.Length - 1)
                    {
                        // An empty array as the last field takes all the remaining bytes, for
                        // replies of variable length.
                        count = length - offset;
                    }
                    // Clamped to the bytes left: an 8-byte array at offset 6 of 10 bytes receives
                    // 4.
                    count = Math.Min(count, length - offset);
                    Array array = Array.CreateInstance(type.GetElementType(), count);
                    Buffer.BlockCopy(buffer, offset, array, 0, count);
                    field.SetValue(record, array);
                    offset += count;
                }
                else if (type == typeof(String))
                {
                    // Reads up to the first NUL in the remaining bytes and uses up the rest of the
                    // buffer, so no field after a string is filled.
                    field.SetValue(record, Encoding.ASCII.GetString(buffer, offset, length - offset).Split('\0')[0]);
                    offset = length;
                }
                else if (type.IsClass && type != typeof(object))
                {
                    // a record left null by its constructor is not part of the layout
                    if (value != null)
                    {
                        offset = UnmarshalRecord(value, buffer, offset, length);
                    }
                }
                else
                {
                    // A field typed object, or any type not handled above, ends the read, and
                    // later fields stay as they are.
                    break;
                }
            }
            return offset;
        }
        #endregion
    } // END CPapi
} // END PapiWrapper
