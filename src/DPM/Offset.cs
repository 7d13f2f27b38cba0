namespace DPM
{
    class Offset
    {

        public const int PASS_IN = 0;
        //出厂密码
        public const int MAIN = 2;
        //主显示
        public const int MEAS = 3;
        //辅助显示
        public const int CH1 = 4;
        //通道1
        public const int DECP1 = 5;
        //小数点1
        public const int DILO1 = 6;
        //显示低限1   1000
        public const int DIHI1 = 10;
        //显示上限1   2000
        public const int RESP1 = 14;
        //响应时间1
        public const int CH2 = 15;
        //通道2
        public const int DECP2 = 16;
        //小数点2
        public const int DILO2 = 17;
        //显示低限2
        public const int DIHI2 = 21;
        //显示上限2
        public const int RESP2 = 25;
        //响应时间
        public const int TOTAL = 26;
        //通道总数量
        public const int DECP_T = 27;
        //通道3 小数点
        public const int MEAS_RT = 28;
        //是否显示辅助通道
        public const int SYS = 29;
        //用户菜单可修改状态
        public const int SYS_RT = 30;
        //电源瞬间断电 是否保存
        public const int SSUB_RT = 31;
        //红外开关(号 是否关闭
        public const int FUN_R1 = 32;
        //工作方式1
        public const int SP_R1 = 33;
        //报警输出值1
        public const int SP_T1 = 37;
        //报警采样值1
        public const int ALM_R1 = 41;
        //上限报警有效 ：1   下限报警有效，2  都有效 3  都不有效 0
        public const int HYS_R1 = 42;
        //报警输出值
        public const int HYS_T1 = 46;
        //报警采样值
        public const int ERR_R1 = 50;
        //报警触发状态   常高 0，关机状态  下限报警 继电器吸合
        public const int ON_R1 = 51;
        //延时开启时间
        public const int OFF_R1 = 53;
        //延时关闭时间
        public const int TYPE_AO = 55;
        //输出电流信号  0：4--20   1：0--20
        public const int RANG_OA = 56;
        //电流输出范围 1  2500     2     10000
        public const int RANG_OV = 57;
        //电压输出范围
        public const int ERR_AO = 58;
        //信号出错后输出   负下限  正上限
        public const int LINE = 59;
        //线性化调整是否有效 1有效 0无效
        public const int LOWC = 60;
        //流量传感器明显差异
        public const int OFST_F = 64;
        //温度偏移1
        public const int OFST_T = 68;

        public const int CAL_OL = 70;
        //低量程电压档校验  4V
        public const int CAL_OH = 72;
        //高量程电压档校验  0V

        public const int PAUSE = 74;
        //配置菜单拒绝操作 1 允许 0
        public const int RESET = 75;
        //复位                  1 允许 0
        public const int SURE = 76;
        //参数建立是否需要确认 1 允许 0
        public const int SETUP = 77;
        //是否进入高级设定 1 允许 0
        public const int ID = 78;
        //设置设备地址
        public const int BAUD = 79;
        //波特率   3 1200  4   2400   5   4800   6    9600   7   14400   8   19200   9  38400
        public const int PCHK = 80;
        //奇偶校验  1奇校验 2偶校验 0无校验
        public const int STOP = 81;
        //停止位   1   2
        public const int PASS_EN = 82;
        //密码允许  0  1  2(设定值)
        public const int PASS = 83;
        //密码设定
        //显示选择
        public const int DISP = 85;
        //显示模式    0  正常工作  1  背光调节
        public const int LIGHT = 86;
        //背光亮度调节
        public const int AREA_M = 87;
        //Master 进口面积
        public const int AREA_E = 91;
        //Slave  出口面积
        public const int PF = 92;
        //系统发频
    }
}
