/*
 * Stands in for the instrument: the dew-point / humidity-temperature transmitter that the program
 * talks to over RS-485 Modbus RTU. It is a plain stand-in, not the device's firmware. It listens on
 * 127.0.0.1 at the given TCP port (the program reaches it with MODBUS_RTU_TCP=127.0.0.1:PORT, as
 * through a serial device server), takes RTU frames and answers function codes 3, 6 and 16 for its
 * station ID: exception 1 for other function codes, 2 for addresses outside its memory, no answer
 * to a bad CRC or another station.
 *
 * It holds the instrument's memory, 8192 bytes, byte-addressed: register address A holds bytes A
 * and A+1, low byte first; a float at A has its low word at A and its high word at A+2. The live
 * values at 1904 are computed from the clock when they are read. Writes land in memory; a write to
 * 48 moves the station ID (after the reply); a whole table written at 2048 (RH) or 2128
 * (temperature) becomes the active table; one output point written into a table takes the present
 * reading as its input; the restart command at 768 takes the protocol of the menu configuration
 * block, the table reset command (1026 with 187 or 188) empties a table; the Tb offset commands at
 * 768 set or clear the third offset float at 1872.
 *
 * Usage: Instrument.exe port [stationId]
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

class Program
{
    const int MEMORY_SIZE = 8192;

    const int FIRMWARE_VERSION = 16;
    const int FIRMWARE_CHECKSUM = 26;
    const int SERIAL_NO = 32;
    const int ADDRESS_485 = 48;
    const int BAUD_485 = 50;
    const int DATA_TYPE_485 = 52;
    const int RH_CAL_POINT_HIGH = 140;
    const int RH_CAL_POINT_LOW = 142;
    const int T_CAL_POINT_HIGH = 148;
    const int T_CAL_POINT_LOW = 150;
    const int RH_CALIBRATION_DATE = 188;
    const int SYSTEM_STATUS = 232;
    const int OUTPUT_MASK = 240;
    const int QUANTITY_MASK = 242;
    const int CALIBRATION_DATE = 248;
    const int MODEL_DESCRIPT = 250;
    const int MANUFACTURING = 276;
    const int CONFIG_BLOCK = 304;
    const int CONFIG_BLOCK_SIZE = 200;
    const int RH0_CALIB = 512;
    const int OUT1_CONFIG = 544;
    const int OUT2_CONFIG = 576;
    const int RELAY_CONFIG = 698;
    const int MAIN_FUNCTION = 768;
    const int RH_TABLE_X = 1280;
    const int RH_TABLE_Y = 1320;
    const int T_TABLE_X = 1360;
    const int T_TABLE_Y = 1400;
    const int TB_COMPENSATION = 1440;
    const int MODEL_NAME = 0x0644;
    const int OFFSETS = 1872;
    const int RESPONSE_TIMES = 1884;
    const int SWITCHES = 1888;
    const int LIVE_VALUES = 1904;
    const int RH_TABLE_WRITE = 2048;
    const int T_TABLE_WRITE = 2128;
    const int TABLE_POINTS = 10;
    const int TABLE_BYTES = TABLE_POINTS * 2 * 4;

    const ushort COMMAND_RESTART = 0xC003;
    const ushort COMMAND_RESET = 0x0402;
    // Tb offset: set to the argument / 100 (signed), or reset by the calibration reset command.
    const ushort COMMAND_TB_OFFSET = 1282;
    const ushort COMMAND_CALIBRATION_RESET = 1546, RESET_TB_OFFSET = 2;
    const int TB_OFFSET = OFFSETS + 8;

    // Menu configuration block offsets (Offset.cs).
    const int CFG_CH1 = 4, CFG_DECP1 = 5, CFG_DILO1 = 6, CFG_DIHI1 = 10, CFG_RESP1 = 14;
    const int CFG_CH2 = 15, CFG_DECP2 = 16, CFG_DILO2 = 17, CFG_DIHI2 = 21, CFG_RESP2 = 25;
    const int CFG_SP_R1 = 33, CFG_HYS_R1 = 42, CFG_ERR_R1 = 50, CFG_TYPE_AO = 55, CFG_RANG_OA = 56;
    const int CFG_RANG_OV = 57, CFG_ERR_AO = 58, CFG_ID = 78, CFG_BAUD = 79, CFG_PCHK = 80, CFG_STOP = 81;
    const int CFG_LIGHT = 86;

    static readonly byte[] memory = new byte[MEMORY_SIZE];
    static byte station;
    static readonly DateTime start = DateTime.UtcNow;

    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Instrument.exe port [stationId]");
            return 1;
        }
        int port = int.Parse(args[0]);
        station = args.Length > 1 ? byte.Parse(args[1]) : (byte)1;
        InitMemory();

        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Console.WriteLine("listening on 127.0.0.1:" + port + " station " + station);
        Console.Out.Flush();

        while (true)
        {
            using (Socket client = listener.AcceptSocket())
            {
                client.NoDelay = true;
                try
                {
                    Serve(client);
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }
    }

    #region Memory

    static void SetU16(int a, int v) { memory[a] = (byte)v; memory[a + 1] = (byte)(v >> 8); }
    static ushort GetU16(int a) { return (ushort)(memory[a] | (memory[a + 1] << 8)); }
    static void SetS32(int a, int v) { SetU16(a, v & 0xFFFF); SetU16(a + 2, (v >> 16) & 0xFFFF); }
    static void SetFloat(int a, float v) { SetS32(a, BitConverter.ToInt32(BitConverter.GetBytes(v), 0)); }
    static float GetFloat(int a) { return BitConverter.ToSingle(memory, a); }

    static void SetString(int a, int size, string s)
    {
        byte[] b = Encoding.ASCII.GetBytes(s);
        for (int i = 0; i < size; i++)
        {
            memory[a + i] = i < b.Length ? b[i] : (byte)0;
        }
    }

    static void InitMemory()
    {
        // Identity: strings are ASCII, low byte of each register first, zero padded.
        SetString(FIRMWARE_VERSION, 10, "V1.03");
        SetU16(FIRMWARE_CHECKSUM, 0x5A3C);
        // The serial number ends in the two digits of the factory station ID (buttonMNF_SW_Click).
        SetString(SERIAL_NO, 16, "DP2311" + station.ToString("D2"));
        SetString(MODEL_DESCRIPT, 20, "RH/T Dewpoint Meter");
        SetString(MODEL_NAME, 16, "DPM-RHT");

        // RS-485: station, baud index (9600, 19200, 38400, 57600, 115200), frame index
        // (None/Even/Odd x 1/2 stop bits: stop + 2 * parity).
        SetU16(ADDRESS_485, station);
        SetU16(BAUD_485, 0);
        SetU16(DATA_TYPE_485, 0);

        // Calibration points (x100) and dates: 188 year, month << 8 | day (calibration backup);
        // 248 ((year - 2000) << 4 | month) << 5 | day (calibration buttons).
        SetU16(RH_CAL_POINT_LOW, 1100);
        SetU16(RH_CAL_POINT_HIGH, 7500);
        SetU16(T_CAL_POINT_LOW, 1000);
        SetU16(T_CAL_POINT_HIGH, 4000);
        SetU16(RH_CALIBRATION_DATE, 2023);
        SetU16(RH_CALIBRATION_DATE + 2, (11 << 8) | 20);
        SetU16(CALIBRATION_DATE, (((23 << 4) | 11) << 5) | 20);
        SetU16(SYSTEM_STATUS, 0);
        // A bit per output (OUT1, OUT2, relay) and per quantity of the program's output list.
        SetU16(OUTPUT_MASK, 0x0007);
        SetU16(QUANTITY_MASK, 0x007F);
        // Bit 0: factory calibration data in use (primary).
        SetU16(MANUFACTURING, 1);

        InitConfigBlock();

        // RH 0% calibration: enable, temperature x100, count; then three floats.
        SetU16(RH0_CALIB, 0);
        SetU16(RH0_CALIB + 2, 2500);
        SetU16(RH0_CALIB + 4, 0);
        SetFloat(RH0_CALIB + 6, 10500f);

        // Output ranges and alarm levels are in tenths of a mA / V (the program's range tables).
        // Output 1: current 4..20 mA, RH 0.0..100.0 %, alarm off (levels 20.0 / 4.0 mA).
        InitOutput(OUT1_CONFIG, 1, 200, 40, 0, 1000, 0, 10, 1 << 1, 800, 200, 200, 40);
        // Output 2: voltage 0..10 V, temperature -40.0..125.0 °C, alarm off (levels 10.0 / 0.0 V).
        InitOutput(OUT2_CONFIG, 0, 100, 0, 1, 1250, -400, 10, 1 << 1, 1000, 0, 100, 0);
        // Relay: level index 0, error action index 3, RH 0.0..100.0, set point 80.0, hysteresis 5.0,
        // no delays.
        InitOutput(RELAY_CONFIG, 0, 3, 0, 0, 1000, 0, 98, 16 | (1 << 1), 800, 50, 0, 0);

        // Linear tables empty.
        for (int a = RH_TABLE_X; a < T_TABLE_Y + 40; a += 4)
        {
            SetFloat(a, float.NaN);
        }
        for (int a = RH_TABLE_WRITE; a < T_TABLE_WRITE + TABLE_BYTES; a += 4)
        {
            SetFloat(a, float.NaN);
        }

        // Offsets zero, response times (temperature, RH) in seconds, switches off.
        SetU16(RESPONSE_TIMES, 10);
        SetU16(RESPONSE_TIMES + 2, 10);
        SetU16(SWITCHES, 0);
    }

    static void InitOutput(int a, int voltageOrCurrent, int upperOutRange, int lowerOutRange, int phyQuantity,
        int upperMeasureRange, int lowerMeasureRange, int responseRate, int alarmMode,
        int upperPoint, int lowerPoint, int upperLevel, int lowerLevel)
    {
        SetU16(a, voltageOrCurrent);
        SetU16(a + 2, upperOutRange);
        SetU16(a + 4, lowerOutRange);
        SetU16(a + 6, phyQuantity);
        SetS32(a + 8, upperMeasureRange);
        SetS32(a + 12, lowerMeasureRange);
        SetU16(a + 16, responseRate);
        SetU16(a + 18, alarmMode);
        SetS32(a + 20, upperPoint);
        SetS32(a + 24, lowerPoint);
        SetU16(a + 28, upperLevel);
        SetU16(a + 30, lowerLevel);
    }

    static void InitConfigBlock()
    {
        int b = CONFIG_BLOCK;
        // Channel 1: RH, 1 decimal, 0.0..100.0; channel 2: temperature, 1 decimal, -40.0..125.0.
        memory[b + CFG_CH1] = 0;
        memory[b + CFG_DECP1] = 1;
        SetS32(b + CFG_DILO1, 0);
        SetS32(b + CFG_DIHI1, 1000);
        memory[b + CFG_RESP1] = 10;
        memory[b + CFG_CH2] = 1;
        memory[b + CFG_DECP2] = 1;
        SetS32(b + CFG_DILO2, -400);
        SetS32(b + CFG_DIHI2, 1250);
        memory[b + CFG_RESP2] = 10;
        // Relay on rate: set point 80.0, hysteresis 5.0 (as the relay block at 698), error: don't care.
        SetS32(b + CFG_SP_R1, 800);
        SetS32(b + CFG_HYS_R1, 50);
        memory[b + CFG_ERR_R1] = 3;
        // Analog out: current 4..20 mA, error: none.
        memory[b + CFG_TYPE_AO] = 0;
        memory[b + CFG_RANG_OA] = 1;
        memory[b + CFG_RANG_OV] = 0;
        memory[b + CFG_ERR_AO] = 3;
        // Protocol, agreeing with 48/50/52.
        memory[b + CFG_ID] = station;
        memory[b + CFG_BAUD] = 0;
        memory[b + CFG_PCHK] = 0;
        memory[b + CFG_STOP] = 0;
        memory[b + CFG_LIGHT] = 9;
    }

    /// <summary>
    /// The five live floats: temperature °C, RH %, dew point °C, sensor temperature °C and the
    /// humidity sensor's period, moving slowly with the clock; the offsets at 1872 apply.
    /// </summary>
    static void UpdateLiveValues()
    {
        double s = (DateTime.UtcNow - start).TotalSeconds;
        double t = 25.0 + 3.0 * Math.Sin(2 * Math.PI * s / 600.0) + GetFloat(OFFSETS + 4);
        double rh = 50.0 + 10.0 * Math.Sin(2 * Math.PI * s / 900.0 + 1.0) + GetFloat(OFFSETS);
        rh = Math.Max(0.1, Math.Min(100.0, rh));
        // Magnus formula.
        const double a = 17.62, b = 243.12;
        double gamma = Math.Log(rh / 100.0) + a * t / (b + t);
        double td = b * gamma / (a - gamma);
        double tb = t + 0.4;
        double period = Math.Round(10000.0 + 30.0 * rh);
        SetFloat(LIVE_VALUES, (float)t);
        SetFloat(LIVE_VALUES + 4, (float)rh);
        SetFloat(LIVE_VALUES + 8, (float)td);
        SetFloat(LIVE_VALUES + 12, (float)tb);
        SetFloat(LIVE_VALUES + 16, (float)period);
    }

    #endregion

    #region RTU

    static ushort Crc16(byte[] data, int count)
    {
        ushort crc = 0xFFFF;
        for (int i = 0; i < count; i++)
        {
            crc ^= data[i];
            for (int bit = 0; bit < 8; bit++)
            {
                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
        }
        return crc;
    }

    /// <summary>
    /// Reads one frame: its length follows from the function code (3 and 6: 8 bytes, 16: 9 plus
    /// the byte count); for other codes, or a frame that stops short, a 20 ms gap ends it.
    /// Returns null when the client has gone.
    /// </summary>
    static List<byte> ReadFrame(Socket client)
    {
        List<byte> frame = new List<byte>();
        byte[] one = new byte[256];
        // Wait for the first byte without limit.
        int n = client.Receive(one);
        if (n == 0)
        {
            return null;
        }
        for (int i = 0; i < n; i++) frame.Add(one[i]);
        while (true)
        {
            int expected = -1;
            if (frame.Count >= 2)
            {
                if (frame[1] == 3 || frame[1] == 6) expected = 8;
                else if (frame[1] == 16 && frame.Count >= 7) expected = 9 + frame[6];
            }
            if (expected > 0 && frame.Count >= expected)
            {
                return frame;
            }
            if (!client.Poll(20000, SelectMode.SelectRead))
            {
                return frame;
            }
            n = client.Receive(one);
            if (n == 0)
            {
                return null;
            }
            for (int i = 0; i < n; i++) frame.Add(one[i]);
        }
    }

    static void Serve(Socket client)
    {
        while (true)
        {
            List<byte> list = ReadFrame(client);
            if (list == null)
            {
                return;
            }
            byte[] frame = list.ToArray();
            if (frame.Length < 4 || Crc16(frame, frame.Length) != 0 || frame[0] != station)
            {
                continue;
            }
            Action after;
            byte[] reply = Answer(frame, frame.Length - 2, out after);
            byte[] wire = new byte[reply.Length + 2];
            Array.Copy(reply, wire, reply.Length);
            ushort crc = Crc16(reply, reply.Length);
            wire[reply.Length] = (byte)crc;
            wire[reply.Length + 1] = (byte)(crc >> 8);
            client.Send(wire);
            if (after != null)
            {
                after();
            }
        }
    }

    static byte[] ExceptionReply(byte[] req, byte code)
    {
        return new byte[] { req[0], (byte)(req[1] | 0x80), code };
    }

    /// <summary>
    /// The reply (without CRC) to a request of length len (without CRC). after is what the
    /// instrument does once the reply is out.
    /// </summary>
    static byte[] Answer(byte[] req, int len, out Action after)
    {
        after = null;
        byte fc = req[1];
        if (fc != 3 && fc != 6 && fc != 16)
        {
            return ExceptionReply(req, 1);
        }
        if (len < 6)
        {
            return ExceptionReply(req, 3);
        }
        int address = (req[2] << 8) | req[3];
        if (fc == 3)
        {
            int count = (req[4] << 8) | req[5];
            if (count < 1 || count > 125)
            {
                return ExceptionReply(req, 3);
            }
            if (address + 2 * count > MEMORY_SIZE)
            {
                return ExceptionReply(req, 2);
            }
            if (address < LIVE_VALUES + 20 && address + 2 * count > LIVE_VALUES)
            {
                UpdateLiveValues();
            }
            byte[] reply = new byte[3 + 2 * count];
            reply[0] = req[0];
            reply[1] = fc;
            reply[2] = (byte)(2 * count);
            for (int i = 0; i < count; i++)
            {
                ushort v = GetU16(address + 2 * i);
                reply[3 + 2 * i] = (byte)(v >> 8);
                reply[4 + 2 * i] = (byte)v;
            }
            return reply;
        }
        if (fc == 6)
        {
            if (address + 2 > MEMORY_SIZE)
            {
                return ExceptionReply(req, 2);
            }
            SetU16(address, (req[4] << 8) | req[5]);
            after = AfterWrite(address, 1);
            byte[] echo = new byte[6];
            Array.Copy(req, echo, 6);
            return echo;
        }
        {
            int count = (req[4] << 8) | req[5];
            if (len < 7 || count < 1 || count > 123 || req[6] != 2 * count || len != 7 + 2 * count)
            {
                return ExceptionReply(req, 3);
            }
            if (address + 2 * count > MEMORY_SIZE)
            {
                return ExceptionReply(req, 2);
            }
            for (int i = 0; i < count; i++)
            {
                SetU16(address + 2 * i, (req[7 + 2 * i] << 8) | req[8 + 2 * i]);
            }
            after = AfterWrite(address, count);
            byte[] echo = new byte[6];
            Array.Copy(req, echo, 6);
            return echo;
        }
    }

    static bool Covers(int address, int count, int a, int size)
    {
        return address <= a && address + 2 * count >= a + size;
    }

    /// <summary>
    /// What a write of count registers at address sets off: the tables are taken at once; the
    /// station ID moves, and the restart command runs, after the reply.
    /// </summary>
    static Action AfterWrite(int address, int count)
    {
        int end = address + 2 * count;
        if (Covers(address, count, RH_TABLE_WRITE, TABLE_BYTES))
        {
            Array.Copy(memory, RH_TABLE_WRITE, memory, RH_TABLE_X, TABLE_BYTES);
        }
        if (Covers(address, count, T_TABLE_WRITE, TABLE_BYTES))
        {
            Array.Copy(memory, T_TABLE_WRITE, memory, T_TABLE_X, TABLE_BYTES);
        }
        // One output point written on its own (an extrapolation point) is paired with the value
        // measured now as its input: RH for table 2, temperature for table 1.
        if (count == 2 && address >= RH_TABLE_Y && address < RH_TABLE_Y + 40)
        {
            UpdateLiveValues();
            SetFloat(address - 40, GetFloat(LIVE_VALUES + 4));
        }
        if (count == 2 && address >= T_TABLE_Y && address < T_TABLE_Y + 40)
        {
            UpdateLiveValues();
            SetFloat(address - 40, GetFloat(LIVE_VALUES));
        }
        // Table reset command: argument 187 empties table 1, 188 table 2.
        if (address <= MAIN_FUNCTION && end > MAIN_FUNCTION + 2 && GetU16(MAIN_FUNCTION) == COMMAND_RESET)
        {
            int table = GetU16(MAIN_FUNCTION + 2) == 187 ? T_TABLE_X : GetU16(MAIN_FUNCTION + 2) == 188 ? RH_TABLE_X : -1;
            for (int a = table; a >= 0 && a < table + TABLE_BYTES; a += 4)
            {
                SetFloat(a, float.NaN);
            }
        }
        if (address <= MAIN_FUNCTION && end >= MAIN_FUNCTION + 4)
        {
            ushort command = GetU16(MAIN_FUNCTION), argument = GetU16(MAIN_FUNCTION + 2);
            if (command == COMMAND_TB_OFFSET)
            {
                SetFloat(TB_OFFSET, (short)argument / 100f);
            }
            else if (command == COMMAND_CALIBRATION_RESET && argument == RESET_TB_OFFSET)
            {
                SetFloat(TB_OFFSET, 0f);
            }
        }
        // The RS-485 registers and the menu block's protocol fields stay in step.
        if (address < DATA_TYPE_485 + 2 && end > ADDRESS_485)
        {
            memory[CONFIG_BLOCK + CFG_ID] = (byte)GetU16(ADDRESS_485);
            memory[CONFIG_BLOCK + CFG_BAUD] = (byte)GetU16(BAUD_485);
            memory[CONFIG_BLOCK + CFG_PCHK] = (byte)(GetU16(DATA_TYPE_485) / 2);
            memory[CONFIG_BLOCK + CFG_STOP] = (byte)(GetU16(DATA_TYPE_485) % 2);
        }
        if (address <= ADDRESS_485 && end > ADDRESS_485)
        {
            byte id = (byte)GetU16(ADDRESS_485);
            return () => { station = id; };
        }
        if (address <= MAIN_FUNCTION && end > MAIN_FUNCTION && GetU16(MAIN_FUNCTION) == COMMAND_RESTART)
        {
            return Restart;
        }
        return null;
    }

    /// <summary>
    /// Restart: the protocol of the menu configuration block becomes the RS-485 setting.
    /// </summary>
    static void Restart()
    {
        int b = CONFIG_BLOCK;
        SetU16(ADDRESS_485, memory[b + CFG_ID]);
        SetU16(BAUD_485, memory[b + CFG_BAUD]);
        SetU16(DATA_TYPE_485, memory[b + CFG_STOP] + 2 * memory[b + CFG_PCHK]);
        station = memory[b + CFG_ID];
    }

    #endregion
}
