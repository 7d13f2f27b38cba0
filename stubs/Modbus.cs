/*
 * Stands in for the instrument maker's Modbus master library (Modbus_Poll.modbus), which is not
 * to be had. A small Modbus RTU master: CRC-16, function codes 3 (read holding registers),
 * 6 (write single register) and 16 (write multiple registers), response timeout, retries, and the
 * station and function-code checks on each reply; an exception reply is a failure.
 *
 * Transport: the named serial port (System.IO.Ports). When the environment variable
 * MODBUS_RTU_TCP=host:port is set, the same RTU frames travel over a TCP connection to that address
 * instead, as through a serial device server (Mono's SerialPort cannot open a pseudo-terminal).
 *
 * Addresses and counts go on the wire as given; the instrument's memory is byte-addressed, which
 * only the instrument cares about. A float is two registers, low word first. Every transaction
 * holds one lock: the display timer, the link-watch thread and the UI thread all call in.
 */
using System;
using System.IO.Ports;
using System.Net.Sockets;

namespace Modbus_Poll
{
    public static class modbus
    {
        const byte FC_READ_HOLDING = 3;
        const byte FC_WRITE_SINGLE = 6;
        const byte FC_WRITE_MULTIPLE = 16;

        static readonly object sync = new object();

        static SerialPort serial;
        static Socket socket;
        static bool opened;

        static string portName;
        static int baudRate = 9600;
        static int dataBits = 8;
        static Parity parity = Parity.None;
        static StopBits stopBits = StopBits.One;
        static int readTimeout = 500;
        static int writeTimeout = 500;
        static int maxRetry;
        static bool rtsEnable = true;

        // The session in force before TryOpen, put back by TryClose.
        static bool tryWasOpen;
        static string tryPortName;
        static int tryBaudRate, tryDataBits, tryReadTimeout, tryWriteTimeout, tryMaxRetry;
        static Parity tryParity;
        static StopBits tryStopBits;
        static bool tryRtsEnable;

        /// <summary>
        /// When true, a reply must come from the station that was asked; otherwise any station's
        /// reply is taken.
        /// </summary>
        public static bool CheckStationID = true;

        /// <summary>
        /// True between TryOpen and TryClose, while a device scan owns the port; the display poll
        /// skips its reads meanwhile.
        /// </summary>
        public static bool TryOpenNow { get; private set; }

        #region Port

        /// <summary>
        /// Opens the port with the given settings, closing any port open before. The timeouts are
        /// in milliseconds; maxRetry is the number of repeats after a failed transaction.
        /// </summary>
        public static bool Open(string portName, int baudRate, int dataBits, Parity parity, StopBits stopBits,
            int readTimeout, int writeTimeout, int maxRetry, bool rtsEnable)
        {
            lock (sync)
            {
                ClosePort();
                modbus.portName = portName;
                modbus.baudRate = baudRate;
                modbus.dataBits = dataBits;
                modbus.parity = parity;
                modbus.stopBits = stopBits;
                modbus.readTimeout = readTimeout;
                modbus.writeTimeout = writeTimeout;
                modbus.maxRetry = maxRetry;
                modbus.rtsEnable = rtsEnable;
                return OpenPort();
            }
        }

        /// <summary>
        /// Closes the port; true when it is closed afterwards (also when it was not open).
        /// </summary>
        public static bool Close()
        {
            lock (sync)
            {
                ClosePort();
                return !opened;
            }
        }

        public static bool IsOpen()
        {
            lock (sync)
            {
                return opened;
            }
        }

