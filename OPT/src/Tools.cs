/*
 * Holds the shared prices, costs, starting cash and stage times, the times counted in OneSecond
 * ticks as PinkMachine does. Everything is read-only except the IsManual and IsPaused flags.
 */
namespace OPT
{
    class Tools
    {
        public static readonly decimal P1Price = 40;//P1可售单价
        public static readonly decimal P2Price = 30;//P2可售单价
        public static readonly decimal PPrice = 60;//P可售单价

        //生产时间数据
        public static readonly int P1Time = 28;//在绿色车间1生产P1需要的时间

        public static readonly int P2Step1Time = 10;
        public static readonly int P2Step2Time = 6;
        public static readonly int P2Step3Time = 12;
        public static readonly int PTime = 25;//在绿色车间2生产P需要的时间

        /// <summary>
        /// PinkMachine ends setup when StartTime equals these values.
        /// </summary>
        public static readonly int PinkP1SetupTime = 240;//开机以最低成本生产P1需要配置的时间
        public static readonly int PinkP2SetupTime = 360;//开机以最低成本生产P2需要配置的时间

        public static readonly int Green1SetupTime = 120;
        public static readonly int Green2SetupTime = 360;
        public static readonly int YellowSetupTime = 180;

        //成本定义数据
        public static readonly decimal Material1 = 10;//原材料1成本
        public static readonly decimal Material2 = 10;//原材料2成本
        public static readonly decimal Salary = 2500;//工资成本
        public static readonly decimal BeginCash = 1500;//初始资金数量

        //刷新状态定义
        public static bool IsManual = false;//是否手动
        /// <summary>
        /// The panels allow clicks only when IsManual is true and IsPaused is false.
        /// </summary>
        public static bool IsPaused = false;//是否暂停
    }
}
