using System.Windows.Forms;

namespace DPM
{
	public partial class FormMain : Form
	{
		// Language of the texts that get_local_string serves: "en", "zh-TW" or "zh-CN" (INI [FILE] Language).
		private string _Lang = "en";

		// Reads the Strings.zh-TW / Strings.zh-CN satellites for the current UI culture.
		private System.Resources.ResourceManager _LangRm;

		// English texts: { name, text }, also served when a satellite lacks a name.
		private static readonly string[,] _string_table =
		{
			{ "Calib_ALL_Backup", "Calib Backup " },
			{ "Confirmation", "Confirmation" },
			{ "Data_Check", "Data Check" },
			{ "Fat_1_Point", "1 Point" },
			{ "Fat_Disable", "Disable" },
			{ "Fat_Enable", "Enable" },
			{ "Fat_ID_Override", "The station ID will be overwritten. Continue?" },
			{ "Fat_Input_OUT1C", "Input OUT1 Current" },
			{ "Fat_Input_OUT1V", "Input OUT1 Voltage" },
			{ "Fat_Input_OUT2C", "Input OUT2 Current" },
			{ "Fat_Input_OUT2V", "Input OUT2 Voltage" },
			{ "Fat_MNF_Done", "Factory Calib Data Restore " },
			{ "Fat_OUT", "OUT" },
			{ "Fat_Plural_Point", "Points" },
			{ "Fat_Unit_V", "V" },
			{ "Fat_Unit_mA", "mA" },
			{ "Info_Excel_Error", "Cannot write the Excel file. Close it and try again." },
			{ "Info_File_Error", "File Error" },
			{ "Info_NA", "N/A" },
			{ "MB_Close", "Close" },
			{ "MB_MS", "ms" },
			{ "MB_Open", "Open" },
			{ "MB_Port_Error", "Port Error" },
			{ "MB_Scan_Open_Port", "Cannot open" },
			{ "MB_Scan_Can_Not_Start", "so the scan cannot start." },
			{ "MB_Times", "times" },
			{ "OFF", "OFF" },
			{ "ON", "ON" },
			{ "Plot_Axis2", "2nd Axis" },
			{ "Plot_AxisY_Max_Can_Not_Below_Min", "The Y axis maximum must be above the minimum." },
			{ "Plot_AxisY_Max_Can_Not_Empty", "The Y axis maximum cannot be empty." },
			{ "Plot_AxisY_Min_Can_Not_Empty", "The Y axis minimum cannot be empty." },
			{ "Plot_Description", "Description" },
			{ "Plot_Error", "Plot Error" },
			{ "Plot_Error_Create_File", "Cannot create the file." },
			{ "Plot_Error_Log", "Log Error" },
			{ "Plot_Error_Reopen_File", "Cannot close or reopen the log file." },
			{ "Plot_Legend", "Legend" },
			{ "Plot_Log", "Log" },
			{ "Plot_Time", "Time" },
			{ "Plot_Title", "Title" },
			{ "Restart", "The new language takes effect after a restart. Restart now?" },
			{ "Result_FAIL", "FAIL" },
			{ "Result_OK", "OK" },
			{ "User_Break", "Cancelled by user" }
		};
	}
}
