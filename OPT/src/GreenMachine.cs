/*
 * Runs the green machine as a per-second state machine driven by the TimeControl singleton's
 * OneSecond event. StartStep1 or StartStep3 chooses the step and begins a setup countdown; once it
 * reaches that step's setup time the machine counts as started, and each later tick advances at
 * most one subassembly. Step1 makes new parts from booked material; Step3 takes waiting parts from
 * Subassembly.GetStep3P2. Each phase change raises an event whose sender is its own name as a
 * string and whose args are null.
 */
using System;

namespace OPT
{
    internal class GreenMachine
    {
        private static GreenMachine _Instance = null;
        /// <summary>
        /// Created on first access; creating it attaches the OneSecond handler, so the machine gets
        /// no ticks until something reads Instance.
        /// </summary>
        public static GreenMachine Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new GreenMachine();
                return _Instance;
            }
        }

        private GreenMachine()
        {
            //事件订阅
            TimeControl.Instance.OneSecond += new EventHandler(Instance_OneSecond);
        }

        #region 成员变量

        /// <summary>
        /// 已生产齿轮数
        /// </summary>
        private int _ProducedP2 = 0;
        /// <summary>
        /// 启动第一道工序所需时间
        /// </summary>
        private int TimeNeedStartStep1 = Tools.Green1SetupTime;
        /// <summary>
        /// 启动第三道工序所需时间
        /// </summary>
        private int TimeNeedStartStep3 = Tools.Green2SetupTime;
        /// <summary>
        /// 启动所需时间，秒
        /// </summary>
        private int StartTime = -1;
        /// <summary>
        /// 当前是否已经启动
        /// </summary>
        private bool IsStarted = false;
        /// <summary>
        /// 绿色机器当前的工序
        /// </summary>
        private string _ProductStep = "Step1";
        /// <summary>
        /// 当前正在牛产的齿轮
        /// </summary>
        private Subassembly Product21 = null;
        /// <summary>
        /// 当前正在生产的齿轮
        /// </summary>
        private Subassembly Product23 = null;

        #endregion

        /// <summary>
        /// 已生产P2数量
        /// </summary>
        public int ProducedP2
        { get { return _ProducedP2; } }

        /// <summary>
        /// 绿色机器的工序
        /// </summary>
        public String ProductStep
        {
            get { return _ProductStep; }
            private set { _ProductStep = value; }
        }

        /// <summary>
        /// 重置生产线
        /// </summary>
        public void Refresh()
        {
            // StartTime -1 makes every later tick return at once, so the machine stays idle until
            // StartStep1 or StartStep3.
            IsStarted = false;
            _ProducedP2 = 0;
            StartTime = -1;
            ProductStep = "Step1";
            Product21 = null;
            Product23 = null;
        }

        /// <summary>
        /// 启动绿色机器第一道工序
        /// </summary>
        public void StartStep1()
        {
            IsStarted = false;
            _ProducedP2 = 0;
            // StartTime 0 begins the setup countdown; the produced count is cleared as well.
            StartTime = 0;
            ProductStep = "Step1";
            if (BeginStep1Setup != null)
                BeginStep1Setup("BeginStep1Setup",null);
        }

        /// <summary>
        /// 启动生产线3
        /// </summary>
        public void StartStep3()
        {
            IsStarted = false;
            _ProducedP2 = 0;
            StartTime = 0;
            // Any value other than "Step1" sends ticks down the Step3 branches.
            ProductStep = "Step3";
            if (BeginStep3Setup != null)
                BeginStep3Setup("BeginStep3Setup",null);
        }


        #region 事件

        /// <summary>
        /// 绿色机器的STEP1设置完成后发生
        /// </summary>
        public event EventHandler AfterStep1Setup;
        /// <summary>
        /// 绿色机器的STEP3设置完成后发生
        /// </summary>
        public event EventHandler AfterStep3Setup;
        /// <summary>
        /// 绿色机器STEP1完成后发生
        /// </summary>
        public event EventHandler AfterStep1Produced;
        /// <summary>
        /// 绿色机器STEP3完成后发生
        /// </summary>
        public event EventHandler AfterStep3Produced;
        /// <summary>
        /// 绿色机器STEP1开始发生
        /// </summary>
        public event EventHandler BeginStep1Produce;
        /// <summary>
        /// 绿色机器STEP3开始发生
        /// </summary>
        public event EventHandler BeginStep3Produce;
        /// <summary>
        /// 绿色机器STEP1设置开始发生
        /// </summary>
        public event EventHandler BeginStep1Setup;
        /// <summary>
        /// 绿色机器STEP3设置开始发生
        /// </summary>
        public event EventHandler BeginStep3Setup;

        #endregion

        #region 事件触发器

        private void Instance_OneSecond(object sender, EventArgs e)
        {
            #region 机器启动流程
            if (!IsStarted)
            {
                // -1 means idle: neither started nor setting up.
                if (StartTime == -1)
                    return;
                // Counted before the compare, so with a setup time of 3 the ticks give 1, 2, 3 and
                // the third one starts the machine; the counter then returns to -1.
                StartTime++;
                if (ProductStep == "Step1")
                {
                    // TimeNeedStartStep1 was copied from Tools when the singleton was built.
                    if (StartTime == TimeNeedStartStep1)
                    {
                        IsStarted = true;
                        StartTime = -1;
                        if (AfterStep1Setup != null)
                            AfterStep1Setup("AfterStep1Setup",null);
                    }
                }
                else
                {
                    if (StartTime == TimeNeedStartStep3)
                    {
                        IsStarted = true;
                        StartTime = -1;
                        if (AfterStep3Setup != null)
                            AfterStep3Setup("AfterStep3Setup",null);
                    }
                }
                // The tick that finishes setup produces nothing.
                return;
            }
            #endregion

            if (ProductStep == "Step1")
            {
                // A new part starts only when none is in work, money is positive, a booked
                // material is left and more time remains than one Step1 run takes.
                if (Product21 == null
                    && Account.Money > 0
                    && Account.BookMaterial2 > 0
                    && TimeControl.Instance.TimeRemain() > Tools.P2Step1Time)
                {
                    Product21 = new Subassembly();
                    Product21.StartProduce();
                    Account.BookMaterial2--;
                    if (BeginStep1Produce != null)
                        BeginStep1Produce("BeginStep1Produce",null);
                }
                if (Product21 == null)
                    return;
                // A part started on this tick is also moved on this tick.
                Product21.Move();
                // Reaching Step2 ends this machine's share of the part; it is counted and the slot
                // freed for the next tick.
                if (Product21.Step == WorkingStep.Step2)
                {
                    Product21 = null;
                    _ProducedP2++;
                    if (AfterStep1Produced != null)
                        AfterStep1Produced("AfterStep1Produced", null);
                }
            }
            else
            {
                if (Product23 == null)
                {
                    // With nothing waiting, the tick ends and the next tick asks again.
                    Product23 = Subassembly.GetStep3P2();
                    if (Product23 == null)
                        return;
                    Product23.StartProduce();
                    if (BeginStep3Produce != null)
                        BeginStep3Produce("BeginStep3Produce", null);
                }
                Product23.Move();
                // Reaching Assemble finishes Step3; the count is the number of parts finished in
                // the current step since the last start.
                if (Product23.Step == WorkingStep.Assemble)
                {
                    Product23 = null;
                    _ProducedP2++;
                    if (AfterStep3Produced != null)
                        AfterStep3Produced("AfterStep3Produced", null);
                }
            }
        }

        #endregion



    }
}
