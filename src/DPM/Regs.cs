/*
 * Holds the device's register address map as ushort constants, some written in decimal and some in
 * hex. They are grouped by purpose: identity and serial settings, three channel configuration
 * blocks, live outputs, calibration data, linearization tables and flow-compensation parameters.
 * The class has no state or methods. Each member is a const, so its value is compiled into any
 * code that uses it. A field's width can be read only from the gap to the next address, so check
 * the neighbouring addresses before inserting a field.
 */
namespace DPM
{
    class Regs
    {
        public const ushort output = 0x0000;
        public const ushort modelName = 0x0644;
        public const ushort serialNo = 32;
        public const ushort firmwareVersion = 16;
        public const ushort firmwareChecksum = 26;
        public const ushort address485 = 48;
        public const ushort baud485 = 50;
        public const ushort dataType485 = 52;
        public const ushort delayTime485 = 54;
        public const ushort rhcalibrationDate = 188;
        /// <summary>
        /// System_status has the same value, 232, as OriginalVoltage further down, so both names
        /// give one address.
        /// </summary>
        public const ushort System_status = 232;
        public const ushort outputMask = 240;
        public const ushort quantityMask = 242;
        public const ushort reserved = 246;
        public const ushort calibrationDate = 248;
        public const ushort modelDescript = 250;
        public const ushort sys_reserved = 270;
        /// <summary>
        /// manufacturing has the same value, 276, as OriginalVoltageEx below.
        /// </summary>
        public const ushort manufacturing = 276;//制造商


        public const ushort OriginalVoltage = 232; //原始电压
        public const ushort StandardFlow = 254; //标准流量
        /// <summary>
        /// OriginalVoltageEx at 276 and StandardFlowEx at 318 are 42 apart, and each backup sits 84
        /// past its source: 276 + 84 = 360 and 318 + 84 = 402.
        /// </summary>
        public const ushort OriginalVoltageEx = 276; //原始电压
        public const ushort HumiditySensorType = 278; //湿度传感器类型
        public const ushort Config_Block = 304; //配置参数


        public const ushort StandardFlowEx = 318; //标准流量扩展
        public const ushort OriginalVoltageExBk = 360; //原始电压备份
        public const ushort StandardFlowExBk = 402; //标准流量扩展备份

        public const ushort Rh0CalibEnable = 512;

        //通道1组态
        public const ushort ch1_voltageOrCurrent = 544;//0:电压,1电流
        /// <summary>
        /// Channel 1 runs from 544 to 574. Offsets from the block start are +2 and +4 for the out
        /// range, +6 for the quantity, +8 and +12 for the measure range (4 apart, so wider fields),
        /// +16 for the rate, +18 for the mode, +20 and +24 for the alarm points, and +28 and +30
        /// for the hysteresis.
        /// </summary>
        public const ushort ch1_upperOutRange = 546;//传感数范围上限
        public const ushort ch1_lowerOutRange = 548;//传感数范围下限
        public const ushort ch1_phyQuantity = 550;//物理量选择
        public const ushort ch1_upperMeasureRange = 552;//测量范围上限
        public const ushort ch1_lowerMeasureRange = 556;//测量范围下限
        public const ushort ch1_responseRate = 560;//测量响应速率
        public const ushort ch1_alarmMode = 562;//报警模式
        public const ushort ch1_upperPoint = 564;//报警点上限
        public const ushort ch1_lowerPoint = 568;//报警点下限
        public const ushort ch1_upperLevel = 572;//报警滞后上限
        public const ushort ch1_lowerLevel = 574;//报警滞后下限

        //通道2组态
        public const ushort ch2_voltageOrCurrent = 576;//0:电压,1电流
        /// <summary>
        /// Channel 2 repeats channel 1's layout 32 higher, so its measure-range upper bound is 576
        /// + 8 = 584.
        /// </summary>
        public const ushort ch2_upperOutRange = 578;//传感数范围上限
        public const ushort ch2_lowerOutRange = 580;//传感数范围下限
        public const ushort ch2_phyQuantity = 582;//物理量选择
        public const ushort ch2_upperMeasureRange = 584;//测量范围上限
        public const ushort ch2_lowerMeasureRange = 588;//测量范围下限
        public const ushort ch2_responseRate = 592;//测量响应速率
        public const ushort ch2_alarmMode = 594;//报警模式
        public const ushort ch2_upperPoint = 596;//报警点上限
        public const ushort ch2_lowerPoint = 600;//报警点下限
        public const ushort ch2_upperLevel = 604;//报警滞后上限
        public const ushort ch2_lowerLevel = 606;//报警滞后下限

