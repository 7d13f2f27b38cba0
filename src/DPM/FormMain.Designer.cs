using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Management;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DPM
{
    public partial class FormMain : Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LockTabStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logIntervalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LogInterval1sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LogInterval10sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LogInterval30sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LogInterval60sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LogInterval600sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FreezePlotStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simplifiedChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interfaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aaboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageDisplay = new System.Windows.Forms.TabPage();
            this.labelValue4 = new System.Windows.Forms.Label();
            this.labelQuantity4 = new System.Windows.Forms.Label();
            this.labelValue3 = new System.Windows.Forms.Label();
            this.labelQuantity3 = new System.Windows.Forms.Label();
            this.checkBoxOut1_rh_pd = new System.Windows.Forms.CheckBox();
            this.plot_chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.plot_numericUpDownYUpper = new System.Windows.Forms.NumericUpDown();
            this.plot_numericUpDownYLower = new System.Windows.Forms.NumericUpDown();
            this.plot_labelYZoom = new System.Windows.Forms.Label();
            this.plot_labelXZoom = new System.Windows.Forms.Label();
            this.plot_trackBarYZoom = new System.Windows.Forms.TrackBar();
            this.plot_trackBarXZoom = new System.Windows.Forms.TrackBar();
            this.plot_buttonExport = new System.Windows.Forms.Button();
            this.plot_buttonLog = new System.Windows.Forms.Button();
            this.plot_buttonSnapshot = new System.Windows.Forms.Button();
            this.plot_buttonLegend = new System.Windows.Forms.Button();
            this.plot_buttonXTitle = new System.Windows.Forms.Button();
            this.plot_buttonYTitle = new System.Windows.Forms.Button();
            this.plot_buttonAxis2 = new System.Windows.Forms.Button();
            this.plot_buttonChColor = new System.Windows.Forms.Button();
            this.plot_buttonChName = new System.Windows.Forms.Button();
            this.plot_buttonLineType = new System.Windows.Forms.Button();
            this.plot_buttonClear = new System.Windows.Forms.Button();
            this.labelValue2 = new System.Windows.Forms.Label();
            this.labelQuantity2 = new System.Windows.Forms.Label();
            this.labelValue1 = new System.Windows.Forms.Label();
            this.labelQuantity1 = new System.Windows.Forms.Label();
            this.tabPageOutput = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.comboBoxRelayEr = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelDecimalPlaces3 = new System.Windows.Forms.Label();
            this.comboBoxRelayDecimal3 = new System.Windows.Forms.ComboBox();
            this.labelDelayOff3 = new System.Windows.Forms.Label();
            this.numericUpDownSwitchHysteresis3 = new System.Windows.Forms.NumericUpDown();
            this.labelDelayOn3 = new System.Windows.Forms.Label();
            this.comboBoxRelayLevel3 = new System.Windows.Forms.ComboBox();
            this.labelAlarmLevel3 = new System.Windows.Forms.Label();
            this.comboBoxOutGroup3 = new System.Windows.Forms.ComboBox();
            this.buttonRelayApply3 = new System.Windows.Forms.Button();
            this.numericUpDownLevelDelayOff3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLevelDelayOn3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSwitchSetPoint3 = new System.Windows.Forms.NumericUpDown();
            this.labelHysteresis3 = new System.Windows.Forms.Label();
            this.numericUpDownRelayLower3 = new System.Windows.Forms.NumericUpDown();
            this.labelSetPoint3 = new System.Windows.Forms.Label();
            this.numericUpDownRelayUpper3 = new System.Windows.Forms.NumericUpDown();
            this.labelLowerRange3 = new System.Windows.Forms.Label();
            this.labelUpperRange3 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.groupBoxOut2 = new System.Windows.Forms.GroupBox();
            this.numericUpDownLevelLower2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLevelUpper2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSwitchLower2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSwitchUpper2 = new System.Windows.Forms.NumericUpDown();
            this.labelLowerLevel2 = new System.Windows.Forms.Label();
            this.labelUpperLevel2 = new System.Windows.Forms.Label();
            this.labelLowerPoint2 = new System.Windows.Forms.Label();
            this.labelUpperPoint2 = new System.Windows.Forms.Label();
            this.radioButtonCurr2 = new System.Windows.Forms.RadioButton();
            this.radioButtonVolt2 = new System.Windows.Forms.RadioButton();
            this.checkBoxAlarmEnable2 = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.comboBoxAnalogDecimal2 = new System.Windows.Forms.ComboBox();
            this.comboBoxAnalogRange2 = new System.Windows.Forms.ComboBox();
            this.labelAnalogRange2 = new System.Windows.Forms.Label();
            this.comboBoxOutGroup2 = new System.Windows.Forms.ComboBox();
            this.numericUpDownResponseRate2 = new System.Windows.Forms.NumericUpDown();
            this.buttonOutputApply2 = new System.Windows.Forms.Button();
            this.numericUpDownAnalogLower2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownAnalogUpper2 = new System.Windows.Forms.NumericUpDown();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.groupBoxOut1 = new System.Windows.Forms.GroupBox();
            this.label28 = new System.Windows.Forms.Label();
            this.comboBoxAnalogDecimal1 = new System.Windows.Forms.ComboBox();
            this.comboBoxOutGroup1 = new System.Windows.Forms.ComboBox();
            this.numericUpDownResponseRate1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLevelLower1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLevelUpper1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSwitchLower1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSwitchUpper1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownAnalogLower1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownAnalogUpper1 = new System.Windows.Forms.NumericUpDown();
            this.buttonOutputApply1 = new System.Windows.Forms.Button();
            this.labelLowerLevel1 = new System.Windows.Forms.Label();
            this.labelUpperLevel1 = new System.Windows.Forms.Label();
            this.labelLowerPoint1 = new System.Windows.Forms.Label();
            this.labelUpperPoint1 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.labelAnalogRange1 = new System.Windows.Forms.Label();
            this.checkBoxAlarmEnable1 = new System.Windows.Forms.CheckBox();
            this.comboBoxAnalogRange1 = new System.Windows.Forms.ComboBox();
            this.radioButtonCurr1 = new System.Windows.Forms.RadioButton();
            this.radioButtonVolt1 = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.tabPageSetting = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.numericUpDownRhResponse = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownTempResponse = new System.Windows.Forms.NumericUpDown();
            this.labRhResponse = new System.Windows.Forms.Label();
            this.labTempResponse = new System.Windows.Forms.Label();
            this.buttonOffsetApply = new FormMain.PressButtonEx();
            this.buttonOffsetRead = new System.Windows.Forms.Button();
            this.textBox_temperature_offset = new System.Windows.Forms.TextBox();
            this.textBox_rh_offset = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBoxModbusProtocol = new System.Windows.Forms.GroupBox();
            this.buttonSettingApply = new System.Windows.Forms.Button();
            this.buttonSettingRead = new System.Windows.Forms.Button();
            this.comboBoxDeviceFrameType = new System.Windows.Forms.ComboBox();
            this.comboBoxDeviceBaudRate = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.numericUpDownDeviceID = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.textBoxMenu_Info = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.buttonSetting_Menu_Save = new System.Windows.Forms.Button();
            this.buttonSetting_Menu_Open = new System.Windows.Forms.Button();
            this.buttonSetting_Menu_Write = new System.Windows.Forms.Button();
            this.buttonSetting_Menu_Read = new System.Windows.Forms.Button();
            this.tabPageCalib = new System.Windows.Forms.TabPage();
            this.butWriteTableT = new System.Windows.Forms.Button();
            this.butWriteTableRH = new System.Windows.Forms.Button();
            this.buttonInterResetChart2 = new System.Windows.Forms.Button();
            this.buttonInterApply2 = new System.Windows.Forms.Button();
            this.buttonInterRead2 = new System.Windows.Forms.Button();
            this.dataGridViewInter2 = new System.Windows.Forms.DataGridView();
            this.buttonInterResetChart = new System.Windows.Forms.Button();
            this.buttonInterApply = new System.Windows.Forms.Button();
            this.buttonInterRead = new System.Windows.Forms.Button();
            this.dataGridViewInter = new System.Windows.Forms.DataGridView();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.but_TempOffCler = new System.Windows.Forms.Button();
            this.but_TempOffset = new System.Windows.Forms.Button();
            this.pressButTemp_Low = new System.Windows.Forms.Button();
            this.pressButTemp_Up = new System.Windows.Forms.Button();
            this.labtempLOW_POINT = new System.Windows.Forms.Label();
            this.labtempUP_POINT = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.but_RhOffCler = new System.Windows.Forms.Button();
            this.but_RhOffset = new System.Windows.Forms.Button();
            this.labNowPd = new System.Windows.Forms.Label();
            this.labLpd = new System.Windows.Forms.Label();
            this.labUpd = new System.Windows.Forms.Label();
            this.pressButRH_Low = new System.Windows.Forms.Button();
            this.pressButRH_Up = new System.Windows.Forms.Button();
            this.labrhLOW_POINT = new System.Windows.Forms.Label();
            this.labrhUP_POINT = new System.Windows.Forms.Label();
            this.tabPageInfo = new System.Windows.Forms.TabPage();
            this.label49 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.labelDPmeas = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.labelRS485 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.labelInfo_DP = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.labelInfo_TEMP = new System.Windows.Forms.Label();
            this.labelInfo_DAC2_Curr = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.labelInfo_DAC2_Volt = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.labelInfo_LogFileName = new System.Windows.Forms.Label();
            this.labelInfo_FactoryMode = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.labelInfo_AI = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.labelInfo_adc = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.labelInfo_CalibCurr = new System.Windows.Forms.Label();
            this.labelInfo_DAC1_Curr = new System.Windows.Forms.Label();
            this.label79 = new System.Windows.Forms.Label();
            this.labelInfo_DAC1_Volt = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.labelInfo_RH = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.labelInfo_ModelName = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.labelInfo_RHCalDate = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.labelInfo_SerialNo = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.labelInfo_FwChkSum = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.labelInfo_FwVer = new System.Windows.Forms.Label();
            this.tabPageFactory = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.switchButtonHeatOnOff = new FormMain.SwitchButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.textBox_Tcomp_C1 = new System.Windows.Forms.TextBox();
            this.switchButTb_T = new FormMain.SwitchButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.textC3 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textC2 = new System.Windows.Forms.TextBox();
            this.textC1 = new System.Windows.Forms.TextBox();
            this.butWTk = new System.Windows.Forms.Button();
            this.radio_k_En = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.labTbOFTdiffe = new System.Windows.Forms.Label();
            this.butTbOffset = new System.Windows.Forms.Button();
            this.butTbReset = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labRH_Feq0Point = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.buttRH0CalibWrite = new System.Windows.Forms.Button();
            this.textuptemp = new System.Windows.Forms.TextBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.textupRH_Count = new System.Windows.Forms.TextBox();
            this.buttRH0CalibRead = new System.Windows.Forms.Button();
            this.label54 = new System.Windows.Forms.Label();
            this.labelFat_pd = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonCh3Relay = new FormMain.SwitchButton();
            this.buttonAnalogOutputCalibPoint = new System.Windows.Forms.Button();
            this.labelAnalogOutputUnit = new System.Windows.Forms.Label();
            this.textBoxAnalogOutput = new System.Windows.Forms.TextBox();
            this.buttonCh2Curr = new System.Windows.Forms.Button();
            this.buttonCh2Volt = new System.Windows.Forms.Button();
            this.buttonCh1Curr = new System.Windows.Forms.Button();
            this.buttonCh1Volt = new System.Windows.Forms.Button();
            this.labelAnalogOutput = new System.Windows.Forms.Label();
            this.buttonAnalogOutputCalib = new System.Windows.Forms.Button();
            this.switchButRH100Limite = new FormMain.SwitchButton();
            this.switchButTempCompensation = new FormMain.SwitchButton();
            this.buttonMNF_SW = new FormMain.SwitchButton();
            this.buttonFat_Calib_Backup_Ex = new FormMain.PressButtonEx();
            this.buttonFat_Calib_Recall_Ex = new FormMain.PressButtonEx();
            this.tabPageEng1 = new System.Windows.Forms.TabPage();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label37 = new System.Windows.Forms.Label();
            this.textBstdHum = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.labStandardTemp = new System.Windows.Forms.Label();
            this.textBStandardTemp = new System.Windows.Forms.TextBox();
            this.groupSimulation = new System.Windows.Forms.GroupBox();
            this.radioButSimulation = new System.Windows.Forms.RadioButton();
            this.textSimulation = new System.Windows.Forms.TextBox();
            this.butSimulation = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textSimLO_pd = new System.Windows.Forms.TextBox();
            this.textSimUP_pd = new System.Windows.Forms.TextBox();
            this.butSimLO_per = new System.Windows.Forms.Button();
            this.butSimUP_per = new System.Windows.Forms.Button();
            this.textSimLO_RH = new System.Windows.Forms.TextBox();
            this.textSimUP_RH = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelCtrl = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelUnit = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelMb = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerDisplay = new System.Windows.Forms.Timer(this.components);
            this.plot_colorDialogLine = new System.Windows.Forms.ColorDialog();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.textC1_1 = new System.Windows.Forms.TextBox();
            this.textC2_1 = new System.Windows.Forms.TextBox();
            this.textC3_1 = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabPageDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plot_chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_numericUpDownYUpper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_numericUpDownYLower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_trackBarYZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_trackBarXZoom)).BeginInit();
            this.tabPageOutput.SuspendLayout();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchHysteresis3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelDelayOff3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelDelayOn3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchSetPoint3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelayLower3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelayUpper3)).BeginInit();
            this.groupBoxOut2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelLower2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelUpper2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchLower2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchUpper2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResponseRate2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogLower2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogUpper2)).BeginInit();
            this.groupBoxOut1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResponseRate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelLower1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelUpper1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchLower1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchUpper1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogLower1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogUpper1)).BeginInit();
            this.tabPageSetting.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRhResponse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTempResponse)).BeginInit();
            this.groupBoxModbusProtocol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDeviceID)).BeginInit();
            this.groupBox10.SuspendLayout();
            this.tabPageCalib.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInter2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInter)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageInfo.SuspendLayout();
            this.tabPageFactory.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageEng1.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupSimulation.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.interfaceToolStripMenuItem,
            this.aaboutToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LockTabStripMenuItem,
            this.logIntervalToolStripMenuItem,
            this.FreezePlotStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            // 
            // LockTabStripMenuItem
            // 
            this.LockTabStripMenuItem.CheckOnClick = true;
            this.LockTabStripMenuItem.Name = "LockTabStripMenuItem";
            resources.ApplyResources(this.LockTabStripMenuItem, "LockTabStripMenuItem");
            this.LockTabStripMenuItem.CheckStateChanged += new System.EventHandler(this.LockTabStripMenuItem_CheckStateChanged);
            // 
            // logIntervalToolStripMenuItem
            // 
            this.logIntervalToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LogInterval1sToolStripMenuItem,
            this.LogInterval10sToolStripMenuItem,
            this.LogInterval30sToolStripMenuItem,
            this.LogInterval60sToolStripMenuItem,
            this.LogInterval600sToolStripMenuItem});
            this.logIntervalToolStripMenuItem.Name = "logIntervalToolStripMenuItem";
            resources.ApplyResources(this.logIntervalToolStripMenuItem, "logIntervalToolStripMenuItem");
            // 
            // LogInterval1sToolStripMenuItem
            // 
            this.LogInterval1sToolStripMenuItem.Name = "LogInterval1sToolStripMenuItem";
            resources.ApplyResources(this.LogInterval1sToolStripMenuItem, "LogIntervalToolStripMenuItem_1");
            this.LogInterval1sToolStripMenuItem.Click += new System.EventHandler(this.LogIntervalToolStripMenuItem_1_Click);
            // 
            // LogInterval10sToolStripMenuItem
            // 
            this.LogInterval10sToolStripMenuItem.Name = "LogInterval10sToolStripMenuItem";
            resources.ApplyResources(this.LogInterval10sToolStripMenuItem, "LogIntervalToolStripMenuItem_10");
            this.LogInterval10sToolStripMenuItem.Click += new System.EventHandler(this.LogIntervalToolStripMenuItem_10_Click);
            // 
            // LogInterval30sToolStripMenuItem
            // 
            this.LogInterval30sToolStripMenuItem.Name = "LogInterval30sToolStripMenuItem";
            resources.ApplyResources(this.LogInterval30sToolStripMenuItem, "LogIntervalToolStripMenuItem_30");
            this.LogInterval30sToolStripMenuItem.Click += new System.EventHandler(this.LogIntervalToolStripMenuItem_30_Click);
            // 
            // LogInterval60sToolStripMenuItem
            // 
            this.LogInterval60sToolStripMenuItem.Name = "LogInterval60sToolStripMenuItem";
            resources.ApplyResources(this.LogInterval60sToolStripMenuItem, "LogIntervalToolStripMenuItem_60");
            this.LogInterval60sToolStripMenuItem.Click += new System.EventHandler(this.LogIntervalToolStripMenuItem_60_Click);
            // 
            // LogInterval600sToolStripMenuItem
            // 
            this.LogInterval600sToolStripMenuItem.Name = "LogInterval600sToolStripMenuItem";
            resources.ApplyResources(this.LogInterval600sToolStripMenuItem, "LogIntervalToolStripMenuItem_600");
            this.LogInterval600sToolStripMenuItem.Click += new System.EventHandler(this.LogIntervalToolStripMenuItem_600_Click);
            // 
            // FreezePlotStripMenuItem
            // 
            this.FreezePlotStripMenuItem.CheckOnClick = true;
            this.FreezePlotStripMenuItem.Name = "FreezePlotStripMenuItem";
            resources.ApplyResources(this.FreezePlotStripMenuItem, "FreezePlotStripMenuItem");
            this.FreezePlotStripMenuItem.CheckStateChanged += new System.EventHandler(this.FreezePlotStripMenuItem_CheckStateChanged);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.chineseToolStripMenuItem,
            this.simplifiedChineseToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.CheckOnClick = true;
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // chineseToolStripMenuItem
            // 
            this.chineseToolStripMenuItem.CheckOnClick = true;
            this.chineseToolStripMenuItem.Name = "chineseToolStripMenuItem";
            resources.ApplyResources(this.chineseToolStripMenuItem, "chineseToolStripMenuItem");
            this.chineseToolStripMenuItem.Click += new System.EventHandler(this.chineseToolStripMenuItem_Click);
            // 
            // simplifiedChineseToolStripMenuItem
            // 
            this.simplifiedChineseToolStripMenuItem.CheckOnClick = true;
            this.simplifiedChineseToolStripMenuItem.Name = "simplifiedChineseToolStripMenuItem";
            resources.ApplyResources(this.simplifiedChineseToolStripMenuItem, "simplifiedChineseToolStripMenuItem");
            this.simplifiedChineseToolStripMenuItem.Click += new System.EventHandler(this.simplifiedChineseToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // interfaceToolStripMenuItem
            // 
            this.interfaceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.configToolStripMenuItem});
            resources.ApplyResources(this.interfaceToolStripMenuItem, "interfaceToolStripMenuItem");
            this.interfaceToolStripMenuItem.Name = "interfaceToolStripMenuItem";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // configToolStripMenuItem
            // 
            this.configToolStripMenuItem.Name = "configToolStripMenuItem";
            resources.ApplyResources(this.configToolStripMenuItem, "configToolStripMenuItem");
            this.configToolStripMenuItem.Click += new System.EventHandler(this.configToolStripMenuItem_Click);
            // 
            // aaboutToolStripMenuItem
            // 
            resources.ApplyResources(this.aaboutToolStripMenuItem, "aaboutToolStripMenuItem");
            this.aaboutToolStripMenuItem.Name = "aaboutToolStripMenuItem";
            this.aaboutToolStripMenuItem.Click += new System.EventHandler(this.aaboutToolStripMenuItem_Click);
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageDisplay);
            this.tabControlMain.Controls.Add(this.tabPageOutput);
            this.tabControlMain.Controls.Add(this.tabPageSetting);
            this.tabControlMain.Controls.Add(this.tabPageCalib);
            this.tabControlMain.Controls.Add(this.tabPageInfo);
            this.tabControlMain.Controls.Add(this.tabPageFactory);
            this.tabControlMain.Controls.Add(this.tabPageEng1);
            resources.ApplyResources(this.tabControlMain, "tabControlMain");
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlMain_Selecting);
            this.tabControlMain.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlMain_Selected);
            this.tabControlMain.Deselected += new System.Windows.Forms.TabControlEventHandler(this.tabControlMain_Deselected);
            // 
            // tabPageDisplay
            // 
            this.tabPageDisplay.Controls.Add(this.labelValue4);
            this.tabPageDisplay.Controls.Add(this.labelQuantity4);
            this.tabPageDisplay.Controls.Add(this.labelValue3);
            this.tabPageDisplay.Controls.Add(this.labelQuantity3);
            this.tabPageDisplay.Controls.Add(this.checkBoxOut1_rh_pd);
            this.tabPageDisplay.Controls.Add(this.plot_chart);
            this.tabPageDisplay.Controls.Add(this.plot_numericUpDownYUpper);
            this.tabPageDisplay.Controls.Add(this.plot_numericUpDownYLower);
            this.tabPageDisplay.Controls.Add(this.plot_labelYZoom);
            this.tabPageDisplay.Controls.Add(this.plot_labelXZoom);
            this.tabPageDisplay.Controls.Add(this.plot_trackBarYZoom);
            this.tabPageDisplay.Controls.Add(this.plot_trackBarXZoom);
            this.tabPageDisplay.Controls.Add(this.plot_buttonExport);
            this.tabPageDisplay.Controls.Add(this.plot_buttonLog);
            this.tabPageDisplay.Controls.Add(this.plot_buttonSnapshot);
            this.tabPageDisplay.Controls.Add(this.plot_buttonLegend);
            this.tabPageDisplay.Controls.Add(this.plot_buttonXTitle);
            this.tabPageDisplay.Controls.Add(this.plot_buttonYTitle);
            this.tabPageDisplay.Controls.Add(this.plot_buttonAxis2);
            this.tabPageDisplay.Controls.Add(this.plot_buttonChColor);
            this.tabPageDisplay.Controls.Add(this.plot_buttonChName);
            this.tabPageDisplay.Controls.Add(this.plot_buttonLineType);
            this.tabPageDisplay.Controls.Add(this.plot_buttonClear);
            this.tabPageDisplay.Controls.Add(this.labelValue2);
            this.tabPageDisplay.Controls.Add(this.labelQuantity2);
            this.tabPageDisplay.Controls.Add(this.labelValue1);
            this.tabPageDisplay.Controls.Add(this.labelQuantity1);
            resources.ApplyResources(this.tabPageDisplay, "tabPageDisplay");
            this.tabPageDisplay.Name = "tabPageDisplay";
            this.tabPageDisplay.UseVisualStyleBackColor = true;
            // 
            // labelValue4
            // 
            resources.ApplyResources(this.labelValue4, "labelValue4");
            this.labelValue4.Name = "labelValue4";
            // 
            // labelQuantity4
            // 
            resources.ApplyResources(this.labelQuantity4, "labelQuantity4");
            this.labelQuantity4.Name = "labelQuantity4";
            // 
            // labelValue3
            // 
            resources.ApplyResources(this.labelValue3, "labelValue3");
            this.labelValue3.Name = "labelValue3";
            // 
            // labelQuantity3
            // 
            resources.ApplyResources(this.labelQuantity3, "labelQuantity3");
            this.labelQuantity3.Name = "labelQuantity3";
            // 
            // checkBoxOut1_rh_pd
            // 
            resources.ApplyResources(this.checkBoxOut1_rh_pd, "checkBoxOut1_rh_pd");
            this.checkBoxOut1_rh_pd.Name = "checkBoxOut1_rh_pd";
            this.checkBoxOut1_rh_pd.UseVisualStyleBackColor = true;
            this.checkBoxOut1_rh_pd.CheckedChanged += new System.EventHandler(this.checkBoxOut1_rh_pd_CheckedChanged);
            // 
            // plot_chart
            // 
            chartArea1.Name = "ChartArea1";
            this.plot_chart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.plot_chart.Legends.Add(legend1);
            resources.ApplyResources(this.plot_chart, "plot_chart");
            this.plot_chart.Name = "plot_chart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.plot_chart.Series.Add(series1);
            // 
            // plot_numericUpDownYUpper
            // 
            resources.ApplyResources(this.plot_numericUpDownYUpper, "plot_numericUpDownYUpper");
            this.plot_numericUpDownYUpper.Name = "plot_numericUpDownYUpper";
            this.plot_numericUpDownYUpper.ValueChanged += new System.EventHandler(this.plot_numericUpDownYUpper_ValueChanged);
            this.plot_numericUpDownYUpper.KeyDown += new System.Windows.Forms.KeyEventHandler(this.plot_numericUpDownYUpper_KeyDown);
            this.plot_numericUpDownYUpper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.plot_numericUpDownYUpper_KeyPress);
            // 
            // plot_numericUpDownYLower
            // 
            resources.ApplyResources(this.plot_numericUpDownYLower, "plot_numericUpDownYLower");
            this.plot_numericUpDownYLower.Name = "plot_numericUpDownYLower";
            this.plot_numericUpDownYLower.ValueChanged += new System.EventHandler(this.plot_numericUpDownYLower_ValueChanged);
            this.plot_numericUpDownYLower.KeyDown += new System.Windows.Forms.KeyEventHandler(this.plot_numericUpDownYLower_KeyDown);
            this.plot_numericUpDownYLower.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.plot_numericUpDownYLower_KeyPress);
            // 
            // plot_labelYZoom
            // 
            resources.ApplyResources(this.plot_labelYZoom, "plot_labelYZoom");
            this.plot_labelYZoom.Name = "plot_labelYZoom";
            // 
            // plot_labelXZoom
            // 
            resources.ApplyResources(this.plot_labelXZoom, "plot_labelXZoom");
            this.plot_labelXZoom.Name = "plot_labelXZoom";
            // 
            // plot_trackBarYZoom
            // 
            resources.ApplyResources(this.plot_trackBarYZoom, "plot_trackBarYZoom");
            this.plot_trackBarYZoom.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.plot_trackBarYZoom.Name = "plot_trackBarYZoom";
            this.plot_trackBarYZoom.ValueChanged += new System.EventHandler(this.plot_trackBarYZoom_ValueChanged);
            // 
            // plot_trackBarXZoom
            // 
            resources.ApplyResources(this.plot_trackBarXZoom, "plot_trackBarXZoom");
            this.plot_trackBarXZoom.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.plot_trackBarXZoom.Name = "plot_trackBarXZoom";
            this.plot_trackBarXZoom.ValueChanged += new System.EventHandler(this.plot_trackBarXZoom_ValueChanged);
            // 
            // plot_buttonExport
            // 
            resources.ApplyResources(this.plot_buttonExport, "plot_buttonExport");
            this.plot_buttonExport.Name = "plot_buttonExport";
            this.plot_buttonExport.UseVisualStyleBackColor = true;
            this.plot_buttonExport.Click += new System.EventHandler(this.plot_buttonExport_Click);
            // 
            // plot_buttonLog
            // 
            resources.ApplyResources(this.plot_buttonLog, "plot_buttonLog");
            this.plot_buttonLog.Name = "plot_buttonLog";
            this.plot_buttonLog.UseVisualStyleBackColor = true;
            this.plot_buttonLog.Click += new System.EventHandler(this.plot_buttonLog_Click);
            // 
            // plot_buttonSnapshot
            // 
            resources.ApplyResources(this.plot_buttonSnapshot, "plot_buttonSnapshot");
            this.plot_buttonSnapshot.Name = "plot_buttonSnapshot";
            this.plot_buttonSnapshot.UseVisualStyleBackColor = true;
            this.plot_buttonSnapshot.Click += new System.EventHandler(this.plot_buttonSnapshot_Click);
            // 
            // plot_buttonLegend
            // 
            resources.ApplyResources(this.plot_buttonLegend, "plot_buttonLegend");
            this.plot_buttonLegend.Name = "plot_buttonLegend";
            this.plot_buttonLegend.UseVisualStyleBackColor = true;
            this.plot_buttonLegend.Click += new System.EventHandler(this.plot_buttonLegend_Click);
            // 
            // plot_buttonXTitle
            // 
            resources.ApplyResources(this.plot_buttonXTitle, "plot_buttonXTitle");
            this.plot_buttonXTitle.Name = "plot_buttonXTitle";
            this.plot_buttonXTitle.UseVisualStyleBackColor = true;
            this.plot_buttonXTitle.Click += new System.EventHandler(this.plot_buttonXTitle_Click);
            // 
            // plot_buttonYTitle
            // 
            resources.ApplyResources(this.plot_buttonYTitle, "plot_buttonYTitle");
            this.plot_buttonYTitle.Name = "plot_buttonYTitle";
            this.plot_buttonYTitle.UseVisualStyleBackColor = true;
            this.plot_buttonYTitle.Click += new System.EventHandler(this.plot_buttonYTitle_Click);
            // 
            // plot_buttonAxis2
            // 
            resources.ApplyResources(this.plot_buttonAxis2, "plot_buttonAxis2");
            this.plot_buttonAxis2.Name = "plot_buttonAxis2";
            this.plot_buttonAxis2.UseVisualStyleBackColor = true;
            this.plot_buttonAxis2.Click += new System.EventHandler(this.plot_buttonAxis2_Click);
            // 
            // plot_buttonChColor
            // 
            resources.ApplyResources(this.plot_buttonChColor, "plot_buttonChColor");
            this.plot_buttonChColor.Name = "plot_buttonChColor";
            this.plot_buttonChColor.UseVisualStyleBackColor = true;
            this.plot_buttonChColor.Click += new System.EventHandler(this.plot_buttonChColor_Click);
            // 
            // plot_buttonChName
            // 
            resources.ApplyResources(this.plot_buttonChName, "plot_buttonChName");
            this.plot_buttonChName.Name = "plot_buttonChName";
            this.plot_buttonChName.UseVisualStyleBackColor = true;
            this.plot_buttonChName.Click += new System.EventHandler(this.plot_buttonChName_Click);
            // 
            // plot_buttonLineType
            // 
            resources.ApplyResources(this.plot_buttonLineType, "plot_buttonLineType");
            this.plot_buttonLineType.Name = "plot_buttonLineType";
            this.plot_buttonLineType.UseVisualStyleBackColor = true;
            this.plot_buttonLineType.Click += new System.EventHandler(this.plot_buttonLineType_Click);
            // 
            // plot_buttonClear
            // 
            resources.ApplyResources(this.plot_buttonClear, "plot_buttonClear");
            this.plot_buttonClear.Name = "plot_buttonClear";
            this.plot_buttonClear.UseVisualStyleBackColor = true;
            this.plot_buttonClear.Click += new System.EventHandler(this.plot_buttonClear_Click);
            // 
            // labelValue2
            // 
            resources.ApplyResources(this.labelValue2, "labelValue2");
            this.labelValue2.Name = "labelValue2";
            // 
            // labelQuantity2
            // 
            resources.ApplyResources(this.labelQuantity2, "labelQuantity2");
            this.labelQuantity2.Name = "labelQuantity2";
            // 
            // labelValue1
            // 
            resources.ApplyResources(this.labelValue1, "labelValue1");
            this.labelValue1.Name = "labelValue1";
            // 
            // labelQuantity1
            // 
            resources.ApplyResources(this.labelQuantity1, "labelQuantity1");
            this.labelQuantity1.Name = "labelQuantity1";
            // 
            // tabPageOutput
            // 
            this.tabPageOutput.Controls.Add(this.groupBox8);
            this.tabPageOutput.Controls.Add(this.groupBoxOut2);
            this.tabPageOutput.Controls.Add(this.groupBoxOut1);
            resources.ApplyResources(this.tabPageOutput, "tabPageOutput");
            this.tabPageOutput.Name = "tabPageOutput";
            this.tabPageOutput.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.comboBoxRelayEr);
            this.groupBox8.Controls.Add(this.label1);
            this.groupBox8.Controls.Add(this.labelDecimalPlaces3);
            this.groupBox8.Controls.Add(this.comboBoxRelayDecimal3);
            this.groupBox8.Controls.Add(this.labelDelayOff3);
            this.groupBox8.Controls.Add(this.numericUpDownSwitchHysteresis3);
            this.groupBox8.Controls.Add(this.labelDelayOn3);
            this.groupBox8.Controls.Add(this.comboBoxRelayLevel3);
            this.groupBox8.Controls.Add(this.labelAlarmLevel3);
            this.groupBox8.Controls.Add(this.comboBoxOutGroup3);
            this.groupBox8.Controls.Add(this.buttonRelayApply3);
            this.groupBox8.Controls.Add(this.numericUpDownLevelDelayOff3);
            this.groupBox8.Controls.Add(this.numericUpDownLevelDelayOn3);
            this.groupBox8.Controls.Add(this.numericUpDownSwitchSetPoint3);
            this.groupBox8.Controls.Add(this.labelHysteresis3);
            this.groupBox8.Controls.Add(this.numericUpDownRelayLower3);
            this.groupBox8.Controls.Add(this.labelSetPoint3);
            this.groupBox8.Controls.Add(this.numericUpDownRelayUpper3);
            this.groupBox8.Controls.Add(this.labelLowerRange3);
            this.groupBox8.Controls.Add(this.labelUpperRange3);
            this.groupBox8.Controls.Add(this.label65);
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            // 
            // comboBoxRelayEr
            // 
            this.comboBoxRelayEr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRelayEr.FormattingEnabled = true;
            this.comboBoxRelayEr.Items.AddRange(new object[] {
            resources.GetString("comboBoxRelayEr.Items"),
            resources.GetString("comboBoxRelayEr.Items1"),
            resources.GetString("comboBoxRelayEr.Items2"),
            resources.GetString("comboBoxRelayEr.Items3")});
            resources.ApplyResources(this.comboBoxRelayEr, "comboBoxRelayEr");
            this.comboBoxRelayEr.Name = "comboBoxRelayEr";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelDecimalPlaces3
            // 
            resources.ApplyResources(this.labelDecimalPlaces3, "labelDecimalPlaces3");
            this.labelDecimalPlaces3.Name = "labelDecimalPlaces3";
            // 
            // comboBoxRelayDecimal3
            // 
            this.comboBoxRelayDecimal3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRelayDecimal3.FormattingEnabled = true;
            this.comboBoxRelayDecimal3.Items.AddRange(new object[] {
            resources.GetString("comboBoxRelayDecimal3.Items"),
            resources.GetString("comboBoxRelayDecimal3.Items1"),
            resources.GetString("comboBoxRelayDecimal3.Items2"),
            resources.GetString("comboBoxRelayDecimal3.Items3"),
            resources.GetString("comboBoxRelayDecimal3.Items4")});
            resources.ApplyResources(this.comboBoxRelayDecimal3, "comboBoxRelayDecimal3");
            this.comboBoxRelayDecimal3.Name = "comboBoxRelayDecimal3";
            this.comboBoxRelayDecimal3.SelectedIndexChanged += new System.EventHandler(this.comboBoxRealyDecimal3_SelectedIndexChanged);
            // 
            // labelDelayOff3
            // 
            resources.ApplyResources(this.labelDelayOff3, "labelDelayOff3");
            this.labelDelayOff3.Name = "labelDelayOff3";
            // 
            // numericUpDownSwitchHysteresis3
            // 
            this.numericUpDownSwitchHysteresis3.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownSwitchHysteresis3, "numericUpDownSwitchHysteresis3");
            this.numericUpDownSwitchHysteresis3.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownSwitchHysteresis3.Name = "numericUpDownSwitchHysteresis3";
            this.numericUpDownSwitchHysteresis3.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // labelDelayOn3
            // 
            resources.ApplyResources(this.labelDelayOn3, "labelDelayOn3");
            this.labelDelayOn3.Name = "labelDelayOn3";
            // 
            // comboBoxRelayLevel3
            // 
            this.comboBoxRelayLevel3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRelayLevel3.FormattingEnabled = true;
            this.comboBoxRelayLevel3.Items.AddRange(new object[] {
            resources.GetString("comboBoxRelayLevel3.Items"),
            resources.GetString("comboBoxRelayLevel3.Items1")});
            resources.ApplyResources(this.comboBoxRelayLevel3, "comboBoxRelayLevel3");
            this.comboBoxRelayLevel3.Name = "comboBoxRelayLevel3";
            // 
            // labelAlarmLevel3
            // 
            resources.ApplyResources(this.labelAlarmLevel3, "labelAlarmLevel3");
            this.labelAlarmLevel3.Name = "labelAlarmLevel3";
            // 
            // comboBoxOutGroup3
            // 
            this.comboBoxOutGroup3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOutGroup3.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxOutGroup3, "comboBoxOutGroup3");
            this.comboBoxOutGroup3.Name = "comboBoxOutGroup3";
            // 
            // buttonRelayApply3
            // 
            resources.ApplyResources(this.buttonRelayApply3, "buttonRelayApply3");
            this.buttonRelayApply3.Name = "buttonRelayApply3";
            this.buttonRelayApply3.UseVisualStyleBackColor = true;
            this.buttonRelayApply3.Click += new System.EventHandler(this.buttonRelayApply3_Click);
            // 
            // numericUpDownLevelDelayOff3
            // 
            resources.ApplyResources(this.numericUpDownLevelDelayOff3, "numericUpDownLevelDelayOff3");
            this.numericUpDownLevelDelayOff3.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numericUpDownLevelDelayOff3.Name = "numericUpDownLevelDelayOff3";
            // 
            // numericUpDownLevelDelayOn3
            // 
            resources.ApplyResources(this.numericUpDownLevelDelayOn3, "numericUpDownLevelDelayOn3");
            this.numericUpDownLevelDelayOn3.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numericUpDownLevelDelayOn3.Name = "numericUpDownLevelDelayOn3";
            // 
            // numericUpDownSwitchSetPoint3
            // 
            this.numericUpDownSwitchSetPoint3.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownSwitchSetPoint3, "numericUpDownSwitchSetPoint3");
            this.numericUpDownSwitchSetPoint3.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownSwitchSetPoint3.Name = "numericUpDownSwitchSetPoint3";
            this.numericUpDownSwitchSetPoint3.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // labelHysteresis3
            // 
            resources.ApplyResources(this.labelHysteresis3, "labelHysteresis3");
            this.labelHysteresis3.Name = "labelHysteresis3";
            // 
            // numericUpDownRelayLower3
            // 
            this.numericUpDownRelayLower3.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownRelayLower3, "numericUpDownRelayLower3");
            this.numericUpDownRelayLower3.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownRelayLower3.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownRelayLower3.Name = "numericUpDownRelayLower3";
            // 
            // labelSetPoint3
            // 
            resources.ApplyResources(this.labelSetPoint3, "labelSetPoint3");
            this.labelSetPoint3.Name = "labelSetPoint3";
            // 
            // numericUpDownRelayUpper3
            // 
            this.numericUpDownRelayUpper3.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownRelayUpper3, "numericUpDownRelayUpper3");
            this.numericUpDownRelayUpper3.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownRelayUpper3.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownRelayUpper3.Name = "numericUpDownRelayUpper3";
            this.numericUpDownRelayUpper3.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // labelLowerRange3
            // 
            resources.ApplyResources(this.labelLowerRange3, "labelLowerRange3");
            this.labelLowerRange3.Name = "labelLowerRange3";
            // 
            // labelUpperRange3
            // 
            resources.ApplyResources(this.labelUpperRange3, "labelUpperRange3");
            this.labelUpperRange3.Name = "labelUpperRange3";
            // 
            // label65
            // 
            resources.ApplyResources(this.label65, "label65");
            this.label65.Name = "label65";
            // 
            // groupBoxOut2
            // 
            this.groupBoxOut2.Controls.Add(this.numericUpDownLevelLower2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownLevelUpper2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownSwitchLower2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownSwitchUpper2);
            this.groupBoxOut2.Controls.Add(this.labelLowerLevel2);
            this.groupBoxOut2.Controls.Add(this.labelUpperLevel2);
            this.groupBoxOut2.Controls.Add(this.labelLowerPoint2);
            this.groupBoxOut2.Controls.Add(this.labelUpperPoint2);
            this.groupBoxOut2.Controls.Add(this.radioButtonCurr2);
            this.groupBoxOut2.Controls.Add(this.radioButtonVolt2);
            this.groupBoxOut2.Controls.Add(this.checkBoxAlarmEnable2);
            this.groupBoxOut2.Controls.Add(this.label19);
            this.groupBoxOut2.Controls.Add(this.comboBoxAnalogDecimal2);
            this.groupBoxOut2.Controls.Add(this.comboBoxAnalogRange2);
            this.groupBoxOut2.Controls.Add(this.labelAnalogRange2);
            this.groupBoxOut2.Controls.Add(this.comboBoxOutGroup2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownResponseRate2);
            this.groupBoxOut2.Controls.Add(this.buttonOutputApply2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownAnalogLower2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownAnalogUpper2);
            this.groupBoxOut2.Controls.Add(this.label30);
            this.groupBoxOut2.Controls.Add(this.label31);
            this.groupBoxOut2.Controls.Add(this.label33);
            this.groupBoxOut2.Controls.Add(this.label34);
            resources.ApplyResources(this.groupBoxOut2, "groupBoxOut2");
            this.groupBoxOut2.Name = "groupBoxOut2";
            this.groupBoxOut2.TabStop = false;
            // 
            // numericUpDownLevelLower2
            // 
            this.numericUpDownLevelLower2.DecimalPlaces = 1;
            this.numericUpDownLevelLower2.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericUpDownLevelLower2, "numericUpDownLevelLower2");
            this.numericUpDownLevelLower2.Name = "numericUpDownLevelLower2";
            this.numericUpDownLevelLower2.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // numericUpDownLevelUpper2
            // 
            this.numericUpDownLevelUpper2.DecimalPlaces = 1;
            this.numericUpDownLevelUpper2.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericUpDownLevelUpper2, "numericUpDownLevelUpper2");
            this.numericUpDownLevelUpper2.Name = "numericUpDownLevelUpper2";
            this.numericUpDownLevelUpper2.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // numericUpDownSwitchLower2
            // 
            this.numericUpDownSwitchLower2.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownSwitchLower2, "numericUpDownSwitchLower2");
            this.numericUpDownSwitchLower2.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownSwitchLower2.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownSwitchLower2.Name = "numericUpDownSwitchLower2";
            this.numericUpDownSwitchLower2.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // numericUpDownSwitchUpper2
            // 
            this.numericUpDownSwitchUpper2.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownSwitchUpper2, "numericUpDownSwitchUpper2");
            this.numericUpDownSwitchUpper2.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownSwitchUpper2.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownSwitchUpper2.Name = "numericUpDownSwitchUpper2";
            this.numericUpDownSwitchUpper2.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // labelLowerLevel2
            // 
            resources.ApplyResources(this.labelLowerLevel2, "labelLowerLevel2");
            this.labelLowerLevel2.Name = "labelLowerLevel2";
            // 
            // labelUpperLevel2
            // 
            resources.ApplyResources(this.labelUpperLevel2, "labelUpperLevel2");
            this.labelUpperLevel2.Name = "labelUpperLevel2";
            // 
            // labelLowerPoint2
            // 
            resources.ApplyResources(this.labelLowerPoint2, "labelLowerPoint2");
            this.labelLowerPoint2.Name = "labelLowerPoint2";
            // 
            // labelUpperPoint2
            // 
            resources.ApplyResources(this.labelUpperPoint2, "labelUpperPoint2");
            this.labelUpperPoint2.Name = "labelUpperPoint2";
            // 
            // radioButtonCurr2
            // 
            resources.ApplyResources(this.radioButtonCurr2, "radioButtonCurr2");
            this.radioButtonCurr2.Name = "radioButtonCurr2";
            this.radioButtonCurr2.UseVisualStyleBackColor = true;
            this.radioButtonCurr2.CheckedChanged += new System.EventHandler(this.radioButtonCurr2_CheckedChanged);
            // 
            // radioButtonVolt2
            // 
            resources.ApplyResources(this.radioButtonVolt2, "radioButtonVolt2");
            this.radioButtonVolt2.Name = "radioButtonVolt2";
            this.radioButtonVolt2.UseVisualStyleBackColor = true;
            this.radioButtonVolt2.CheckedChanged += new System.EventHandler(this.radioButtonVolt2_CheckedChanged);
            // 
            // checkBoxAlarmEnable2
            // 
            resources.ApplyResources(this.checkBoxAlarmEnable2, "checkBoxAlarmEnable2");
            this.checkBoxAlarmEnable2.Checked = true;
            this.checkBoxAlarmEnable2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAlarmEnable2.Name = "checkBoxAlarmEnable2";
            this.checkBoxAlarmEnable2.UseVisualStyleBackColor = true;
            this.checkBoxAlarmEnable2.CheckedChanged += new System.EventHandler(this.checkBoxAlarmEnable2_CheckedChanged);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // comboBoxAnalogDecimal2
            // 
            this.comboBoxAnalogDecimal2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnalogDecimal2.FormattingEnabled = true;
            this.comboBoxAnalogDecimal2.Items.AddRange(new object[] {
            resources.GetString("comboBoxAnalogDecimal2.Items"),
            resources.GetString("comboBoxAnalogDecimal2.Items1"),
            resources.GetString("comboBoxAnalogDecimal2.Items2"),
            resources.GetString("comboBoxAnalogDecimal2.Items3"),
            resources.GetString("comboBoxAnalogDecimal2.Items4")});
            resources.ApplyResources(this.comboBoxAnalogDecimal2, "comboBoxAnalogDecimal2");
            this.comboBoxAnalogDecimal2.Name = "comboBoxAnalogDecimal2";
            this.comboBoxAnalogDecimal2.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnalogDecimal2_SelectedIndexChanged);
            // 
            // comboBoxAnalogRange2
            // 
            this.comboBoxAnalogRange2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnalogRange2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxAnalogRange2, "comboBoxAnalogRange2");
            this.comboBoxAnalogRange2.Name = "comboBoxAnalogRange2";
            // 
            // labelAnalogRange2
            // 
            resources.ApplyResources(this.labelAnalogRange2, "labelAnalogRange2");
            this.labelAnalogRange2.Name = "labelAnalogRange2";
            // 
            // comboBoxOutGroup2
            // 
            this.comboBoxOutGroup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOutGroup2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxOutGroup2, "comboBoxOutGroup2");
            this.comboBoxOutGroup2.Name = "comboBoxOutGroup2";
            // 
            // numericUpDownResponseRate2
            // 
            resources.ApplyResources(this.numericUpDownResponseRate2, "numericUpDownResponseRate2");
            this.numericUpDownResponseRate2.Name = "numericUpDownResponseRate2";
            this.numericUpDownResponseRate2.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // buttonOutputApply2
            // 
            resources.ApplyResources(this.buttonOutputApply2, "buttonOutputApply2");
            this.buttonOutputApply2.Name = "buttonOutputApply2";
            this.buttonOutputApply2.UseVisualStyleBackColor = true;
            this.buttonOutputApply2.Click += new System.EventHandler(this.buttonOutputApply2_Click);
            // 
            // numericUpDownAnalogLower2
            // 
            this.numericUpDownAnalogLower2.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownAnalogLower2, "numericUpDownAnalogLower2");
            this.numericUpDownAnalogLower2.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownAnalogLower2.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownAnalogLower2.Name = "numericUpDownAnalogLower2";
            // 
            // numericUpDownAnalogUpper2
            // 
            this.numericUpDownAnalogUpper2.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownAnalogUpper2, "numericUpDownAnalogUpper2");
            this.numericUpDownAnalogUpper2.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownAnalogUpper2.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownAnalogUpper2.Name = "numericUpDownAnalogUpper2";
            this.numericUpDownAnalogUpper2.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // groupBoxOut1
            // 
            this.groupBoxOut1.Controls.Add(this.label28);
            this.groupBoxOut1.Controls.Add(this.comboBoxAnalogDecimal1);
            this.groupBoxOut1.Controls.Add(this.comboBoxOutGroup1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownResponseRate1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownLevelLower1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownLevelUpper1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownSwitchLower1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownSwitchUpper1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownAnalogLower1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownAnalogUpper1);
            this.groupBoxOut1.Controls.Add(this.buttonOutputApply1);
            this.groupBoxOut1.Controls.Add(this.labelLowerLevel1);
            this.groupBoxOut1.Controls.Add(this.labelUpperLevel1);
            this.groupBoxOut1.Controls.Add(this.labelLowerPoint1);
            this.groupBoxOut1.Controls.Add(this.labelUpperPoint1);
            this.groupBoxOut1.Controls.Add(this.label14);
            this.groupBoxOut1.Controls.Add(this.label15);
            this.groupBoxOut1.Controls.Add(this.labelAnalogRange1);
            this.groupBoxOut1.Controls.Add(this.checkBoxAlarmEnable1);
            this.groupBoxOut1.Controls.Add(this.comboBoxAnalogRange1);
            this.groupBoxOut1.Controls.Add(this.radioButtonCurr1);
            this.groupBoxOut1.Controls.Add(this.radioButtonVolt1);
            this.groupBoxOut1.Controls.Add(this.label17);
            this.groupBoxOut1.Controls.Add(this.label18);
            resources.ApplyResources(this.groupBoxOut1, "groupBoxOut1");
            this.groupBoxOut1.Name = "groupBoxOut1";
            this.groupBoxOut1.TabStop = false;
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // comboBoxAnalogDecimal1
            // 
            this.comboBoxAnalogDecimal1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnalogDecimal1.FormattingEnabled = true;
            this.comboBoxAnalogDecimal1.Items.AddRange(new object[] {
            resources.GetString("comboBoxAnalogDecimal1.Items"),
            resources.GetString("comboBoxAnalogDecimal1.Items1"),
            resources.GetString("comboBoxAnalogDecimal1.Items2"),
            resources.GetString("comboBoxAnalogDecimal1.Items3"),
            resources.GetString("comboBoxAnalogDecimal1.Items4")});
            resources.ApplyResources(this.comboBoxAnalogDecimal1, "comboBoxAnalogDecimal1");
            this.comboBoxAnalogDecimal1.Name = "comboBoxAnalogDecimal1";
            this.comboBoxAnalogDecimal1.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnalogDecimal1_SelectedIndexChanged);
            // 
            // comboBoxOutGroup1
            // 
            this.comboBoxOutGroup1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOutGroup1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxOutGroup1, "comboBoxOutGroup1");
            this.comboBoxOutGroup1.Name = "comboBoxOutGroup1";
            // 
            // numericUpDownResponseRate1
            // 
            resources.ApplyResources(this.numericUpDownResponseRate1, "numericUpDownResponseRate1");
            this.numericUpDownResponseRate1.Name = "numericUpDownResponseRate1";
            this.numericUpDownResponseRate1.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // numericUpDownLevelLower1
            // 
            this.numericUpDownLevelLower1.DecimalPlaces = 1;
            this.numericUpDownLevelLower1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericUpDownLevelLower1, "numericUpDownLevelLower1");
            this.numericUpDownLevelLower1.Name = "numericUpDownLevelLower1";
            this.numericUpDownLevelLower1.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // numericUpDownLevelUpper1
            // 
            this.numericUpDownLevelUpper1.DecimalPlaces = 1;
            this.numericUpDownLevelUpper1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericUpDownLevelUpper1, "numericUpDownLevelUpper1");
            this.numericUpDownLevelUpper1.Name = "numericUpDownLevelUpper1";
            this.numericUpDownLevelUpper1.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // numericUpDownSwitchLower1
            // 
            this.numericUpDownSwitchLower1.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownSwitchLower1, "numericUpDownSwitchLower1");
            this.numericUpDownSwitchLower1.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownSwitchLower1.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownSwitchLower1.Name = "numericUpDownSwitchLower1";
            this.numericUpDownSwitchLower1.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // numericUpDownSwitchUpper1
            // 
            this.numericUpDownSwitchUpper1.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownSwitchUpper1, "numericUpDownSwitchUpper1");
            this.numericUpDownSwitchUpper1.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownSwitchUpper1.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownSwitchUpper1.Name = "numericUpDownSwitchUpper1";
            this.numericUpDownSwitchUpper1.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // numericUpDownAnalogLower1
            // 
            this.numericUpDownAnalogLower1.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownAnalogLower1, "numericUpDownAnalogLower1");
            this.numericUpDownAnalogLower1.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownAnalogLower1.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownAnalogLower1.Name = "numericUpDownAnalogLower1";
            // 
            // numericUpDownAnalogUpper1
            // 
            this.numericUpDownAnalogUpper1.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownAnalogUpper1, "numericUpDownAnalogUpper1");
            this.numericUpDownAnalogUpper1.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownAnalogUpper1.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownAnalogUpper1.Name = "numericUpDownAnalogUpper1";
            this.numericUpDownAnalogUpper1.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // buttonOutputApply1
            // 
            resources.ApplyResources(this.buttonOutputApply1, "buttonOutputApply1");
            this.buttonOutputApply1.Name = "buttonOutputApply1";
            this.buttonOutputApply1.UseVisualStyleBackColor = true;
            this.buttonOutputApply1.Click += new System.EventHandler(this.buttonOutputApply1_Click);
            // 
            // labelLowerLevel1
            // 
            resources.ApplyResources(this.labelLowerLevel1, "labelLowerLevel1");
            this.labelLowerLevel1.Name = "labelLowerLevel1";
            // 
            // labelUpperLevel1
            // 
            resources.ApplyResources(this.labelUpperLevel1, "labelUpperLevel1");
            this.labelUpperLevel1.Name = "labelUpperLevel1";
            // 
            // labelLowerPoint1
            // 
            resources.ApplyResources(this.labelLowerPoint1, "labelLowerPoint1");
            this.labelLowerPoint1.Name = "labelLowerPoint1";
            // 
            // labelUpperPoint1
            // 
            resources.ApplyResources(this.labelUpperPoint1, "labelUpperPoint1");
            this.labelUpperPoint1.Name = "labelUpperPoint1";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // labelAnalogRange1
            // 
            resources.ApplyResources(this.labelAnalogRange1, "labelAnalogRange1");
            this.labelAnalogRange1.Name = "labelAnalogRange1";
            // 
            // checkBoxAlarmEnable1
            // 
            resources.ApplyResources(this.checkBoxAlarmEnable1, "checkBoxAlarmEnable1");
            this.checkBoxAlarmEnable1.Checked = true;
            this.checkBoxAlarmEnable1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAlarmEnable1.Name = "checkBoxAlarmEnable1";
            this.checkBoxAlarmEnable1.UseVisualStyleBackColor = true;
            this.checkBoxAlarmEnable1.CheckedChanged += new System.EventHandler(this.checkBoxAlarmEnable1_CheckedChanged);
            // 
            // comboBoxAnalogRange1
            // 
            this.comboBoxAnalogRange1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnalogRange1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxAnalogRange1, "comboBoxAnalogRange1");
            this.comboBoxAnalogRange1.Name = "comboBoxAnalogRange1";
            this.comboBoxAnalogRange1.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnalogRange1_SelectedIndexChanged);
            // 
            // radioButtonCurr1
            // 
            resources.ApplyResources(this.radioButtonCurr1, "radioButtonCurr1");
            this.radioButtonCurr1.Name = "radioButtonCurr1";
            this.radioButtonCurr1.UseVisualStyleBackColor = true;
            this.radioButtonCurr1.CheckedChanged += new System.EventHandler(this.radioButtonCurr1_CheckedChanged);
            // 
            // radioButtonVolt1
            // 
            resources.ApplyResources(this.radioButtonVolt1, "radioButtonVolt1");
            this.radioButtonVolt1.Name = "radioButtonVolt1";
            this.radioButtonVolt1.UseVisualStyleBackColor = true;
            this.radioButtonVolt1.CheckedChanged += new System.EventHandler(this.radioButtonVolt1_CheckedChanged);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // tabPageSetting
            // 
            this.tabPageSetting.Controls.Add(this.groupBox5);
            this.tabPageSetting.Controls.Add(this.groupBoxModbusProtocol);
            this.tabPageSetting.Controls.Add(this.groupBox10);
            resources.ApplyResources(this.tabPageSetting, "tabPageSetting");
            this.tabPageSetting.Name = "tabPageSetting";
            this.tabPageSetting.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.numericUpDownRhResponse);
            this.groupBox5.Controls.Add(this.numericUpDownTempResponse);
            this.groupBox5.Controls.Add(this.labRhResponse);
            this.groupBox5.Controls.Add(this.labTempResponse);
            this.groupBox5.Controls.Add(this.buttonOffsetApply);
            this.groupBox5.Controls.Add(this.buttonOffsetRead);
            this.groupBox5.Controls.Add(this.textBox_temperature_offset);
            this.groupBox5.Controls.Add(this.textBox_rh_offset);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.label11);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // numericUpDownRhResponse
            // 
            resources.ApplyResources(this.numericUpDownRhResponse, "numericUpDownRhResponse");
            this.numericUpDownRhResponse.Name = "numericUpDownRhResponse";
            // 
            // numericUpDownTempResponse
            // 
            resources.ApplyResources(this.numericUpDownTempResponse, "numericUpDownTempResponse");
            this.numericUpDownTempResponse.Name = "numericUpDownTempResponse";
            // 
            // labRhResponse
            // 
            resources.ApplyResources(this.labRhResponse, "labRhResponse");
            this.labRhResponse.Name = "labRhResponse";
            // 
            // labTempResponse
            // 
            resources.ApplyResources(this.labTempResponse, "labTempResponse");
            this.labTempResponse.Name = "labTempResponse";
            // 
            // buttonOffsetApply
            // 
            resources.ApplyResources(this.buttonOffsetApply, "buttonOffsetApply");
            this.buttonOffsetApply.Name = "buttonOffsetApply";
            this.buttonOffsetApply.StateTimeIntervalMs = 2000;
            this.buttonOffsetApply.UseVisualStyleBackColor = true;
            this.buttonOffsetApply.Click += new System.EventHandler(this.buttonOffsetApply_Click);
            // 
            // buttonOffsetRead
            // 
            resources.ApplyResources(this.buttonOffsetRead, "buttonOffsetRead");
            this.buttonOffsetRead.Name = "buttonOffsetRead";
            this.buttonOffsetRead.UseVisualStyleBackColor = true;
            this.buttonOffsetRead.Click += new System.EventHandler(this.buttonOffsetRead_Click);
            // 
            // textBox_temperature_offset
            // 
            resources.ApplyResources(this.textBox_temperature_offset, "textBox_temperature_offset");
            this.textBox_temperature_offset.Name = "textBox_temperature_offset";
            // 
            // textBox_rh_offset
            // 
            resources.ApplyResources(this.textBox_rh_offset, "textBox_rh_offset");
            this.textBox_rh_offset.Name = "textBox_rh_offset";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // groupBoxModbusProtocol
            // 
            this.groupBoxModbusProtocol.Controls.Add(this.buttonSettingApply);
            this.groupBoxModbusProtocol.Controls.Add(this.buttonSettingRead);
            this.groupBoxModbusProtocol.Controls.Add(this.comboBoxDeviceFrameType);
            this.groupBoxModbusProtocol.Controls.Add(this.comboBoxDeviceBaudRate);
            this.groupBoxModbusProtocol.Controls.Add(this.label27);
            this.groupBoxModbusProtocol.Controls.Add(this.label25);
            this.groupBoxModbusProtocol.Controls.Add(this.numericUpDownDeviceID);
            this.groupBoxModbusProtocol.Controls.Add(this.label23);
            resources.ApplyResources(this.groupBoxModbusProtocol, "groupBoxModbusProtocol");
            this.groupBoxModbusProtocol.Name = "groupBoxModbusProtocol";
            this.groupBoxModbusProtocol.TabStop = false;
            // 
            // buttonSettingApply
            // 
            resources.ApplyResources(this.buttonSettingApply, "buttonSettingApply");
            this.buttonSettingApply.Name = "buttonSettingApply";
            this.buttonSettingApply.UseVisualStyleBackColor = true;
            this.buttonSettingApply.Click += new System.EventHandler(this.buttonSettingApply_Click);
            // 
            // buttonSettingRead
            // 
            resources.ApplyResources(this.buttonSettingRead, "buttonSettingRead");
            this.buttonSettingRead.Name = "buttonSettingRead";
            this.buttonSettingRead.UseVisualStyleBackColor = true;
            this.buttonSettingRead.Click += new System.EventHandler(this.buttonSettingRead_Click);
            // 
            // comboBoxDeviceFrameType
            // 
            this.comboBoxDeviceFrameType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDeviceFrameType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDeviceFrameType, "comboBoxDeviceFrameType");
            this.comboBoxDeviceFrameType.Name = "comboBoxDeviceFrameType";
            // 
            // comboBoxDeviceBaudRate
            // 
            this.comboBoxDeviceBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDeviceBaudRate.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDeviceBaudRate, "comboBoxDeviceBaudRate");
            this.comboBoxDeviceBaudRate.Name = "comboBoxDeviceBaudRate";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // numericUpDownDeviceID
            // 
            resources.ApplyResources(this.numericUpDownDeviceID, "numericUpDownDeviceID");
            this.numericUpDownDeviceID.Maximum = new decimal(new int[] {
            247,
            0,
            0,
            0});
            this.numericUpDownDeviceID.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDeviceID.Name = "numericUpDownDeviceID";
            this.numericUpDownDeviceID.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.textBoxMenu_Info);
            this.groupBox10.Controls.Add(this.label20);
            this.groupBox10.Controls.Add(this.buttonSetting_Menu_Save);
            this.groupBox10.Controls.Add(this.buttonSetting_Menu_Open);
            this.groupBox10.Controls.Add(this.buttonSetting_Menu_Write);
            this.groupBox10.Controls.Add(this.buttonSetting_Menu_Read);
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.TabStop = false;
            // 
            // textBoxMenu_Info
            // 
            this.textBoxMenu_Info.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxMenu_Info, "textBoxMenu_Info");
            this.textBoxMenu_Info.Name = "textBoxMenu_Info";
            this.textBoxMenu_Info.ReadOnly = true;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // buttonSetting_Menu_Save
            // 
            resources.ApplyResources(this.buttonSetting_Menu_Save, "buttonSetting_Menu_Save");
            this.buttonSetting_Menu_Save.Name = "buttonSetting_Menu_Save";
            this.buttonSetting_Menu_Save.UseVisualStyleBackColor = true;
            this.buttonSetting_Menu_Save.Click += new System.EventHandler(this.buttonSetting_Menu_Save_Click);
            // 
            // buttonSetting_Menu_Open
            // 
            resources.ApplyResources(this.buttonSetting_Menu_Open, "buttonSetting_Menu_Open");
            this.buttonSetting_Menu_Open.Name = "buttonSetting_Menu_Open";
            this.buttonSetting_Menu_Open.UseVisualStyleBackColor = true;
            this.buttonSetting_Menu_Open.Click += new System.EventHandler(this.buttonSetting_Menu_Open_Click);
            // 
            // buttonSetting_Menu_Write
            // 
            resources.ApplyResources(this.buttonSetting_Menu_Write, "buttonSetting_Menu_Write");
            this.buttonSetting_Menu_Write.Name = "buttonSetting_Menu_Write";
            this.buttonSetting_Menu_Write.UseVisualStyleBackColor = true;
            this.buttonSetting_Menu_Write.Click += new System.EventHandler(this.buttonSetting_Menu_Write_Click);
            // 
            // buttonSetting_Menu_Read
            // 
            resources.ApplyResources(this.buttonSetting_Menu_Read, "buttonSetting_Menu_Read");
            this.buttonSetting_Menu_Read.Name = "buttonSetting_Menu_Read";
            this.buttonSetting_Menu_Read.UseVisualStyleBackColor = true;
            this.buttonSetting_Menu_Read.Click += new System.EventHandler(this.buttonSetting_Menu_Read_Click);
            // 
            // tabPageCalib
            // 
            this.tabPageCalib.Controls.Add(this.butWriteTableT);
            this.tabPageCalib.Controls.Add(this.butWriteTableRH);
            this.tabPageCalib.Controls.Add(this.buttonInterResetChart2);
            this.tabPageCalib.Controls.Add(this.buttonInterApply2);
            this.tabPageCalib.Controls.Add(this.buttonInterRead2);
            this.tabPageCalib.Controls.Add(this.dataGridViewInter2);
            this.tabPageCalib.Controls.Add(this.buttonInterResetChart);
            this.tabPageCalib.Controls.Add(this.buttonInterApply);
            this.tabPageCalib.Controls.Add(this.buttonInterRead);
            this.tabPageCalib.Controls.Add(this.dataGridViewInter);
            this.tabPageCalib.Controls.Add(this.groupBox6);
            this.tabPageCalib.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabPageCalib, "tabPageCalib");
            this.tabPageCalib.Name = "tabPageCalib";
            this.tabPageCalib.UseVisualStyleBackColor = true;
            // 
            // butWriteTableT
            // 
            resources.ApplyResources(this.butWriteTableT, "butWriteTableT");
            this.butWriteTableT.Name = "butWriteTableT";
            this.butWriteTableT.UseVisualStyleBackColor = true;
            this.butWriteTableT.Click += new System.EventHandler(this.butWriteTableT_Click);
            // 
            // butWriteTableRH
            // 
            resources.ApplyResources(this.butWriteTableRH, "butWriteTableRH");
            this.butWriteTableRH.Name = "butWriteTableRH";
            this.butWriteTableRH.UseVisualStyleBackColor = true;
            this.butWriteTableRH.Click += new System.EventHandler(this.butWriteTableRH_Click);
            // 
            // buttonInterResetChart2
            // 
            resources.ApplyResources(this.buttonInterResetChart2, "buttonInterResetChart2");
            this.buttonInterResetChart2.Name = "buttonInterResetChart2";
            this.buttonInterResetChart2.UseVisualStyleBackColor = true;
            this.buttonInterResetChart2.Click += new System.EventHandler(this.buttonInterResetChart2_Click);
            // 
            // buttonInterApply2
            // 
            resources.ApplyResources(this.buttonInterApply2, "buttonInterApply2");
            this.buttonInterApply2.Name = "buttonInterApply2";
            this.buttonInterApply2.UseVisualStyleBackColor = true;
            this.buttonInterApply2.Click += new System.EventHandler(this.buttonInterApply2_Click);
            // 
            // buttonInterRead2
            // 
            resources.ApplyResources(this.buttonInterRead2, "buttonInterRead2");
            this.buttonInterRead2.Name = "buttonInterRead2";
            this.buttonInterRead2.UseVisualStyleBackColor = true;
            this.buttonInterRead2.Click += new System.EventHandler(this.buttonInterRead2_Click);
            // 
            // dataGridViewInter2
            // 
            this.dataGridViewInter2.AllowUserToAddRows = false;
            this.dataGridViewInter2.AllowUserToDeleteRows = false;
            this.dataGridViewInter2.AllowUserToResizeRows = false;
            this.dataGridViewInter2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridViewInter2, "dataGridViewInter2");
            this.dataGridViewInter2.Name = "dataGridViewInter2";
            this.dataGridViewInter2.RowTemplate.Height = 24;
            this.dataGridViewInter2.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInter2_CellEndEdit);
            // 
            // buttonInterResetChart
            // 
            resources.ApplyResources(this.buttonInterResetChart, "buttonInterResetChart");
            this.buttonInterResetChart.Name = "buttonInterResetChart";
            this.buttonInterResetChart.UseVisualStyleBackColor = true;
            this.buttonInterResetChart.Click += new System.EventHandler(this.buttonInterResetChart_Click);
            // 
            // buttonInterApply
            // 
            resources.ApplyResources(this.buttonInterApply, "buttonInterApply");
            this.buttonInterApply.Name = "buttonInterApply";
            this.buttonInterApply.UseVisualStyleBackColor = true;
            this.buttonInterApply.Click += new System.EventHandler(this.buttonInterApply_Click);
            // 
            // buttonInterRead
            // 
            resources.ApplyResources(this.buttonInterRead, "buttonInterRead");
            this.buttonInterRead.Name = "buttonInterRead";
            this.buttonInterRead.UseVisualStyleBackColor = true;
            this.buttonInterRead.Click += new System.EventHandler(this.buttonInterRead_Click);
            // 
            // dataGridViewInter
            // 
            this.dataGridViewInter.AllowUserToAddRows = false;
            this.dataGridViewInter.AllowUserToDeleteRows = false;
            this.dataGridViewInter.AllowUserToResizeRows = false;
            this.dataGridViewInter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridViewInter, "dataGridViewInter");
            this.dataGridViewInter.Name = "dataGridViewInter";
            this.dataGridViewInter.RowTemplate.Height = 24;
            this.dataGridViewInter.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInter_CellEndEdit);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.but_TempOffCler);
            this.groupBox6.Controls.Add(this.but_TempOffset);
            this.groupBox6.Controls.Add(this.pressButTemp_Low);
            this.groupBox6.Controls.Add(this.pressButTemp_Up);
            this.groupBox6.Controls.Add(this.labtempLOW_POINT);
            this.groupBox6.Controls.Add(this.labtempUP_POINT);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // but_TempOffCler
            // 
            resources.ApplyResources(this.but_TempOffCler, "but_TempOffCler");
            this.but_TempOffCler.Name = "but_TempOffCler";
            this.but_TempOffCler.UseVisualStyleBackColor = true;
            this.but_TempOffCler.Click += new System.EventHandler(this.but_TempOffCler_Click);
            // 
            // but_TempOffset
            // 
            resources.ApplyResources(this.but_TempOffset, "but_TempOffset");
            this.but_TempOffset.Name = "but_TempOffset";
            this.but_TempOffset.UseVisualStyleBackColor = true;
            this.but_TempOffset.Click += new System.EventHandler(this.but_TempOffset_Click);
            // 
            // pressButTemp_Low
            // 
            resources.ApplyResources(this.pressButTemp_Low, "pressButTemp_Low");
            this.pressButTemp_Low.Name = "pressButTemp_Low";
            this.pressButTemp_Low.UseVisualStyleBackColor = true;
            this.pressButTemp_Low.Click += new System.EventHandler(this.pressButTemp_Low_Click);
            // 
            // pressButTemp_Up
            // 
            resources.ApplyResources(this.pressButTemp_Up, "pressButTemp_Up");
            this.pressButTemp_Up.Name = "pressButTemp_Up";
            this.pressButTemp_Up.UseVisualStyleBackColor = true;
            this.pressButTemp_Up.Click += new System.EventHandler(this.pressButTemp_Up_Click);
            // 
            // labtempLOW_POINT
            // 
            resources.ApplyResources(this.labtempLOW_POINT, "labtempLOW_POINT");
            this.labtempLOW_POINT.Name = "labtempLOW_POINT";
            // 
            // labtempUP_POINT
            // 
            resources.ApplyResources(this.labtempUP_POINT, "labtempUP_POINT");
            this.labtempUP_POINT.Name = "labtempUP_POINT";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.but_RhOffCler);
            this.groupBox2.Controls.Add(this.but_RhOffset);
            this.groupBox2.Controls.Add(this.labNowPd);
            this.groupBox2.Controls.Add(this.labLpd);
            this.groupBox2.Controls.Add(this.labUpd);
            this.groupBox2.Controls.Add(this.pressButRH_Low);
            this.groupBox2.Controls.Add(this.pressButRH_Up);
            this.groupBox2.Controls.Add(this.labrhLOW_POINT);
            this.groupBox2.Controls.Add(this.labrhUP_POINT);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // but_RhOffCler
            // 
            resources.ApplyResources(this.but_RhOffCler, "but_RhOffCler");
            this.but_RhOffCler.Name = "but_RhOffCler";
            this.but_RhOffCler.UseVisualStyleBackColor = true;
            this.but_RhOffCler.Click += new System.EventHandler(this.but_RhOffCler_Click);
            // 
            // but_RhOffset
            // 
            resources.ApplyResources(this.but_RhOffset, "but_RhOffset");
            this.but_RhOffset.Name = "but_RhOffset";
            this.but_RhOffset.UseVisualStyleBackColor = true;
            this.but_RhOffset.Click += new System.EventHandler(this.but_RhOffset_Click);
            // 
            // labNowPd
            // 
            resources.ApplyResources(this.labNowPd, "labNowPd");
            this.labNowPd.Name = "labNowPd";
            // 
            // labLpd
            // 
            resources.ApplyResources(this.labLpd, "labLpd");
            this.labLpd.Name = "labLpd";
            // 
            // labUpd
            // 
            resources.ApplyResources(this.labUpd, "labUpd");
            this.labUpd.Name = "labUpd";
            // 
            // pressButRH_Low
            // 
            resources.ApplyResources(this.pressButRH_Low, "pressButRH_Low");
            this.pressButRH_Low.Name = "pressButRH_Low";
            this.pressButRH_Low.UseVisualStyleBackColor = true;
            this.pressButRH_Low.Click += new System.EventHandler(this.pressButRH_Low_Click);
            // 
            // pressButRH_Up
            // 
            resources.ApplyResources(this.pressButRH_Up, "pressButRH_Up");
            this.pressButRH_Up.Name = "pressButRH_Up";
            this.pressButRH_Up.UseVisualStyleBackColor = true;
            this.pressButRH_Up.Click += new System.EventHandler(this.pressButRH_Up_Click);
            // 
            // labrhLOW_POINT
            // 
            resources.ApplyResources(this.labrhLOW_POINT, "labrhLOW_POINT");
            this.labrhLOW_POINT.Name = "labrhLOW_POINT";
            // 
            // labrhUP_POINT
            // 
            resources.ApplyResources(this.labrhUP_POINT, "labrhUP_POINT");
            this.labrhUP_POINT.Name = "labrhUP_POINT";
            // 
            // tabPageInfo
            // 
            this.tabPageInfo.Controls.Add(this.label49);
            this.tabPageInfo.Controls.Add(this.label51);
            this.tabPageInfo.Controls.Add(this.label5);
            this.tabPageInfo.Controls.Add(this.label9);
            this.tabPageInfo.Controls.Add(this.label50);
            this.tabPageInfo.Controls.Add(this.labelDPmeas);
            this.tabPageInfo.Controls.Add(this.label39);
            this.tabPageInfo.Controls.Add(this.labelRS485);
            this.tabPageInfo.Controls.Add(this.label46);
            this.tabPageInfo.Controls.Add(this.labelInfo_DP);
            this.tabPageInfo.Controls.Add(this.label42);
            this.tabPageInfo.Controls.Add(this.label43);
            this.tabPageInfo.Controls.Add(this.label44);
            this.tabPageInfo.Controls.Add(this.label45);
            this.tabPageInfo.Controls.Add(this.label41);
            this.tabPageInfo.Controls.Add(this.labelInfo_TEMP);
            this.tabPageInfo.Controls.Add(this.labelInfo_DAC2_Curr);
            this.tabPageInfo.Controls.Add(this.label29);
            this.tabPageInfo.Controls.Add(this.labelInfo_DAC2_Volt);
            this.tabPageInfo.Controls.Add(this.label35);
            this.tabPageInfo.Controls.Add(this.labelInfo_LogFileName);
            this.tabPageInfo.Controls.Add(this.labelInfo_FactoryMode);
            this.tabPageInfo.Controls.Add(this.label64);
            this.tabPageInfo.Controls.Add(this.label47);
            this.tabPageInfo.Controls.Add(this.labelInfo_AI);
            this.tabPageInfo.Controls.Add(this.label55);
            this.tabPageInfo.Controls.Add(this.label38);
            this.tabPageInfo.Controls.Add(this.labelInfo_adc);
            this.tabPageInfo.Controls.Add(this.label36);
            this.tabPageInfo.Controls.Add(this.labelInfo_CalibCurr);
            this.tabPageInfo.Controls.Add(this.labelInfo_DAC1_Curr);
            this.tabPageInfo.Controls.Add(this.label79);
            this.tabPageInfo.Controls.Add(this.labelInfo_DAC1_Volt);
            this.tabPageInfo.Controls.Add(this.label81);
            this.tabPageInfo.Controls.Add(this.label73);
            this.tabPageInfo.Controls.Add(this.labelInfo_RH);
            this.tabPageInfo.Controls.Add(this.label48);
            this.tabPageInfo.Controls.Add(this.labelInfo_ModelName);
            this.tabPageInfo.Controls.Add(this.label26);
            this.tabPageInfo.Controls.Add(this.labelInfo_RHCalDate);
            this.tabPageInfo.Controls.Add(this.label24);
            this.tabPageInfo.Controls.Add(this.labelInfo_SerialNo);
            this.tabPageInfo.Controls.Add(this.label22);
            this.tabPageInfo.Controls.Add(this.labelInfo_FwChkSum);
            this.tabPageInfo.Controls.Add(this.label21);
            this.tabPageInfo.Controls.Add(this.labelInfo_FwVer);
            resources.ApplyResources(this.tabPageInfo, "tabPageInfo");
            this.tabPageInfo.Name = "tabPageInfo";
            this.tabPageInfo.UseVisualStyleBackColor = true;
            // 
            // label49
            // 
            resources.ApplyResources(this.label49, "label49");
            this.label49.Name = "label49";
            // 
            // label51
            // 
            this.label51.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label51, "label51");
            this.label51.Name = "label51";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label9
            // 
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label50
            // 
            resources.ApplyResources(this.label50, "label50");
            this.label50.Name = "label50";
            // 
            // labelDPmeas
            // 
            this.labelDPmeas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelDPmeas, "labelDPmeas");
            this.labelDPmeas.Name = "labelDPmeas";
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // 
            // labelRS485
            // 
            this.labelRS485.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelRS485, "labelRS485");
            this.labelRS485.Name = "labelRS485";
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // 
            // labelInfo_DP
            // 
            this.labelInfo_DP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_DP, "labelInfo_DP");
            this.labelInfo_DP.Name = "labelInfo_DP";
            // 
            // label42
            // 
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            // 
            // label43
            // 
            this.label43.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.Name = "label44";
            // 
            // label45
            // 
            this.label45.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            // 
            // labelInfo_TEMP
            // 
            this.labelInfo_TEMP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_TEMP, "labelInfo_TEMP");
            this.labelInfo_TEMP.Name = "labelInfo_TEMP";
            // 
            // labelInfo_DAC2_Curr
            // 
            this.labelInfo_DAC2_Curr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_DAC2_Curr, "labelInfo_DAC2_Curr");
            this.labelInfo_DAC2_Curr.Name = "labelInfo_DAC2_Curr";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // labelInfo_DAC2_Volt
            // 
            this.labelInfo_DAC2_Volt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_DAC2_Volt, "labelInfo_DAC2_Volt");
            this.labelInfo_DAC2_Volt.Name = "labelInfo_DAC2_Volt";
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // labelInfo_LogFileName
            // 
            resources.ApplyResources(this.labelInfo_LogFileName, "labelInfo_LogFileName");
            this.labelInfo_LogFileName.Name = "labelInfo_LogFileName";
            // 
            // labelInfo_FactoryMode
            // 
            this.labelInfo_FactoryMode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_FactoryMode, "labelInfo_FactoryMode");
            this.labelInfo_FactoryMode.Name = "labelInfo_FactoryMode";
            // 
            // label64
            // 
            resources.ApplyResources(this.label64, "label64");
            this.label64.Name = "label64";
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.Name = "label47";
            // 
            // labelInfo_AI
            // 
            this.labelInfo_AI.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_AI, "labelInfo_AI");
            this.labelInfo_AI.Name = "labelInfo_AI";
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.Name = "label55";
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // 
            // labelInfo_adc
            // 
            this.labelInfo_adc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_adc, "labelInfo_adc");
            this.labelInfo_adc.Name = "labelInfo_adc";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // labelInfo_CalibCurr
            // 
            this.labelInfo_CalibCurr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_CalibCurr, "labelInfo_CalibCurr");
            this.labelInfo_CalibCurr.Name = "labelInfo_CalibCurr";
            // 
            // labelInfo_DAC1_Curr
            // 
            this.labelInfo_DAC1_Curr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_DAC1_Curr, "labelInfo_DAC1_Curr");
            this.labelInfo_DAC1_Curr.Name = "labelInfo_DAC1_Curr";
            // 
            // label79
            // 
            resources.ApplyResources(this.label79, "label79");
            this.label79.Name = "label79";
            // 
            // labelInfo_DAC1_Volt
            // 
            this.labelInfo_DAC1_Volt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_DAC1_Volt, "labelInfo_DAC1_Volt");
            this.labelInfo_DAC1_Volt.Name = "labelInfo_DAC1_Volt";
            // 
            // label81
            // 
            resources.ApplyResources(this.label81, "label81");
            this.label81.Name = "label81";
            // 
            // label73
            // 
            resources.ApplyResources(this.label73, "label73");
            this.label73.Name = "label73";
            // 
            // labelInfo_RH
            // 
            this.labelInfo_RH.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_RH, "labelInfo_RH");
            this.labelInfo_RH.Name = "labelInfo_RH";
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.Name = "label48";
            // 
            // labelInfo_ModelName
            // 
            this.labelInfo_ModelName.BackColor = System.Drawing.Color.Transparent;
            this.labelInfo_ModelName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_ModelName, "labelInfo_ModelName");
            this.labelInfo_ModelName.Name = "labelInfo_ModelName";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // labelInfo_RHCalDate
            // 
            this.labelInfo_RHCalDate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_RHCalDate, "labelInfo_RHCalDate");
            this.labelInfo_RHCalDate.Name = "labelInfo_RHCalDate";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // labelInfo_SerialNo
            // 
            this.labelInfo_SerialNo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_SerialNo, "labelInfo_SerialNo");
            this.labelInfo_SerialNo.Name = "labelInfo_SerialNo";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // labelInfo_FwChkSum
            // 
            this.labelInfo_FwChkSum.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_FwChkSum, "labelInfo_FwChkSum");
            this.labelInfo_FwChkSum.Name = "labelInfo_FwChkSum";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // labelInfo_FwVer
            // 
            this.labelInfo_FwVer.BackColor = System.Drawing.Color.Transparent;
            this.labelInfo_FwVer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelInfo_FwVer, "labelInfo_FwVer");
            this.labelInfo_FwVer.Name = "labelInfo_FwVer";
            // 
            // tabPageFactory
            // 
            this.tabPageFactory.Controls.Add(this.groupBox9);
            this.tabPageFactory.Controls.Add(this.switchButTb_T);
            this.tabPageFactory.Controls.Add(this.groupBox7);
            this.tabPageFactory.Controls.Add(this.groupBox4);
            this.tabPageFactory.Controls.Add(this.groupBox3);
            this.tabPageFactory.Controls.Add(this.label54);
            this.tabPageFactory.Controls.Add(this.labelFat_pd);
            this.tabPageFactory.Controls.Add(this.groupBox1);
            this.tabPageFactory.Controls.Add(this.switchButRH100Limite);
            this.tabPageFactory.Controls.Add(this.switchButTempCompensation);
            this.tabPageFactory.Controls.Add(this.buttonMNF_SW);
            this.tabPageFactory.Controls.Add(this.buttonFat_Calib_Backup_Ex);
            this.tabPageFactory.Controls.Add(this.buttonFat_Calib_Recall_Ex);
            resources.ApplyResources(this.tabPageFactory, "tabPageFactory");
            this.tabPageFactory.Name = "tabPageFactory";
            this.tabPageFactory.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label10);
            this.groupBox9.Controls.Add(this.switchButtonHeatOnOff);
            this.groupBox9.Controls.Add(this.label3);
            this.groupBox9.Controls.Add(this.label40);
            this.groupBox9.Controls.Add(this.textBox_Tcomp_C1);
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // switchButtonHeatOnOff
            // 
            this.switchButtonHeatOnOff.ActiveState = false;
            this.switchButtonHeatOnOff.BarHeight = 5;
            this.switchButtonHeatOnOff.BarMarginY = 5;
            resources.ApplyResources(this.switchButtonHeatOnOff, "switchButtonHeatOnOff");
            this.switchButtonHeatOnOff.Name = "switchButtonHeatOnOff";
            this.switchButtonHeatOnOff.UseVisualStyleBackColor = true;
            this.switchButtonHeatOnOff.Click += new System.EventHandler(this.switchButtonHeatOnOff_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // 
            // textBox_Tcomp_C1
            // 
            this.textBox_Tcomp_C1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_Tcomp_C1, "textBox_Tcomp_C1");
            this.textBox_Tcomp_C1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBox_Tcomp_C1.Name = "textBox_Tcomp_C1";
            // 
            // switchButTb_T
            // 
            this.switchButTb_T.ActiveState = false;
            this.switchButTb_T.BarHeight = 5;
            this.switchButTb_T.BarMarginY = 5;
            resources.ApplyResources(this.switchButTb_T, "switchButTb_T");
            this.switchButTb_T.Name = "switchButTb_T";
            this.switchButTb_T.UseVisualStyleBackColor = true;
            this.switchButTb_T.Click += new System.EventHandler(this.switchButTb_T_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label56);
            this.groupBox7.Controls.Add(this.label53);
            this.groupBox7.Controls.Add(this.label52);
            this.groupBox7.Controls.Add(this.textC3_1);
            this.groupBox7.Controls.Add(this.textC2_1);
            this.groupBox7.Controls.Add(this.textC1_1);
            this.groupBox7.Controls.Add(this.textC3);
            this.groupBox7.Controls.Add(this.label7);
            this.groupBox7.Controls.Add(this.label4);
            this.groupBox7.Controls.Add(this.label2);
            this.groupBox7.Controls.Add(this.textC2);
            this.groupBox7.Controls.Add(this.textC1);
            this.groupBox7.Controls.Add(this.butWTk);
            this.groupBox7.Controls.Add(this.radio_k_En);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // textC3
            // 
            resources.ApplyResources(this.textC3, "textC3");
            this.textC3.Name = "textC3";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textC2
            // 
            resources.ApplyResources(this.textC2, "textC2");
            this.textC2.Name = "textC2";
            // 
            // textC1
            // 
            resources.ApplyResources(this.textC1, "textC1");
            this.textC1.Name = "textC1";
            // 
            // butWTk
            // 
            resources.ApplyResources(this.butWTk, "butWTk");
            this.butWTk.Name = "butWTk";
            this.butWTk.UseVisualStyleBackColor = true;
            this.butWTk.Click += new System.EventHandler(this.butWTk_Click);
            // 
            // radio_k_En
            // 
            resources.ApplyResources(this.radio_k_En, "radio_k_En");
            this.radio_k_En.Name = "radio_k_En";
            this.radio_k_En.TabStop = true;
            this.radio_k_En.UseVisualStyleBackColor = true;
            this.radio_k_En.Click += new System.EventHandler(this.radio_k_En_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.labTbOFTdiffe);
            this.groupBox4.Controls.Add(this.butTbOffset);
            this.groupBox4.Controls.Add(this.butTbReset);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // labTbOFTdiffe
            // 
            resources.ApplyResources(this.labTbOFTdiffe, "labTbOFTdiffe");
            this.labTbOFTdiffe.Name = "labTbOFTdiffe";
            // 
            // butTbOffset
            // 
            resources.ApplyResources(this.butTbOffset, "butTbOffset");
            this.butTbOffset.Name = "butTbOffset";
            this.butTbOffset.UseVisualStyleBackColor = true;
            this.butTbOffset.Click += new System.EventHandler(this.butTbOffset_Click);
            // 
            // butTbReset
            // 
            resources.ApplyResources(this.butTbReset, "butTbReset");
            this.butTbReset.Name = "butTbReset";
            this.butTbReset.UseVisualStyleBackColor = true;
            this.butTbReset.Click += new System.EventHandler(this.butTbReset_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.labRH_Feq0Point);
            this.groupBox3.Controls.Add(this.label32);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.buttRH0CalibWrite);
            this.groupBox3.Controls.Add(this.textuptemp);
            this.groupBox3.Controls.Add(this.radioButton1);
            this.groupBox3.Controls.Add(this.textupRH_Count);
            this.groupBox3.Controls.Add(this.buttRH0CalibRead);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // labRH_Feq0Point
            // 
            resources.ApplyResources(this.labRH_Feq0Point, "labRH_Feq0Point");
            this.labRH_Feq0Point.Name = "labRH_Feq0Point";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // buttRH0CalibWrite
            // 
            resources.ApplyResources(this.buttRH0CalibWrite, "buttRH0CalibWrite");
            this.buttRH0CalibWrite.Name = "buttRH0CalibWrite";
            this.buttRH0CalibWrite.UseVisualStyleBackColor = true;
            this.buttRH0CalibWrite.Click += new System.EventHandler(this.buttRH0CalibWrite_Click);
            // 
            // textuptemp
            // 
            this.textuptemp.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textuptemp, "textuptemp");
            this.textuptemp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textuptemp.Name = "textuptemp";
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Click += new System.EventHandler(this.radioButton1_Click);
            // 
            // textupRH_Count
            // 
            this.textupRH_Count.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textupRH_Count, "textupRH_Count");
            this.textupRH_Count.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textupRH_Count.Name = "textupRH_Count";
            // 
            // buttRH0CalibRead
            // 
            resources.ApplyResources(this.buttRH0CalibRead, "buttRH0CalibRead");
            this.buttRH0CalibRead.Name = "buttRH0CalibRead";
            this.buttRH0CalibRead.UseVisualStyleBackColor = true;
            this.buttRH0CalibRead.Click += new System.EventHandler(this.buttRH0CalibRead_Click);
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // 
            // labelFat_pd
            // 
            resources.ApplyResources(this.labelFat_pd, "labelFat_pd");
            this.labelFat_pd.Name = "labelFat_pd";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonCh3Relay);
            this.groupBox1.Controls.Add(this.buttonAnalogOutputCalibPoint);
            this.groupBox1.Controls.Add(this.labelAnalogOutputUnit);
            this.groupBox1.Controls.Add(this.textBoxAnalogOutput);
            this.groupBox1.Controls.Add(this.buttonCh2Curr);
            this.groupBox1.Controls.Add(this.buttonCh2Volt);
            this.groupBox1.Controls.Add(this.buttonCh1Curr);
            this.groupBox1.Controls.Add(this.buttonCh1Volt);
            this.groupBox1.Controls.Add(this.labelAnalogOutput);
            this.groupBox1.Controls.Add(this.buttonAnalogOutputCalib);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonCh3Relay
            // 
            this.buttonCh3Relay.ActiveState = false;
            this.buttonCh3Relay.BarHeight = 8;
            this.buttonCh3Relay.BarMarginY = 4;
            resources.ApplyResources(this.buttonCh3Relay, "buttonCh3Relay");
            this.buttonCh3Relay.Name = "buttonCh3Relay";
            this.buttonCh3Relay.UseVisualStyleBackColor = true;
            this.buttonCh3Relay.Click += new System.EventHandler(this.buttonCh3Relay_Click);
            // 
            // buttonAnalogOutputCalibPoint
            // 
            resources.ApplyResources(this.buttonAnalogOutputCalibPoint, "buttonAnalogOutputCalibPoint");
            this.buttonAnalogOutputCalibPoint.Name = "buttonAnalogOutputCalibPoint";
            this.buttonAnalogOutputCalibPoint.UseVisualStyleBackColor = true;
            this.buttonAnalogOutputCalibPoint.Click += new System.EventHandler(this.buttonAnalogOutputCalibPoint_Click);
            // 
            // labelAnalogOutputUnit
            // 
            resources.ApplyResources(this.labelAnalogOutputUnit, "labelAnalogOutputUnit");
            this.labelAnalogOutputUnit.Name = "labelAnalogOutputUnit";
            // 
            // textBoxAnalogOutput
            // 
            resources.ApplyResources(this.textBoxAnalogOutput, "textBoxAnalogOutput");
            this.textBoxAnalogOutput.Name = "textBoxAnalogOutput";
            this.textBoxAnalogOutput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAnalogOutput_KeyPress);
            // 
            // buttonCh2Curr
            // 
            resources.ApplyResources(this.buttonCh2Curr, "buttonCh2Curr");
            this.buttonCh2Curr.Name = "buttonCh2Curr";
            this.buttonCh2Curr.UseVisualStyleBackColor = true;
            this.buttonCh2Curr.Click += new System.EventHandler(this.buttonCh2Curr_Click);
            // 
            // buttonCh2Volt
            // 
            resources.ApplyResources(this.buttonCh2Volt, "buttonCh2Volt");
            this.buttonCh2Volt.Name = "buttonCh2Volt";
            this.buttonCh2Volt.UseVisualStyleBackColor = true;
            this.buttonCh2Volt.Click += new System.EventHandler(this.buttonCh2Volt_Click);
            // 
            // buttonCh1Curr
            // 
            resources.ApplyResources(this.buttonCh1Curr, "buttonCh1Curr");
            this.buttonCh1Curr.Name = "buttonCh1Curr";
            this.buttonCh1Curr.UseVisualStyleBackColor = true;
            this.buttonCh1Curr.Click += new System.EventHandler(this.buttonCh1Curr_Click);
            // 
            // buttonCh1Volt
            // 
            this.buttonCh1Volt.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.buttonCh1Volt, "buttonCh1Volt");
            this.buttonCh1Volt.Name = "buttonCh1Volt";
            this.buttonCh1Volt.UseVisualStyleBackColor = true;
            this.buttonCh1Volt.Click += new System.EventHandler(this.buttonCh1Volt_Click);
            // 
            // labelAnalogOutput
            // 
            resources.ApplyResources(this.labelAnalogOutput, "labelAnalogOutput");
            this.labelAnalogOutput.Name = "labelAnalogOutput";
            // 
            // buttonAnalogOutputCalib
            // 
            resources.ApplyResources(this.buttonAnalogOutputCalib, "buttonAnalogOutputCalib");
            this.buttonAnalogOutputCalib.Name = "buttonAnalogOutputCalib";
            this.buttonAnalogOutputCalib.UseVisualStyleBackColor = true;
            this.buttonAnalogOutputCalib.Click += new System.EventHandler(this.buttonAnalogOutputCalib_Click);
            // 
            // switchButRH100Limite
            // 
            this.switchButRH100Limite.ActiveState = false;
            this.switchButRH100Limite.BarHeight = 5;
            this.switchButRH100Limite.BarMarginY = 5;
            resources.ApplyResources(this.switchButRH100Limite, "switchButRH100Limite");
            this.switchButRH100Limite.Name = "switchButRH100Limite";
            this.switchButRH100Limite.UseVisualStyleBackColor = true;
            this.switchButRH100Limite.Click += new System.EventHandler(this.switchButRH100Limite_Click);
            // 
            // switchButTempCompensation
            // 
            this.switchButTempCompensation.ActiveState = false;
            this.switchButTempCompensation.BarHeight = 5;
            this.switchButTempCompensation.BarMarginY = 5;
            resources.ApplyResources(this.switchButTempCompensation, "switchButTempCompensation");
            this.switchButTempCompensation.Name = "switchButTempCompensation";
            this.switchButTempCompensation.UseVisualStyleBackColor = true;
            this.switchButTempCompensation.Click += new System.EventHandler(this.switchButTempCompensation_Click);
            // 
            // buttonMNF_SW
            // 
            this.buttonMNF_SW.ActiveState = false;
            this.buttonMNF_SW.BarHeight = 5;
            this.buttonMNF_SW.BarMarginY = 5;
            resources.ApplyResources(this.buttonMNF_SW, "buttonMNF_SW");
            this.buttonMNF_SW.Name = "buttonMNF_SW";
            this.buttonMNF_SW.UseVisualStyleBackColor = true;
            this.buttonMNF_SW.Click += new System.EventHandler(this.buttonMNF_SW_Click);
            // 
            // buttonFat_Calib_Backup_Ex
            // 
            resources.ApplyResources(this.buttonFat_Calib_Backup_Ex, "buttonFat_Calib_Backup_Ex");
            this.buttonFat_Calib_Backup_Ex.Name = "buttonFat_Calib_Backup_Ex";
            this.buttonFat_Calib_Backup_Ex.StateTimeIntervalMs = 2000;
            this.buttonFat_Calib_Backup_Ex.UseVisualStyleBackColor = true;
            this.buttonFat_Calib_Backup_Ex.Click += new System.EventHandler(this.buttonFat_Calib_Backup_Ex_Click);
            // 
            // buttonFat_Calib_Recall_Ex
            // 
            resources.ApplyResources(this.buttonFat_Calib_Recall_Ex, "buttonFat_Calib_Recall_Ex");
            this.buttonFat_Calib_Recall_Ex.Name = "buttonFat_Calib_Recall_Ex";
            this.buttonFat_Calib_Recall_Ex.StateTimeIntervalMs = 2000;
            this.buttonFat_Calib_Recall_Ex.UseVisualStyleBackColor = true;
            this.buttonFat_Calib_Recall_Ex.Click += new System.EventHandler(this.buttonFat_Calib_Recall_Ex_Click);
            // 
            // tabPageEng1
            // 
            this.tabPageEng1.Controls.Add(this.groupBox11);
            this.tabPageEng1.Controls.Add(this.groupSimulation);
            resources.ApplyResources(this.tabPageEng1, "tabPageEng1");
            this.tabPageEng1.Name = "tabPageEng1";
            this.tabPageEng1.UseVisualStyleBackColor = true;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label37);
            this.groupBox11.Controls.Add(this.textBstdHum);
            this.groupBox11.Controls.Add(this.label13);
            this.groupBox11.Controls.Add(this.labStandardTemp);
            this.groupBox11.Controls.Add(this.textBStandardTemp);
            resources.ApplyResources(this.groupBox11, "groupBox11");
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.TabStop = false;
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // textBstdHum
            // 
            resources.ApplyResources(this.textBstdHum, "textBstdHum");
            this.textBstdHum.Name = "textBstdHum";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // labStandardTemp
            // 
            resources.ApplyResources(this.labStandardTemp, "labStandardTemp");
            this.labStandardTemp.Name = "labStandardTemp";
            // 
            // textBStandardTemp
            // 
            resources.ApplyResources(this.textBStandardTemp, "textBStandardTemp");
            this.textBStandardTemp.Name = "textBStandardTemp";
            // 
            // groupSimulation
            // 
            this.groupSimulation.Controls.Add(this.radioButSimulation);
            this.groupSimulation.Controls.Add(this.textSimulation);
            this.groupSimulation.Controls.Add(this.butSimulation);
            this.groupSimulation.Controls.Add(this.label8);
            this.groupSimulation.Controls.Add(this.label6);
            this.groupSimulation.Controls.Add(this.textSimLO_pd);
            this.groupSimulation.Controls.Add(this.textSimUP_pd);
            this.groupSimulation.Controls.Add(this.butSimLO_per);
            this.groupSimulation.Controls.Add(this.butSimUP_per);
            this.groupSimulation.Controls.Add(this.textSimLO_RH);
            this.groupSimulation.Controls.Add(this.textSimUP_RH);
            resources.ApplyResources(this.groupSimulation, "groupSimulation");
            this.groupSimulation.Name = "groupSimulation";
            this.groupSimulation.TabStop = false;
            // 
            // radioButSimulation
            // 
            resources.ApplyResources(this.radioButSimulation, "radioButSimulation");
            this.radioButSimulation.Name = "radioButSimulation";
            this.radioButSimulation.TabStop = true;
            this.radioButSimulation.UseVisualStyleBackColor = true;
            this.radioButSimulation.Click += new System.EventHandler(this.radioButSimulation_Click);
            // 
            // textSimulation
            // 
            resources.ApplyResources(this.textSimulation, "textSimulation");
            this.textSimulation.Name = "textSimulation";
            // 
            // butSimulation
            // 
            resources.ApplyResources(this.butSimulation, "butSimulation");
            this.butSimulation.Name = "butSimulation";
            this.butSimulation.UseVisualStyleBackColor = true;
            this.butSimulation.Click += new System.EventHandler(this.butSimulation_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textSimLO_pd
            // 
            resources.ApplyResources(this.textSimLO_pd, "textSimLO_pd");
            this.textSimLO_pd.Name = "textSimLO_pd";
            // 
            // textSimUP_pd
            // 
            resources.ApplyResources(this.textSimUP_pd, "textSimUP_pd");
            this.textSimUP_pd.Name = "textSimUP_pd";
            // 
            // butSimLO_per
            // 
            resources.ApplyResources(this.butSimLO_per, "butSimLO_per");
            this.butSimLO_per.Name = "butSimLO_per";
            this.butSimLO_per.UseVisualStyleBackColor = true;
            this.butSimLO_per.Click += new System.EventHandler(this.butSimLO_per_Click);
            // 
            // butSimUP_per
            // 
            resources.ApplyResources(this.butSimUP_per, "butSimUP_per");
            this.butSimUP_per.Name = "butSimUP_per";
            this.butSimUP_per.UseVisualStyleBackColor = true;
            this.butSimUP_per.Click += new System.EventHandler(this.butSimUP_per_Click);
            // 
            // textSimLO_RH
            // 
            resources.ApplyResources(this.textSimLO_RH, "textSimLO_RH");
            this.textSimLO_RH.Name = "textSimLO_RH";
            // 
            // textSimUP_RH
            // 
            resources.ApplyResources(this.textSimUP_RH, "textSimUP_RH");
            this.textSimUP_RH.Name = "textSimUP_RH";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCtrl,
            this.toolStripStatusLabelUnit,
            this.toolStripStatusLabelMb});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabelCtrl
            // 
            this.toolStripStatusLabelCtrl.Name = "toolStripStatusLabelCtrl";
            resources.ApplyResources(this.toolStripStatusLabelCtrl, "toolStripStatusLabelCtrl");
            // 
            // toolStripStatusLabelUnit
            // 
            this.toolStripStatusLabelUnit.Name = "toolStripStatusLabelUnit";
            resources.ApplyResources(this.toolStripStatusLabelUnit, "toolStripStatusLabelUnit");
            // 
            // toolStripStatusLabelMb
            // 
            this.toolStripStatusLabelMb.Name = "toolStripStatusLabelMb";
            resources.ApplyResources(this.toolStripStatusLabelMb, "toolStripStatusLabelMb");
            // 
            // timerDisplay
            // 
            this.timerDisplay.Interval = 1000;
            this.timerDisplay.Tick += new System.EventHandler(this.timerDisplay_Tick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // textC1_1
            // 
            resources.ApplyResources(this.textC1_1, "textC1_1");
            this.textC1_1.Name = "textC1_1";
            // 
            // textC2_1
            // 
            resources.ApplyResources(this.textC2_1, "textC2_1");
            this.textC2_1.Name = "textC2_1";
            // 
            // textC3_1
            // 
            resources.ApplyResources(this.textC3_1, "textC3_1");
            this.textC3_1.Name = "textC3_1";
            // 
            // label52
            // 
            resources.ApplyResources(this.label52, "label52");
            this.label52.Name = "label52";
            // 
            // label53
            // 
            resources.ApplyResources(this.label53, "label53");
            this.label53.Name = "label53";
            // 
            // label56
            // 
            resources.ApplyResources(this.label56, "label56");
            this.label56.Name = "label56";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControlMain.ResumeLayout(false);
            this.tabPageDisplay.ResumeLayout(false);
            this.tabPageDisplay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plot_chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_numericUpDownYUpper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_numericUpDownYLower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_trackBarYZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_trackBarXZoom)).EndInit();
            this.tabPageOutput.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchHysteresis3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelDelayOff3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelDelayOn3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchSetPoint3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelayLower3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelayUpper3)).EndInit();
            this.groupBoxOut2.ResumeLayout(false);
            this.groupBoxOut2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelLower2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelUpper2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchLower2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchUpper2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResponseRate2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogLower2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogUpper2)).EndInit();
            this.groupBoxOut1.ResumeLayout(false);
            this.groupBoxOut1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResponseRate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelLower1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelUpper1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchLower1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchUpper1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogLower1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogUpper1)).EndInit();
            this.tabPageSetting.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRhResponse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTempResponse)).EndInit();
            this.groupBoxModbusProtocol.ResumeLayout(false);
            this.groupBoxModbusProtocol.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDeviceID)).EndInit();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.tabPageCalib.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInter2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInter)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageInfo.ResumeLayout(false);
            this.tabPageInfo.PerformLayout();
            this.tabPageFactory.ResumeLayout(false);
            this.tabPageFactory.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageEng1.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupSimulation.ResumeLayout(false);
            this.groupSimulation.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
