/*
 * Runs the final assembly machine as a lazily created singleton driven by TimeControl's one-second
 * tick. After Start, ticks count up to the setup time and then fire AfterSetup. From then on, each
 * tick either finds an idle Assemble-stage Subassembly plus a P1, starts both and creates a
 * Product, or advances the current pair. When both parts are finished, the Product is finished,
 * Account.SaleP records the sale and AfterProduced fires.
 */
using System;

namespace OPT
{
    /// <summary>
    /// 流程
    /// 时间控制器 ＝》 单例 
    /// 内部有两个测试 一个状态 ， 一个计数器 
    /// 开始后 计数器开始计数 ， 当超过 启动时间时，机器起动，推动事件  
    /// 生产开始 ， 检测p2, p1是否有零件 
    /// 如有， 生产 
    /// 否则等待 
    /// 计数结束 生产结束 ，推动事件
    /// </summary>
    class YellowMachine
    {
        public event EventHandler AfterSetup;
        public event EventHandler AfterProduced;
        public event EventHandler BeginProduce;
        public event EventHandler BeginSetup;

        /// <summary>
        /// Read once when the singleton is built; neither Refresh nor Start reloads it.
        /// </summary>
        private int TimeNeedStart = Tools.YellowSetupTime;
        /// <summary>
        /// -1 means no setup is counting; Start sets it to 0.
        /// </summary>
        private int StartTime = -1;
        private bool IsStarted = false;

        //记录当前的原料，用于观察是否合法
        private Subassembly Product2 = null;
        private Product1 Product1 = null;
        private Product Product = null;

        /// <summary>
        /// 实例
        /// </summary>
        public static YellowMachine Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new YellowMachine();
                return _Instance;
            }
        }
        private static YellowMachine _Instance = null;
        //构造器
        private YellowMachine()
        {
            // Ticks are handled from the first access to Instance onward.
            TimeControl.Instance.OneSecond += new EventHandler(Instance_OneSecond);
        }

        public void Refresh()
        {
            IsStarted = false;
            StartTime = -1;
            Product = null;
            Product1 = null;
            Product2 = null;
        }

        public void Start()
        {
            // Restarts setup even if the machine was running; with a setup time of 3, the third
            // tick after this fires AfterSetup.
            IsStarted = false;
            StartTime = 0;
            if (BeginSetup != null)
                BeginSetup("BeginSetup", null);
        }

        void Instance_OneSecond(object sender, EventArgs e)
        {
            //如果没有开始生产

            if (!IsStarted)//如果没有开始
            {
                //提升启动时间
                if (StartTime == -1)
                {
                    //什么也不做 
                }
                else
                {
                    StartTime++;
                    if (StartTime == TimeNeedStart)//启动时间到
                    {
                        IsStarted = true;
                        StartTime = -1;
                        if (AfterSetup != null)
                            AfterSetup("AfterSetup", null);
                    }

                }
            }
            else//生产已经开始
            {

                //检测是否能够开始生产 外循环
                if (Product2 == null)
                {
                    Product2 = Subassembly.GetStepAssembleP2();//在步骤三完成后即可用
                    if (Product2 == null)
                    {
                        // Product1 and Product2 are kept null together so the next tick searches
                        // for a fresh pair.
                        Product1 = null;
                        return;
                    }//如果没有就等待

                    Product1 = Product1.GetP1();

                    if (Product1 == null)
                    {
                        // The P2 was not started, so it stays idle and is found again on a later
                        // tick.
                        Product2 = null;
                        return;
                    }//没有P1就再等待

                    //开始生产
                    Product2.StartProduce();
                    Product1.StartProduce();
                    Product = new Product();
                    if (BeginProduce != null)
                        BeginProduce("BeginProduce", null);
                }
                // Runs on the same tick production starts, so that tick counts toward each part's
                // time.
                Product2.Move();//在运行时即可推动
                Product1.Move();
                //判断运行结果
                if (Product2.IsFinished && Product1.IsFinished)
                {
                    // Clearing both lets the next tick look for a new pair.
                    Product2 = null;
                    Product1 = null;
                    //加工
                    Product.Finish();
                    Product = null;
                    //销售产品 得到收入，但也要调整计划
                    Account.SaleP();
                    if (AfterProduced != null)
                        AfterProduced("AfterProduced", null);

                }

            }
        }
    }
}