        //通道3组态
        public const ushort ch3_voltageOrCurrent = 698;//0:电压,1电流
        /// <summary>
        /// Channel 3 keeps the same relative offsets but starts at 698 rather than 608, so it is
        /// not channel 1 plus 2 × 32. Its measure-range upper bound is 698 + 8 = 706.
        /// </summary>
        public const ushort ch3_upperOutRange = 700;//传感数范围上限
        public const ushort ch3_lowerOutRange = 702;//传感数范围下限
        public const ushort ch3_phyQuantity = 704;//物理量选择
        public const ushort ch3_upperMeasureRange = 706;//测量范围上限
        public const ushort ch3_lowerMeasureRange = 710;//测量范围下限
        public const ushort ch3_responseRate = 714;//测量响应速率
        public const ushort ch3_alarmMode = 716;//报警模式
        public const ushort ch3_upperPoint = 718;//报警点上限
        public const ushort ch3_lowerPoint = 722;//报警点下限
        public const ushort ch3_upperLevel = 726;//报警滞后上限
        public const ushort ch3_lowerLevel = 728;//报警滞后下限

        /// <summary>
        /// Each linearization table has an input block and an output block 0x28 (40) apart. Table 1
        /// starts at 0x0550 and table 2 sits below it at 0x0500.
        /// </summary>
        public const ushort LINEAR1_input = 0x0550;
        public const ushort LINEAR1_output = 0x0578;
        public const ushort LINEAR2_input = 0x0500;
        public const ushort LINEAR2_output = 0x0528;

        public const ushort Main_Function = 0x0300;
        public const ushort Sub_Function = 0x0301;
        public const ushort Values = 0x0302;   //current
        public const ushort ValuesEX = 0x0304;  //CO2 ppm
        /// <summary>
        /// Flow outputs are spaced 4 apart from 0x0400, with slot n at 0x0400 + 4 × (n − 1). Slot 5
        /// is 0x0410, and the frequency entry takes the next slot after slot 12, 0x0430.
        /// </summary>
        public const ushort Flow_Output_Float_1 = 0x0400;//电压值
        public const ushort Flow_Output_Float_2 = 0x0404;//电流值
        public const ushort Flow_Output_Float_3 = 0x0408;//流量标态
        public const ushort Flow_Output_Float_4 = 0x040C;//流量工况
        public const ushort Flow_Output_Float_5 = 0x0410;//流量工况原始
        public const ushort Flow_Output_Float_6 = 0x0414;
        public const ushort Flow_Output_Float_7 = 0x0418;
        public const ushort Flow_Output_Float_8 = 0x041C;
        public const ushort Flow_Output_Float_9 = 0x0420;
        public const ushort Flow_Output_Float_10 = 0x0424;
        public const ushort Flow_Output_Float_11 = 0x0428;
        public const ushort Flow_Output_Float_12 = 0x042C;
        public const ushort Flow_Output_Float_Feq = 0x0430;

        public const ushort TypeM = 0x0654;

        /// <summary>
        /// RhUpPd and RhLowPd are 4 apart. The later calibration entries step by 2, from 0x008C to
        /// 0x0096.
        /// </summary>
        public const ushort CalibDataRhUpPd = 0x0080;
        public const ushort CalibDataRhLowPd = 0x0084;
        public const ushort CalibDataRhUp = 0x008C;
        public const ushort CalibDataRhLow = 0x008E;
        public const ushort CalibDataTUpadc = 0x0090;
        public const ushort CalibDataTLowadc = 0x0092;

        public const ushort CalibDataTUp = 0x0094;
        public const ushort CalibDataTLow = 0x0096;
        public const ushort SimulationFeq = 0x00A0;

        /// <summary>
        /// The temperature outputs continue the 4-step spacing straight after the flow frequency
        /// entry at 0x0430.
        /// </summary>
        public const ushort Temperature_Output_Int_1 = 0x0434;  //温度值
        public const ushort Temperature_Output_Int_2 = 0x0438;  //线性化输出值
        /// <summary>
        /// Voltage, voltage DAC, current and current DAC are 10 apart. The OutVoltage group at
        /// 0x05CE has the same spacing and sits 0x0182 higher.
        /// </summary>
        public const ushort OutVoltage2 = 0x044C;   //输出电压
        public const ushort OutVoltageDAC2 = 0x0456;//输出电压DAC值
        public const ushort OutCurrent2 = 0x0460;   //输出电流
        public const ushort OutCurrentDAC2 = 0x046A;   //输出电流DAC值

