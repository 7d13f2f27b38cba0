namespace DPM
{
    /// <summary>
    /// One output configuration block of the instrument (output 1 at 544, output 2 at 576, the
    /// relay at 698), member for member as laid out by Regs.ch1_*: 16 registers, the 32-bit values
    /// low word first. ThmFactoryControl.fcm_read_output_config / fcm_write_output_config move it
    /// to and from the instrument.
    /// </summary>
    public class OutputCfg
    {
        /// <summary>0: voltage, 1: current (relay: level index).</summary>
        public ushort voltageOrCurrent;
        /// <summary>Upper end of the output range (relay: error action index).</summary>
        public ushort upperOutRange;
        /// <summary>Lower end of the output range.</summary>
        public ushort lowerOutRange;
        /// <summary>Measured quantity, an index of the quantity list.</summary>
        public ushort phyQuantity;
        /// <summary>Upper end of the measuring range, in counts.</summary>
        public int upperMeasureRange;
        /// <summary>Lower end of the measuring range, in counts.</summary>
        public int lowerMeasureRange;
        /// <summary>Response rate.</summary>
        public ushort responseRate;
        /// <summary>Bit 0: alarm enable; bits 1 and up: decimals.</summary>
        public ushort alarmMode;
        /// <summary>Upper alarm point (relay: set point), in counts.</summary>
        public int upperPoint;
        /// <summary>Lower alarm point (relay: hysteresis), in counts.</summary>
        public int lowerPoint;
        /// <summary>Upper alarm level in tenths (relay: on delay).</summary>
        public ushort upperLevel;
        /// <summary>Lower alarm level in tenths (relay: off delay).</summary>
        public ushort lowerLevel;
    }
}