        /// <summary>
        /// Starts a probing session on the named port for a device scan: the current session is
        /// remembered, the port is opened with the current settings (the scan changes baud and
        /// frame with Open), and TryOpenNow is set until TryClose.
        /// </summary>
        public static bool TryOpen(string portName)
        {
            lock (sync)
            {
                tryWasOpen = opened;
                tryPortName = modbus.portName;
                tryBaudRate = baudRate;
                tryDataBits = dataBits;
                tryParity = parity;
                tryStopBits = stopBits;
                tryReadTimeout = readTimeout;
                tryWriteTimeout = writeTimeout;
                tryMaxRetry = maxRetry;
                tryRtsEnable = rtsEnable;

                TryOpenNow = true;
                if (opened && modbus.portName == portName)
                {
                    return true;
                }
                ClosePort();
                modbus.portName = portName;
                if (!OpenPort())
                {
                    RestoreSession();
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Ends the probing session: closes the probe and reopens the session that was open before
        /// TryOpen, with its settings. True when the earlier state is back.
        /// </summary>
        public static bool TryClose()
        {
            lock (sync)
            {
                ClosePort();
                return RestoreSession();
            }
        }

        static bool RestoreSession()
        {
            portName = tryPortName;
            baudRate = tryBaudRate;
            dataBits = tryDataBits;
            parity = tryParity;
            stopBits = tryStopBits;
            readTimeout = tryReadTimeout;
            writeTimeout = tryWriteTimeout;
            maxRetry = tryMaxRetry;
            rtsEnable = tryRtsEnable;
            TryOpenNow = false;
            if (tryWasOpen)
            {
                ClosePort();
                return OpenPort();
            }
            return true;
        }

        static string TcpAddress()
        {
            string s = Environment.GetEnvironmentVariable("MODBUS_RTU_TCP");
            return string.IsNullOrEmpty(s) ? null : s;
        }

        static bool OpenPort()
        {
            if (TcpAddress() != null)
            {
                opened = Connect();
                return opened;
            }
            try
            {
                serial = new SerialPort(portName, baudRate, parity, dataBits, stopBits);
                serial.ReadTimeout = readTimeout;
                serial.WriteTimeout = writeTimeout;
                serial.RtsEnable = rtsEnable;
                serial.Open();
                opened = true;
            }
            catch (Exception)
            {
                serial = null;
                opened = false;
            }
            return opened;
        }

        static bool Connect()
        {
            string address = TcpAddress();
            int colon = address.LastIndexOf(':');
            try
            {
                Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                s.NoDelay = true;
                s.SendTimeout = writeTimeout;
                s.Connect(address.Substring(0, colon), int.Parse(address.Substring(colon + 1)));
                socket = s;
                return true;
            }
            catch (Exception)
            {
                socket = null;
                return false;
            }
        }

        static void DropSocket()
        {
            if (socket != null)
            {
                try { socket.Close(); } catch (Exception) { }
                socket = null;
            }
        }

        static void ClosePort()
        {
            if (serial != null)
            {
                try { serial.Close(); } catch (Exception) { }
                serial = null;
            }
            DropSocket();
            opened = false;
        }

        #endregion

        #region Link

        static void Send(byte[] frame)
        {
            if (serial != null)
            {
                serial.DiscardInBuffer();
                serial.Write(frame, 0, frame.Length);
                return;
            }
            // A device server link that dropped is made again, as long as the port is open.
            if (socket == null && !Connect())
            {
                throw new SocketException((int)SocketError.NotConnected);
            }
            byte[] stale = new byte[256];
            while (socket.Available > 0)
            {
                socket.Receive(stale);
            }
            socket.Send(frame);
        }

        /// <summary>
        /// Reads exactly count bytes into buffer at offset before the deadline (Environment.TickCount).
        /// </summary>
        static bool Receive(byte[] buffer, int offset, int count, int deadline)
        {
            while (count > 0)
            {
                int left = deadline - Environment.TickCount;
                if (left <= 0)
                {
                    return false;
                }
                int n;
                if (serial != null)
                {
                    serial.ReadTimeout = left;
                    try
                    {
                        n = serial.Read(buffer, offset, count);
                    }
                    catch (TimeoutException)
                    {
                        return false;
                    }
                }
                else
                {
                    if (!socket.Poll(left * 1000, SelectMode.SelectRead))
                    {
                        return false;
                    }
                    n = socket.Receive(buffer, offset, count, SocketFlags.None);
                    if (n == 0)
                    {
                        DropSocket();
                        return false;
                    }
                }
                offset += n;
                count -= n;
            }
            return true;
        }

        /// <summary>
        /// Sends a request (CRC appended here) and returns the reply without its CRC, or null on
        /// timeout, bad CRC, wrong station or function, or an exception reply. replyLength is the
        /// whole normal reply length with CRC. Repeats maxRetry times on no or a bad reply.
        /// </summary>
        static byte[] Transact(byte[] request, int replyLength)
        {
            lock (sync)
            {
                if (!opened)
                {
                    return null;
                }
                byte[] frame = new byte[request.Length + 2];
                Array.Copy(request, frame, request.Length);
                ushort crc = Crc16(request, 0, request.Length);
                frame[request.Length] = (byte)crc;
                frame[request.Length + 1] = (byte)(crc >> 8);

                for (int attempt = 0; attempt <= maxRetry; attempt++)
                {
                    byte[] reply = new byte[replyLength];
                    try
                    {
                        Send(frame);
                        int deadline = Environment.TickCount + readTimeout;
                        if (!Receive(reply, 0, 2, deadline))
                        {
                            continue;
                        }
                        if (reply[1] == (request[1] | 0x80))
                        {
                            // Exception reply: station, function | 0x80, exception code, CRC.
                            if (Receive(reply, 2, 3, deadline) && Crc16(reply, 0, 5) == 0
                                && (!CheckStationID || reply[0] == request[0]))
                            {
                                return null;
                            }
                            continue;
                        }
                        if (!Receive(reply, 2, replyLength - 2, deadline))
                        {
                            continue;
                        }
                        if (Crc16(reply, 0, replyLength) != 0
                            || (CheckStationID && reply[0] != request[0])
                            || reply[1] != request[1])
                        {
                            continue;
                        }
                        byte[] data = new byte[replyLength - 2];
                        Array.Copy(reply, data, data.Length);
                        return data;
                    }
                    catch (Exception)
                    {
                        // A write timeout or a broken link counts as a failed attempt.
                    }
                }
                return null;
            }
        }

        static ushort Crc16(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 1) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }
            }
            return crc;
        }

