/*
 * Declares the state of the main form's partial class. It holds no logic of its own: the control
 * fields that InitializeComponent assigns, the word image and RS-485 settings of the instrument's
 * 100-word menu configuration block, the output, relay and totalizer settings, the factory
 * calibration and simulation switches, two 10-point linear tables, and the chart and logger state.
 * Many fields are parallel arrays that must keep the same length and order. Examples are the
 * quantity names and units, the analog range labels and their bounds in tenths, the DAC
 * calibration channel and type tables, and the Y grid increments and decimals. Several defaults
 * mark an unset state: -1 for absent tab indexes, NaN for empty table points and the unread sensor
 * period, and null for the block buffer before a read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DPM
{
    public partial class FormMain : Form
    {
        #region Controls created by InitializeComponent
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The File menu holds the tab lock, the log interval choices (1, 10, 30, 60 and 600 s),
        /// plot freeze, the language items and exit; interface, config and about are separate
        /// items.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LockTabStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logIntervalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LogInterval1sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LogInterval10sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LogInterval30sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LogInterval60sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LogInterval600sToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FreezePlotStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chineseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simplifiedChineseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interfaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aaboutToolStripMenuItem;
        /// <summary>
        /// Each tab page of tabControlMain groups the controls declared after it: display, output,
        /// setting, calibration, info, factory and engineering.
        /// </summary>
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageDisplay;
        private System.Windows.Forms.Label labelValue4;
        private System.Windows.Forms.Label labelQuantity4;
        private System.Windows.Forms.Label labelValue3;
        private System.Windows.Forms.Label labelQuantity3;
        private System.Windows.Forms.CheckBox checkBoxOut1_rh_pd;
        /// <summary>
        /// The chart and its zoom track bars, Y range spin boxes and appearance buttons make up the
        /// plot on the display tab, beside the four quantity/value label pairs.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart plot_chart;
        private System.Windows.Forms.NumericUpDown plot_numericUpDownYUpper;
        private System.Windows.Forms.NumericUpDown plot_numericUpDownYLower;
        private System.Windows.Forms.Label plot_labelYZoom;
        private System.Windows.Forms.Label plot_labelXZoom;
        private System.Windows.Forms.TrackBar plot_trackBarYZoom;
        private System.Windows.Forms.TrackBar plot_trackBarXZoom;
        private System.Windows.Forms.Button plot_buttonExport;
        private System.Windows.Forms.Button plot_buttonLog;
        private System.Windows.Forms.Button plot_buttonSnapshot;
        private System.Windows.Forms.Button plot_buttonLegend;
        private System.Windows.Forms.Button plot_buttonXTitle;
        private System.Windows.Forms.Button plot_buttonYTitle;
        private System.Windows.Forms.Button plot_buttonAxis2;
        private System.Windows.Forms.Button plot_buttonChColor;
        private System.Windows.Forms.Button plot_buttonChName;
        private System.Windows.Forms.Button plot_buttonLineType;
        private System.Windows.Forms.Button plot_buttonClear;
        private System.Windows.Forms.Label labelValue2;
        private System.Windows.Forms.Label labelQuantity2;
        private System.Windows.Forms.Label labelValue1;
        private System.Windows.Forms.Label labelQuantity1;
        private System.Windows.Forms.TabPage tabPageOutput;
        /// <summary>
        /// The relay output's controls end in 3; in place of analog range controls they have set
        /// point, hysteresis, level, on/off delay and decimal-place inputs.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.ComboBox comboBoxRelayEr;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelDecimalPlaces3;
        private System.Windows.Forms.ComboBox comboBoxRelayDecimal3;
        private System.Windows.Forms.Label labelDelayOff3;
        private System.Windows.Forms.NumericUpDown numericUpDownSwitchHysteresis3;
        private System.Windows.Forms.Label labelDelayOn3;
        private System.Windows.Forms.ComboBox comboBoxRelayLevel3;
        private System.Windows.Forms.Label labelAlarmLevel3;
        private System.Windows.Forms.ComboBox comboBoxOutGroup3;
        private System.Windows.Forms.Button buttonRelayApply3;
        private System.Windows.Forms.NumericUpDown numericUpDownLevelDelayOff3;
        private System.Windows.Forms.NumericUpDown numericUpDownLevelDelayOn3;
        private System.Windows.Forms.NumericUpDown numericUpDownSwitchSetPoint3;
        private System.Windows.Forms.Label labelHysteresis3;
        private System.Windows.Forms.NumericUpDown numericUpDownRelayLower3;
        private System.Windows.Forms.Label labelSetPoint3;
        private System.Windows.Forms.NumericUpDown numericUpDownRelayUpper3;
        private System.Windows.Forms.Label labelLowerRange3;
        private System.Windows.Forms.Label labelUpperRange3;
        private System.Windows.Forms.Label label65;
        /// <summary>
        /// Outputs 1 and 2 share one layout, and each control ends in its output number. The layout
        /// has a voltage/current radio pair, range and decimal combo boxes, analog, switch and
        /// level limits, a response rate and an apply button.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxOut2;
        private System.Windows.Forms.NumericUpDown numericUpDownLevelLower2;
        private System.Windows.Forms.NumericUpDown numericUpDownLevelUpper2;
        private System.Windows.Forms.NumericUpDown numericUpDownSwitchLower2;
        private System.Windows.Forms.NumericUpDown numericUpDownSwitchUpper2;
        private System.Windows.Forms.Label labelLowerLevel2;
        private System.Windows.Forms.Label labelUpperLevel2;
        private System.Windows.Forms.Label labelLowerPoint2;
        private System.Windows.Forms.Label labelUpperPoint2;
        private System.Windows.Forms.RadioButton radioButtonCurr2;
        private System.Windows.Forms.RadioButton radioButtonVolt2;
        private System.Windows.Forms.CheckBox checkBoxAlarmEnable2;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox comboBoxAnalogDecimal2;
        private System.Windows.Forms.ComboBox comboBoxAnalogRange2;
        private System.Windows.Forms.Label labelAnalogRange2;
        private System.Windows.Forms.ComboBox comboBoxOutGroup2;
        private System.Windows.Forms.NumericUpDown numericUpDownResponseRate2;
        private System.Windows.Forms.Button buttonOutputApply2;
        private System.Windows.Forms.NumericUpDown numericUpDownAnalogLower2;
        private System.Windows.Forms.NumericUpDown numericUpDownAnalogUpper2;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.GroupBox groupBoxOut1;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox comboBoxAnalogDecimal1;
        private System.Windows.Forms.ComboBox comboBoxOutGroup1;
        private System.Windows.Forms.NumericUpDown numericUpDownResponseRate1;
        private System.Windows.Forms.NumericUpDown numericUpDownLevelLower1;
        private System.Windows.Forms.NumericUpDown numericUpDownLevelUpper1;
        private System.Windows.Forms.NumericUpDown numericUpDownSwitchLower1;
        private System.Windows.Forms.NumericUpDown numericUpDownSwitchUpper1;
        private System.Windows.Forms.NumericUpDown numericUpDownAnalogLower1;
        private System.Windows.Forms.NumericUpDown numericUpDownAnalogUpper1;
        private System.Windows.Forms.Button buttonOutputApply1;
        private System.Windows.Forms.Label labelLowerLevel1;
        private System.Windows.Forms.Label labelUpperLevel1;
        private System.Windows.Forms.Label labelLowerPoint1;
        private System.Windows.Forms.Label labelUpperPoint1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label labelAnalogRange1;
        private System.Windows.Forms.CheckBox checkBoxAlarmEnable1;
        private System.Windows.Forms.ComboBox comboBoxAnalogRange1;
        private System.Windows.Forms.RadioButton radioButtonCurr1;
        private System.Windows.Forms.RadioButton radioButtonVolt1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TabPage tabPageSetting;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.NumericUpDown numericUpDownRhResponse;
        private System.Windows.Forms.NumericUpDown numericUpDownTempResponse;
        private System.Windows.Forms.Label labRhResponse;
        private System.Windows.Forms.Label labTempResponse;
        /// <summary>
        /// PressButtonEx and SwitchButton are nested types of FormMain, so these fields are
        /// declared with FormMain-qualified names, not standard WinForms button types.
        /// </summary>
        private FormMain.PressButtonEx buttonOffsetApply;
        private System.Windows.Forms.Button buttonOffsetRead;
        private System.Windows.Forms.TextBox textBox_temperature_offset;
        private System.Windows.Forms.TextBox textBox_rh_offset;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// The device's Modbus ID, baud rate index and frame type are edited here; the baud combo
        /// uses the same index as the block's BAUD field.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxModbusProtocol;
        private System.Windows.Forms.Button buttonSettingApply;
        private System.Windows.Forms.Button buttonSettingRead;
        private System.Windows.Forms.ComboBox comboBoxDeviceFrameType;
        private System.Windows.Forms.ComboBox comboBoxDeviceBaudRate;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.NumericUpDown numericUpDownDeviceID;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.TextBox textBoxMenu_Info;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button buttonSetting_Menu_Save;
        private System.Windows.Forms.Button buttonSetting_Menu_Open;
        private System.Windows.Forms.Button buttonSetting_Menu_Write;
        private System.Windows.Forms.Button buttonSetting_Menu_Read;
        private System.Windows.Forms.TabPage tabPageCalib;
        private System.Windows.Forms.Button butWriteTableT;
        private System.Windows.Forms.Button butWriteTableRH;
        private System.Windows.Forms.Button buttonInterResetChart2;
        private System.Windows.Forms.Button buttonInterApply2;
        private System.Windows.Forms.Button buttonInterRead2;
        /// <summary>
        /// Two grid/button sets, one per linear table; the set ending in 2 works with the second
        /// table (InterPoints*2).
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridViewInter2;
        private System.Windows.Forms.Button buttonInterResetChart;
        private System.Windows.Forms.Button buttonInterApply;
        private System.Windows.Forms.Button buttonInterRead;
        private System.Windows.Forms.DataGridView dataGridViewInter;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button but_TempOffCler;
        private System.Windows.Forms.Button but_TempOffset;
        private System.Windows.Forms.Button pressButTemp_Low;
        private System.Windows.Forms.Button pressButTemp_Up;
        private System.Windows.Forms.Label labtempLOW_POINT;
        private System.Windows.Forms.Label labtempUP_POINT;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button but_RhOffCler;
        private System.Windows.Forms.Button but_RhOffset;
        private System.Windows.Forms.Label labNowPd;
        private System.Windows.Forms.Label labLpd;
        private System.Windows.Forms.Label labUpd;
        private System.Windows.Forms.Button pressButRH_Low;
        private System.Windows.Forms.Button pressButRH_Up;
        private System.Windows.Forms.Label labrhLOW_POINT;
        private System.Windows.Forms.Label labrhUP_POINT;
        private System.Windows.Forms.TabPage tabPageInfo;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label labelDPmeas;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label labelRS485;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label labelInfo_DP;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label labelInfo_TEMP;
        private System.Windows.Forms.Label labelInfo_DAC2_Curr;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label labelInfo_DAC2_Volt;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label labelInfo_LogFileName;
        private System.Windows.Forms.Label labelInfo_FactoryMode;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label labelInfo_AI;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label labelInfo_adc;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label labelInfo_CalibCurr;
        private System.Windows.Forms.Label labelInfo_DAC1_Curr;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.Label labelInfo_DAC1_Volt;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label labelInfo_RH;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label labelInfo_ModelName;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label labelInfo_RHCalDate;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label labelInfo_SerialNo;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label labelInfo_FwChkSum;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label labelInfo_FwVer;
        private System.Windows.Forms.TabPage tabPageFactory;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label label10;
        private FormMain.SwitchButton switchButtonHeatOnOff;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox textBox_Tcomp_C1;
        private FormMain.SwitchButton switchButTb_T;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TextBox textC3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textC2;
        private System.Windows.Forms.TextBox textC1;
        private System.Windows.Forms.Button butWTk;
        private System.Windows.Forms.RadioButton radio_k_En;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label labTbOFTdiffe;
        private System.Windows.Forms.Button butTbOffset;
        private System.Windows.Forms.Button butTbReset;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label labRH_Feq0Point;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button buttRH0CalibWrite;
        private System.Windows.Forms.TextBox textuptemp;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.TextBox textupRH_Count;
        private System.Windows.Forms.Button buttRH0CalibRead;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label labelFat_pd;
        private System.Windows.Forms.GroupBox groupBox1;
        private FormMain.SwitchButton buttonCh3Relay;
        private System.Windows.Forms.Button buttonAnalogOutputCalibPoint;
        private System.Windows.Forms.Label labelAnalogOutputUnit;
        private System.Windows.Forms.TextBox textBoxAnalogOutput;
        private System.Windows.Forms.Button buttonCh2Curr;
        private System.Windows.Forms.Button buttonCh2Volt;
        private System.Windows.Forms.Button buttonCh1Curr;
        private System.Windows.Forms.Button buttonCh1Volt;
        private System.Windows.Forms.Label labelAnalogOutput;
        private System.Windows.Forms.Button buttonAnalogOutputCalib;
        private FormMain.SwitchButton switchButRH100Limite;
        private FormMain.SwitchButton switchButTempCompensation;
        private FormMain.SwitchButton buttonMNF_SW;
        private FormMain.PressButtonEx buttonFat_Calib_Backup_Ex;
        private FormMain.PressButtonEx buttonFat_Calib_Recall_Ex;
        private System.Windows.Forms.TabPage tabPageEng1;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox textBstdHum;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label labStandardTemp;
        private System.Windows.Forms.TextBox textBStandardTemp;
        private System.Windows.Forms.GroupBox groupSimulation;
        private System.Windows.Forms.RadioButton radioButSimulation;
        private System.Windows.Forms.TextBox textSimulation;
        private System.Windows.Forms.Button butSimulation;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textSimLO_pd;
        private System.Windows.Forms.TextBox textSimUP_pd;
        private System.Windows.Forms.Button butSimLO_per;
        private System.Windows.Forms.Button butSimUP_per;
        private System.Windows.Forms.TextBox textSimLO_RH;
        private System.Windows.Forms.TextBox textSimUP_RH;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCtrl;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelUnit;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMb;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so its handler may touch controls
        /// directly, unlike code running on display_timer_thread.
        /// </summary>
        private System.Windows.Forms.Timer timerDisplay;
        private System.Windows.Forms.ColorDialog plot_colorDialogLine;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// A BackgroundWorker runs DoWork on a thread-pool thread, which must not touch controls.
        /// ProgressChanged and RunWorkerCompleted come back on the UI thread when the worker was
        /// created there.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.Windows.Forms.TextBox textC1_1;
        private System.Windows.Forms.TextBox textC2_1;
        private System.Windows.Forms.TextBox textC3_1;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label56;
        #endregion

        #region Menu configuration block
        // The menu configuration block at Regs.Config_Block: 100 words, 200 bytes.
        private const int menu_config_block_word_size = 100;
        /// <summary>
        /// Each ushort word is two bytes, so 100 words give 200 bytes; change both constants
        /// together or the byte image and the word image disagree.
        /// </summary>
        private const int menu_config_block_byte_size = 200;
        // Word image of the block as read from / written to the instrument and the .dat file.
        private ushort[] dpm_menu_config_block_backup = new ushort[menu_config_block_word_size];
        // Byte image filled by dpm_menu_config_block_read; null until a read succeeded.
        private BufferBlock menu_config_block_buffer;
        // After a block write, also send the menu init command; cleared when defaults are loaded.
        private bool CfgBlockWriteTriggerMenuInit = true;
        // RS-485 settings taken from the block (ID 78, BAUD 79, PCHK 80, STOP 81) by dpm_menu_block_explain.
        private ModbusFrameType ModbusType;
        /// <summary>
        /// These start at the defaults of their types (0, or the first enum member) until the block
        /// has been explained, so a read must come before they mean anything.
        /// </summary>
        private int ModbusID;
        private int ModbusBaud;
        private int ModbusParity;
        private int ModbusStopBit;
        // Baud rates by baud index (comboBoxDeviceBaudRate, the block's BAUD, register 50): the serial setup dialog's table.
        private static int[] baudrates = FormInterface.baudrates;
        // Original data: 11 groups, read as two halves of 21 of the 42 words at 276.
        private const int OriginalDataGroup = 11;
        /// <summary>
        /// 21 words per half: the two halves cover words 276..296 and 297..317, 42 words in all.
        /// </summary>
        private const int OriginalDataGroup2 = 21;
        #endregion

        #region Menu configuration panel helpers (fields of the menu block, see Offset)
        /// <summary>
        /// There is one helper per menu block field, named after the field. ExComboBox is used for
        /// choice fields, ExTextBox for entered fields, and ExTextBoxFloat only for cfgAREA.
        /// </summary>
        private ExComboBox cfgIN;
        private ExComboBox cfgDECP_R;
        private ExTextBox cfgDILO;
        private ExTextBox cfgDIHI;
        private ExComboBox cfgUNIT_R;
        private ExComboBox cfgTIME_R;
        private ExComboBox cfgRANG_IA;
        private ExComboBox cfgRANG_IV;
        private ExTextBox cfgFRLO;
        private ExTextBox cfgFRHI;
        private ExComboBox cfgPVAL;
        private ExComboBox cfgUNIT_P;
        private ExComboBox cfgMODE;
        /// <summary>
        /// The _MA set (ID, BAUD, PCHK, STOP, ADDR) is a group of block fields separate from the
        /// plain ID/BAUD/PCHK/STOP set below.
        /// </summary>
        private ExTextBox cfgID_MA;
        private ExComboBox cfgBAUD_MA;
        private ExComboBox cfgPCHK_MA;
        private ExComboBox cfgSTOP_MA;
        private ExTextBox cfgADDR_MA;
        /// <summary>
        /// cfgID, cfgBAUD, cfgPCHK and cfgSTOP edit the same block fields (ID, BAUD, PCHK, STOP)
        /// that ModbusID, ModbusBaud, ModbusParity and ModbusStopBit are taken from.
        /// </summary>
        private ExTextBox cfgID;
        private ExComboBox cfgBAUD;
        private ExComboBox cfgPCHK;
        private ExComboBox cfgSTOP;
        private ExComboBox cfgRTYP;
        private ExComboBox cfgSWAP;
        private ExComboBox cfgFACT;
        private ExComboBox cfgDECP_T;
        private ExComboBox cfgUNIT_T;
        private ExTextBoxFloat cfgAREA;
        private ExTextBox cfgPF;
        private ExComboBox cfgTYPE_AO;
        private ExTextBox cfgAOLO;
        private ExTextBox cfgAOHI;
        private ExComboBox cfgRANG_OA;
        private ExComboBox cfgERR_AO;
        private ExComboBox cfgRANG_OV;
        private ExTextBox cfgRESP;
        private ExComboBox cfgLINE;
        private ExTextBox cfgLOWC;
        private ExComboBox cfgFUN_R1;
        private ExTextBox cfgSP_R1;
        private ExTextBox cfgSP_T1;
        private ExComboBox cfgALM_R1;
        private ExTextBox cfgHYS_R1;
        private ExTextBox cfgHYS_T1;
        private ExComboBox cfgERR_R1;
        private ExTextBox cfgON_R1;
        private ExTextBox cfgOFF_R1;
        private ExTextBox cfgLIGHT;
        private ExComboBox cfgPASS_EN;
        private ExTextBox cfgPASS;
        private ExComboBox cfgPAUSE;
        #endregion

        #region Form state
        /// <summary>
        /// Both start false.
        /// </summary>
        private bool bFactoryMode = false;
        private bool badminEnabled = false;
        // Tab indexes of the Factory and Eng tabs once they are added; -1 while absent.
        private int mainTabControl_index_Factory = -1;
        private int mainTabControl_index_Eng1 = -1;
        // Link watch thread started when a poll fails.
        private bool display_timer_enable = false;
        /// <summary>
        /// display_timer_thread has no initializer, so it is null until a thread is created and
        /// assigned; display_timer_enable starts false.
        /// </summary>
        private Thread display_timer_thread;
        // Live values (5 floats at 1904): period of the RH sensor, shown instead of value 1 when checked.
        private float currentPeriod = float.NaN;
        /// <summary>
        /// currentPeriod starts as NaN, and NaN compares false with every value, itself included,
        /// so an unread period must be tested with float.IsNaN. The four flags, one per live value
        /// like strMeasures, all start false.
        /// </summary>
        private bool[] bDisplayPeriod = new bool[4];
        // Quantity names of the four live values (labelQuantity1..4).
        private string[] strMeasures = new string[] { "T", "RH", "Td", "Tb" };
        // Quantity shown as value 1, an index into output_quantity_list / output_unit_list.
        private int meas_ch1_index = 1;
        // Display formats of channel 1 and 2 from the menu block's decimal points.
        private string meas_ch1_fmt = "F2";
        /// <summary>
        /// "F2" is the .NET fixed-point format with two decimals: 21.456 is shown as 21.46 (in a
        /// culture with a point as separator). meas_ch1_index starts at 1, which picks "T" and "°C"
        /// from the output lists.
        /// </summary>
        private string meas_ch2_fmt = "F2";
        private bool validation_textbox_NonNumberEntered = false;
        private bool _dgv_sorting = false;
        private bool _dgv_sorting2 = false;
        #endregion

        #region Output configuration
        /// <summary>
        /// Each output gets its own OutputCfg instance, so changing one never alters another; the
        /// numbers follow the output groups (1 and 2 analog, 3 the relay controls).
        /// </summary>
        private OutputCfg OutputCfg1 = new OutputCfg();
        private OutputCfg OutputCfg2 = new OutputCfg();
        private OutputCfg OutputCfg3 = new OutputCfg();
        // Quantities by firmware index: the name and the unit (the unit texts fill the output combo
        // boxes, all but the last entry).
        private string[] output_quantity_list = new string[] { "RH", "T", "Td", "Tdf", "Tw", "AH", "T", "" };
        private string[] output_unit_list = new string[] { "%RH", "°C", "°C Td", "°C Tdf", "°C Tw", "g/m³", "°F", "" };
        /// <summary>
        /// 0xFFFF has all 16 bits set, more bits than the eight quantity indexes need.
        /// </summary>
        private ushort output_quantity_mask = 0xFFFF;
        /// <summary>
        /// Both maps start as the identity, so each is the other's inverse and UI order equals
        /// firmware order. Any rebuilt pair must keep ui_to_fw[fw_to_ui[k]] equal to k for a round
        /// trip to return the same quantity.
        /// </summary>
        private int[] output_quantity_index_fw_to_ui = new int[] { 0, 1, 2, 3, 4, 5, 6, 7 };
        private int[] output_quantity_index_ui_to_fw = new int[] { 0, 1, 2, 3, 4, 5, 6, 7 };
        // Analog output ranges, in tenths of a volt / milliampere (as stored in lowerOutRange /
        // upperOutRange); same order as the menu block's RANG_OV / RANG_OA.
        private string[] voltage_ranges = new string[] { "0-10 V", "0-1 V", "0-5 V", "1-5 V", "2-10 V" };
        /// <summary>
        /// Parallel with voltage_ranges: "1-5 V" is index 3, stored as min 10 and max 50, i.e. 1.0
        /// V to 5.0 V in tenths; "0-10 V" is 0 to 100.
        /// </summary>
        private ushort[] voltage_ranges_min = new ushort[] { 0, 0, 0, 10, 20 };
        private ushort[] voltage_ranges_max = new ushort[] { 100, 10, 50, 50, 100 };
        private string[] current_ranges = new string[] { "0-20 mA", "4-20 mA" };
        /// <summary>
        /// Same layout for current: "4-20 mA" is index 1, 40 to 200 tenths, and "0-20 mA" is 0 to
        /// 200.
        /// </summary>
        private ushort[] current_ranges_min = new ushort[] { 0, 40 };
        private ushort[] current_ranges_max = new ushort[] { 200, 200 };
        // Relay set point bounds and decimals when the relay block's alarm bit is set.
        private bool output_relay_function_rate = true;
        private int output_relay_range_max = 99999;
        private int output_relay_range_min = -99999;
        private int output_relay_range_decimal = 0;
        // Offsets' unit indexes and decimals, read back with the menu block explanation.
        private int output_cfg_offset_rate_index = 0;
        private int output_cfg_offset_rate_decimal = 1;
        /// <summary>
        /// Both offset decimals start at 1; the unit indexes start at 0 for the rate and 6 for the
        /// temperature.
        /// </summary>
        private int output_cfg_offset_temperature_index = 6;
        private int output_cfg_offset_temperature_decimal = 1;
        // Instant rate units of the totalizer display and their factors per second.
        private string[] totalizer_instant_unit_labels = new string[] { "/s", "/min", "/h", "/d" };
        /// <summary>
        /// Parallel with the labels: an amount per second times 60 gives per minute, times 3600 per
        /// hour and times 86400 per day, so 0.5/s reads as 30/min or 43200/d.
        /// </summary>
        private float[] totalizer_instant_unit_factors = new float[] { 1f, 60f, 3600f, 86400f };
        /// <summary>
        /// The current factor starts at 1, the value for the /s entry.
        /// </summary>
        private float totalizer_instant_unit_factor = 1f;
        #endregion

        #region Factory (DAC calibration, Eng switches)
        // The four DAC calibrations: OUT1 V, OUT1 mA, OUT2 V, OUT2 mA as (channel 1..2, type 0 volt / 1 current).
        private ushort[] CalibIdx2Channel = new ushort[] { 1, 1, 2, 2 };
        /// <summary>
        /// Read together with CalibIdx2Channel by a calibration index 0..3: index 2 gives channel
        /// 2, type 0 (OUT2 V), and index 3 gives channel 2, type 1 (OUT2 mA).
        /// </summary>
        private ushort[] CalibIdx2Type = new ushort[] { 0, 1, 0, 1 };
        /// <summary>
        /// ChOutputPointIdx has one slot per calibration index, matching ChOutputChannelMax of 4
        /// and the two tables above; ChOutputChannelIdx starts at 0, i.e. OUT1 V.
        /// </summary>
        private int[] ChOutputPointIdx = new int[4];
        private int ChOutputChannelIdx = 0;
        private int ChOutputChannelMax = 4;
        private ushort ChOutputChannelDAC = 0;
        // Sign bits of logged ADC words, one bit per word (64 words).
        private ushort[] LogADC_SignBitArray = new ushort[4];
        /// <summary>
        /// The engineering switches all start off and StandardTemp starts at 0 until a value is
        /// entered.
        /// </summary>
        private bool Tb_k_Enable = false;
        private bool SimulationEnable = false;
        private bool rh0calibEnable = false;
        private float StandardTemp = 0f;
        // Register 1888: bit 0 RH 100% limit, bit 8 Tb to T.
        private ushort RH100Limite_Tb_T_State = 0;
        #endregion

        #region Linear tables (10 points each, NaN = empty point)
        /// <summary>
        /// Input and output arrays pair by index, so point k maps InterPointsInput1[k] to
        /// InterPointsOutput1[k]. A table holds 0..10 points, and each count starts at 0 to match
        /// its all-NaN arrays. NaN never equals anything, so empty points must be found with
        /// float.IsNaN, not with ==.
        /// </summary>
        private float[] InterPointsInput1 = new float[] { float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN };
        private float[] InterPointsOutput1 = new float[] { float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN };
        private float[] InterPointsInput2 = new float[] { float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN };
        private float[] InterPointsOutput2 = new float[] { float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN };
        private int InterPointsCount1 = 0;
        private int InterPointsCount2 = 0;
        /// <summary>
        /// The size deltas start at 0 and the panel width and height at the default of int until
        /// they are measured.
        /// </summary>
        private int _interpol_panel_w;
        private int _interpol_panel_h;
        private int _interpol_size_delta_w = 0;
        private int _interpol_size_delta_h = 0;
        #endregion

        #region Files
        /// <summary>
        /// Default workbook and sheet names of the info export; excel_create_new starts true.
        /// </summary>
        private string ExcelName = "Info.xls";
        private string SheetName = "Info";
        private string ExcelFilePath = "";
        private bool excel_create_new = true;
        #endregion

        #region Chart
        /// <summary>
        /// 3600 equals the widest X zoom in PLOT_ZOOM_AXISX_SCALE (labeled 1 h), so the widest view
        /// and the stored point limit are the same count.
        /// </summary>
        private const int PLOT_DATA_POINTS_MAXIMUM = 3600;
        private const int PLOT_LOGGER_DATA_MAXIMUM = 65000;
        /// <summary>
        /// Form size floor of 800 by 600 and the width/height margins used with the chart and tab
        /// layout.
        /// </summary>
        private const int PLOT_RESIZE_FORM_WIDTH_MIN = 800;
        private const int PLOT_RESIZE_FORM_HEIGHT_MIN = 600;
        private const int PLOT_RESIZE_FORM_WIDTH_MARGIN = 40;
        private const int PLOT_RESIZE_FORM_HEIGHT_MARGIN = 250;
        private const int PLOT_RESIZE_TAB_HEIGHT_MARGIN = 85;
        // X zoom: number of points in view, with its label.
        private static readonly int[] PLOT_ZOOM_AXISX_SCALE = new int[] { 30, 60, 300, 600, 1800, 3600 };
        /// <summary>
        /// Parallel with PLOT_ZOOM_AXISX_SCALE: the labels read the point counts as seconds, so 30
        /// is "30 s", 300 is "5 min" and 3600 is "1 h".
        /// </summary>
        private static readonly string[] PLOT_ZOOM_AXISX_LABEL = new string[] { "30 s", "1 min", "5 min", "10 min", "30 min", "1 h" };
        /// <summary>
        /// There are three Y modes; _plot_scale_view_y_type starts at 0, the position of "Auto".
        /// </summary>
        private static readonly string[] PLOT_ZOOM_AXISY_LABEL = new string[] { "Auto", "Full", "Set" };
        /// <summary>
        /// _plot_chart_type_id starts at 0, which picks Line; 1 is Spline and 2 is StepLine.
        /// </summary>
        private static readonly System.Windows.Forms.DataVisualization.Charting.SeriesChartType[] PLOT_CHART_TYPE = new System.Windows.Forms.DataVisualization.Charting.SeriesChartType[]
        {
            System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line,
            System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline,
            System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StepLine
        };
        // Y spin box increment and decimals by the grid index of plot_get_formatter.
        private static readonly decimal[] _plot_grid_format_increment = new decimal[] { 1000m, 10m, 1m, 0.1m, 0.01m, 0.001m, 0.0001m, 0.00001m, 0.000001m, 0.00000001m };
        /// <summary>
        /// Parallel with the increments: index 3 gives step 0.1 with 1 decimal and index 9 gives
        /// step 0.00000001 with 8, while indexes 0..2 all use 0 decimals. _plot_scale_grid_idx
        /// starts at -1, outside the valid 0..9 range of these tables.
        /// </summary>
        private static readonly int[] _plot_grid_format_decimals = new int[] { 0, 0, 0, 1, 2, 3, 4, 5, 6, 8 };

        private bool _plot_init = false;
        private bool _plot_empty = true;
        /// <summary>
        /// The name and unit arrays have four slots, the same count as the live values, the logger
        /// buffers and the last logged data.
        /// </summary>
        private int _plot_channel_num = 0;
        private string[] _plot_ch_name = new string[4];
        private string[] _plot_ch_unit = new string[4];
        private int _plot_chart_type_id = 0;
        private List<DateTime> _plot_data_time = new List<DateTime>();
        private int _plot_data_counter = 0;
        private int _plot_data_view_counter = 0;
        private int _plot_scale_view_x_count = 0;
        private int _plot_scale_view_y_type = 0;
        /// <summary>
        /// The current, default and last Y bounds all start at 0..100, so all three pairs agree
        /// until a range is set.
        /// </summary>
        private double _plot_scale_view_y_min = 0;
        private double _plot_scale_view_y_max = 100;
        private double _plot_scale_view_y_min_default = 0;
        private double _plot_scale_view_y_max_default = 100;
        private double _plot_scale_view_y_min_last = 0;
        private double _plot_scale_view_y_max_last = 100;
        private bool _plot_scale_view_y_range_error = false;
        private int _plot_scale_grid_idx = -1;
        private bool _plot_direct_set_text = false;
        private bool _plot_axis_y2 = false;
        private bool _plot_axis_y_title = false;
        private bool _plot_axis_x_title = false;
        private bool _plot_legend = false;

        private bool _plot_logger_enable = false;
        /// <summary>
        /// _plot_logger_sw has no initializer and stays null until a writer is assigned. A
        /// StreamWriter buffers text, so rows reach the file only on Flush, Close or Dispose.
        /// </summary>
        private StreamWriter _plot_logger_sw;
        private string _plot_logger_file_name = "";
        private string _plot_logger_file_extname = "";
        private int _plot_logger_file_counter = 0;
        private int _plot_logger_data_counter = 0;
        // Seconds averaged per logged row (File > Log Interval).
        private int _plot_logger_interval = 1;
        /// <summary>
        /// Four double slots, one per channel like _plot_logger_last_data; double holds more
        /// precision than the float samples it is filled from.
        /// </summary>
        private int _plot_logger_buffer_index = 0;
        private double[] _plot_logger_buffer = new double[4];
        private float[] _plot_logger_last_data = new float[4];

        /// <summary>
        /// The plot_app_* flags mirror the _plot_axis_y2, _plot_axis_y_title, _plot_axis_x_title
        /// and _plot_legend flags by name (secondary axis, Y title, X title, legend), and all start
        /// false.
        /// </summary>
        private bool plot_app_secondary_axis = false;
        private bool plot_app_y_title = false;
        private bool plot_app_x_title = false;
        private bool plot_app_legend = false;
        private bool plot_app_log = false;
        private int plot_app_ch_name_idx = 0;
        private bool plot_lock_tab = false;
        private bool plot_lock_axix_x = false;
        private bool plot_lock_axix_x_mask = false;
        /// <summary>
        /// Starts Unchecked, one of the three CheckState values along with Checked and
        /// Indeterminate.
        /// </summary>
        private CheckState plot_logger_lock_tab_state = CheckState.Unchecked;
        #endregion
    }
}
