namespace Ctrl_Profile.Class
{
    /// <summary>
    /// Physical quantity of an output, as the index the instrument keeps in an output block
    /// (OutputCfg.phyQuantity) and in the menu block's unit bytes. The values follow the unit
    /// table of the menu explanation (FormMain.makeUnitRateString):
    /// "m/s", "ft/s", "liter/m", "m³/h", "m³/m", "°C", "°F", then the relative humidity.
    /// </summary>
    public enum PhyQuantity
    {
        VELOCITY = 0,               // m/s
        VOLUME_IMPERIAL = 1,        // ft/s
        FLOWRATE_LM = 2,            // liter/m
        FLOWRATE_CFH = 3,           // m³/h
        FLOWRATE_CFM = 4,           // m³/m
        TEMPERATURE = 5,            // °C
        TEMPERATURE_IMPERIAL = 6,   // °F
        HUMIDITY = 7,               // %
    }
}