        /// <summary>
        /// The Modbus CRC-16 over the words, each taken low byte first (as they lie in a file).
        /// </summary>
        public static ushort CalcCRC(ushort[] data)
        {
            byte[] bytes = new byte[data.Length * 2];
            for (int i = 0; i < data.Length; i++)
            {
                bytes[2 * i] = (byte)data[i];
                bytes[2 * i + 1] = (byte)(data[i] >> 8);
            }
            return Crc16(bytes, 0, bytes.Length);
        }

        #endregion

        #region Function codes

        /// <summary>
        /// Function 3: reads count holding registers from address into values[0..count-1].
        /// </summary>
        public static bool SendFc3(byte stationID, ushort address, ushort count, ref ushort[] values)
        {
            byte[] request = { stationID, FC_READ_HOLDING, (byte)(address >> 8), (byte)address, (byte)(count >> 8), (byte)count };
            byte[] reply = Transact(request, 5 + 2 * count);
            if (reply == null || reply[2] != 2 * count)
            {
                return false;
            }
            if (values == null || values.Length < count)
            {
                values = new ushort[count];
            }
            for (int i = 0; i < count; i++)
            {
                values[i] = (ushort)((reply[3 + 2 * i] << 8) | reply[4 + 2 * i]);
            }
            return true;
        }