        public const ushort type = 0x0534;//管道形状
        public const ushort width = 0x0536;
        public const ushort height = 0x0538;
        public const ushort diameter = 0x053A;
        public const ushort area = 0x053C;//横截面积

        public const ushort TbCompe = 0x05A0;

        public const ushort Process = 0x0750;
        public const ushort Out = 0x0770;


        /// <summary>
        /// flow_lowcut has the same value as LINEAR1_input, 0x0550, and span_C2 the same as
        /// LINEAR1_output, 0x0578, so these names overlap table 1's addresses.
        /// </summary>
        public const ushort flow_lowcut = 0x0550;


        public const ushort flow_scaler = 0x0554;


        public const ushort flow_profile_factor = 0x0558;

        public const ushort temperature_offset = 0x055c;

        public const ushort TempUp_point = 0x0562;
        public const ushort TempLow_point = 0x0564;

        public const ushort Feq0_point = 0x0566;


        public const ushort Feq0diffe = 0x056A;

        public const ushort Feq0calib = 0x056D;

        public const ushort zero_C1 = 0x0574;

        public const ushort span_C2 = 0x0578;


        public const ushort adj_enable = 0x0580;

        public const ushort warmup_delay = 0x0582;
        public const ushort compensation_reserved = 0x0248;
        public const ushort crc16 = 0x0594;



        /// <summary>
        /// The raw ADC and timer entries step by 2 from 0x0596 to 0x059E, and TbCompe follows at
        /// 0x05A0.
        /// </summary>
        public const ushort TB_ADC = 0x0596;


        public const ushort CTA_ADC = 0x0598;

        public const ushort RTS1_ADC = 0x059A;

        public const ushort RTS2_ADC = 0x059C;

        public const ushort TIM_FREQ = 0x059E;



        public const ushort OriginalVoltageBk = 0x05A2;
        public const ushort StandardFlowBk = 0x05B8;
        public const ushort OutVoltage = 0x05CE;   //输出电压
        public const ushort OutVoltageDAC = 0x05D8;//输出电压DAC值
        public const ushort OutCurrent = 0x05E2;   //输出电流
        public const ushort OutCurrentDAC = 0x05EC;   //输出电流DAC值
        /// <summary>
        /// Each temperature value and its ADC reading are 4 apart, and the channels are 8 apart:
        /// 0x05F6 and 0x05FA, then 0x05FE and 0x0602.
        /// </summary>
        public const ushort RTS1_DegCelsius = 0x05F6;   //控制温度
        public const ushort RTS1_DegCelsiusADC = 0x05FA;   //控制温度ADC
        public const ushort RTS2_DegCelsius = 0x05FE;   //管道温度
        public const ushort RTS2_DegCelsiusADC = 0x0602;   //管道温度ADC
        public const ushort DegCelsiusOffset = 0x0606;   //温度偏移
        public const ushort adc_reserved = 0x060C;
        public const ushort Disp1 = 0x0614;
        public const ushort Disp2 = 0x0616;

        /// <summary>
        /// RiseTimeCTA and RiseTimeRTS2 share 0x0618.
        /// </summary>
        public const ushort RiseTimeCTA = 0x0618;

        public const ushort RiseTimeRTS2 = 0x0618;
        public const ushort FunctionBuffer = 0x061A;

        public const ushort Calib_DataRhUp = 0x0620;
        public const ushort Calib_DataRhLow = 0x0628;
        public const ushort DeltaCTA_crc16 = 0x069A;
        public const ushort DeltaCTA = 0x069C;

        /// <summary>
        /// The second set of tables repeats the first set's layout 0x0300 higher, so
        /// LINEAR2_2_input is 0x0500 + 0x0300 = 0x0800.
        /// </summary>
        public const ushort LINEAR2_2_input = 0x0800;
        public const ushort LINEAR2_2_output = 0x0828;
        public const ushort LINEAR1_2_input = 0x0850;
        public const ushort LINEAR1_2_output = 0x0878;
        public const ushort tableVerCode = 0x0900;

    }
}
