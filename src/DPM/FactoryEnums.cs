namespace DPM
{
    /// <summary>
    /// Protocol the instrument's menu block is set to (FormMain.ModbusType).
    /// </summary>
    public enum ModbusFrameType
    {
        MODBUS_RTU = 0,
    }

    /// <summary>
    /// Working modes sent by ThmFactoryControl.gth_factory_dac: standard measuring, or the DAC
    /// calibration mode in which the outputs follow the DAC codes sent to them.
    /// </summary>
    public enum MODBUS : byte
    {
        MODBUS_REG_MODE_STANDARD = 0,
        MODBUS_REG_MODE_SET_DAC = 1,
    }

    /// <summary>
    /// Instrument parameters read through the command block
    /// (ThmFactoryControl.fts_factory_command_readback).
    /// </summary>
    public enum FTS_Registers : ushort
    {
        /// <summary>
        /// Units and decimals of the flow and temperature offsets, one nibble each from the low
        /// end: flow unit index, temperature unit index, flow decimals, temperature decimals.
        /// </summary>
        PhysLayer_OutputOffset_RATE = 0x0701,
    }

    /// <summary>
    /// Argument of the calibration reset command (1546 at Regs.Main_Function): what to reset.
    /// </summary>
    public enum eCALIBRATION_RESET : ushort
    {
        TEMP_OFFSET = 1,
        TB_COMPE_OFFSET = 2,
    }
}