        /// <summary>
        /// Function 6: writes one register; the reply must echo address and value.
        /// </summary>
        static bool SendFc6(byte stationID, ushort address, ushort value)
        {
            byte[] request = { stationID, FC_WRITE_SINGLE, (byte)(address >> 8), (byte)address, (byte)(value >> 8), (byte)value };
            byte[] reply = Transact(request, 8);
            if (reply == null)
            {
                return false;
            }
            for (int i = 2; i < 6; i++)
            {
                if (reply[i] != request[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Function 16: writes values[0..count-1] from address; the reply must echo address and
        /// count.
        /// </summary>
        static bool SendFc16(byte stationID, ushort address, ushort count, ushort[] values)
        {
            byte[] request = new byte[7 + 2 * count];
            request[0] = stationID;
            request[1] = FC_WRITE_MULTIPLE;
            request[2] = (byte)(address >> 8);
            request[3] = (byte)address;
            request[4] = (byte)(count >> 8);
            request[5] = (byte)count;
            request[6] = (byte)(2 * count);
            for (int i = 0; i < count; i++)
            {
                request[7 + 2 * i] = (byte)(values[i] >> 8);
                request[8 + 2 * i] = (byte)values[i];
            }
            byte[] reply = Transact(request, 8);
            if (reply == null)
            {
                return false;
            }
            for (int i = 2; i < 6; i++)
            {
                if (reply[i] != request[i])
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Typed reads and writes

        public static bool ReadUInt16(byte stationID, ushort address, ushort count, ref ushort[] values)
        {
            return SendFc3(stationID, address, count, ref values);
        }

        public static bool ReadInt16(byte stationID, ushort address, ushort count, ref short[] values)
        {
            ushort[] words = new ushort[count];
            if (!SendFc3(stationID, address, count, ref words))
            {
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                values[i] = (short)words[i];
            }
            return true;
        }

        /// <summary>
        /// Reads count floats, two registers each, low word first.
        /// </summary>
        public static bool ReadFloat(byte stationID, ushort address, ushort count, ref float[] values)
        {
            ushort[] words = new ushort[2 * count];
            if (!SendFc3(stationID, address, (ushort)(2 * count), ref words))
            {
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                int bits = words[2 * i] | (words[2 * i + 1] << 16);
                values[i] = BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
            }
            return true;
        }

        public static bool ReadSingleUInt16(byte stationID, ushort address, ref ushort value)
        {
            ushort[] words = new ushort[1];
            if (!SendFc3(stationID, address, 1, ref words))
            {
                return false;
            }
            value = words[0];
            return true;
        }

        public static bool ReadSingleInt16(byte stationID, ushort address, ref short value)
        {
            ushort[] words = new ushort[1];
            if (!SendFc3(stationID, address, 1, ref words))
            {
                return false;
            }
            value = (short)words[0];
            return true;
        }

        public static bool WriteUInt16(byte stationID, ushort address, ushort count, ushort[] values)
        {
            return SendFc16(stationID, address, count, values);
        }

        public static bool WriteInt16(byte stationID, ushort address, ushort count, short[] values)
        {
            ushort[] words = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                words[i] = (ushort)values[i];
            }
            return SendFc16(stationID, address, count, words);
        }

        /// <summary>
        /// Writes count floats, two registers each, low word first.
        /// </summary>
        public static bool WriteFloat(byte stationID, ushort address, ushort count, float[] values)
        {
            ushort[] words = new ushort[2 * count];
            for (int i = 0; i < count; i++)
            {
                int bits = BitConverter.ToInt32(BitConverter.GetBytes(values[i]), 0);
                words[2 * i] = (ushort)bits;
                words[2 * i + 1] = (ushort)(bits >> 16);
            }
            return SendFc16(stationID, address, (ushort)(2 * count), words);
        }

        public static bool WriteSingleUInt16(byte stationID, ushort address, ushort value)
        {
            return SendFc6(stationID, address, value);
        }

        public static bool WriteSingleInt16(byte stationID, ushort address, short value)
        {
            return SendFc6(stationID, address, (ushort)value);
        }

        public static bool WriteSingleFloat(byte stationID, ushort address, float value)
        {
            return WriteFloat(stationID, address, 1, new float[] { value });
        }

        #endregion
    }
}
