/*
 * Simulates the pink workshop, which runs one product type at a time, as a singleton driven by
 * TimeControl's OneSecond tick. StartP1 or StartP2 begins a setup; each tick counts StartTime up
 * until it equals that type's setup time, which starts the machine. Once started, each tick either
 * begins one new item, when none is in progress and the conditions allow, or advances the current
 * item, raising Begin and After events that the panels turn into images. Refresh returns it to an
 * unstarted P1 state with no item in progress.
 */
using System;

namespace OPT
{
    class PinkMachine
    {
        private static PinkMachine _Instance = null;
        public static PinkMachine Instance
        {
            // Created on first access, which is also when the machine joins the clock.
            get { if (_Instance == null) _Instance = new PinkMachine(); return _Instance; }
        }

        private PinkMachine()
        {
            // Without this subscription no setup or production would ever advance.
            TimeControl.Instance.OneSecond += new EventHandler(Instance_OneSecond);
        }

        private int _ProducedP1 = 0;
        public int ProducedP1 { get { return _ProducedP1; } }//已生产的P1数量

        private int _ProducedP2 = 0;
        public int ProducedP2 { get { return _ProducedP2; } }//已生产的P2数量


        private int TimeNeedStartP1 = Tools.PinkP1SetupTime;//开机设置P1至少需要的时间
        private int TimeNeedStartP2 = Tools.PinkP2SetupTime;//开机设置P2至少需要的时间
        /// <summary>
        /// For example, StartP1 sets 0, ticks bring it to 240, setup ends and it goes back to -1.
        /// </summary>
        private int StartTime = -1;//设置已经开始了多长时间，初始时设-1代表尚未设置，大于等于0代表已设置


        private bool IsStarted = false;//是否启动，默认为false

        private string _ProductType = "P1";//粉色车间一次只能生产一种类型的产品，默认前期生成P1。

        public string ProductType
        {
            get { return _ProductType; }
            private set { _ProductType = value; }
        }

        //数据数值归0
        public void Refresh()
        {
            IsStarted = false;
            _ProducedP1 = 0;
            _ProducedP2 = 0;
            StartTime = -1;
            ProductType = "P1";
            Product1 = null;
            Product2 = null;
        }

        //以最低时间成本开始生产P1
        public void StartP1()
        {
            // Product1 and Product2 are not cleared, so an item in progress resumes after the
            // machine is started again with the same type.
            IsStarted = false;//不可生产
            _ProducedP1 = 0;//P1计数归0
            StartTime = 0;//开始设置
            ProductType = "P1";
            if (BeginP1Setup != null) BeginP1Setup("BeginP1Setup", null);
        }

        //以最低时间成本开始生产P2
        public void StartP2()
        {
            IsStarted = false;//不可生产
            _ProducedP2 = 0;//P2计数归0
            StartTime = 0;//开始设置
            ProductType = "P2";
            if (BeginP2Setup != null) BeginP2Setup("BeginP2Setup", null);
        }

        //粉色车间P1设置完成
        public event EventHandler AfterP1Setup;

        //粉色车间P2设置完成
        public event EventHandler AfterP2Setup;

        //粉色车间生产完成一个P1
        public event EventHandler AfterP1Produced;

        //粉色车间生产完成一个P2
        public event EventHandler AfterP2Produced;

        //粉色车间开始生产P1
        public event EventHandler BeginP1Produce;

        //粉色车间开始生产P2
        public event EventHandler BeginP2Produce;

        //粉色车间开始P1设置
        public event EventHandler BeginP1Setup;

        //粉色车间开始P2设置
        public event EventHandler BeginP2Setup;

        void Instance_OneSecond(object sender, EventArgs e)
        {
            if (!IsStarted)
            {
                if (StartTime != -1)//正在为生产设置机器
                {
                    // Counted before the comparison, so the Nth tick after Start gives StartTime
                    // N.
                    StartTime++;
                    if (ProductType == "P1")
                    {
                        // With PinkP1SetupTime 240, the 240th tick after StartP1 raises
                        // AfterP1Setup.
                        if (StartTime == TimeNeedStartP1)//完成粉色车间的P1设置
                        {
                            IsStarted = true;
                            StartTime = -1;
                            if (AfterP1Setup != null) AfterP1Setup("AfterP1Setup", null);
                        }
                    }
                    else//设置P2
                    {
                        if (StartTime == TimeNeedStartP2)//完成粉色车间的P2设置
                        {
                            IsStarted = true;
                            StartTime = -1;
                            if (AfterP2Setup != null) AfterP2Setup("AfterP2Setup", null);
                        }
                    }
                }
                // Returns even on the tick that ends setup, so the first item starts on the
                // following tick.
                return;
            }
            //粉色车间已开机
            //产品和产品类型类似单例模式
            if (ProductType == "P1")
            {
                if (Product1 == null)//有启动生产的条件但没有开始
                {
                    // A new P1 needs cash above the cost of its material, booked material, and more
                    // time left than one P1 takes, so it can finish before the clock ends.
                    if (Account.Money > Tools.Material1 && Account.BookMaterial1 > 0 && TimeControl.Instance.TimeRemain() > Tools.P1Time)
                    {
                        // The Product1 constructor already registers the item and deducts
                        // Material1 from Money.
                        Product1 = new Product1();
                        this.Product1.StartProduce();
                        // Booked material is tracked apart from cash and falls by one for each P1
                        // started.
                        Account.BookMaterial1--;
                        if (this.BeginP1Produce != null) BeginP1Produce("BeginP1Produce", null);
                    }
                }
                // No item started and none in progress, so this tick does nothing more.
                if (Product1 == null) return;

                //有正在生产的产品
                this.Product1.Move();
                // Product1.Move sets Assemble when its Step1 time runs out; the item then stays in
                // Product1's list, and the machine is freed for the next one.
                if (Product1.Step == WorkingStep.Assemble)//有一个P1已经完成
                {
                    Product1 = null;
                    this._ProducedP1++;
                    if (AfterP1Produced != null) AfterP1Produced("AfterP1Produced", null);
                }
            }
            else
            {
                if (Product2 == null)//有启动生产的条件但没有开始
                {
                    // P2 work takes an existing item from Subassembly rather than creating one; a
                    // null result ends the tick idle.
                    Product2 = Subassembly.GetStep2P2();
                    if (Product2 == null) return;

                    this.Product2.StartProduce();
                    if (this.BeginP2Produce != null) BeginP2Produce("BeginP2Produce", null);
                }

                //有正在生产的产品
                this.Product2.Move();
                // The item leaves this machine once Move brings it to Step3.
                if (Product2.Step == WorkingStep.Step3)//有一个P2已经完成
                {
                    Product2 = null;
                    this._ProducedP2++;
                    if (AfterP2Produced != null) AfterP2Produced("AfterP2Produced", null);
                }
            }
        }

        /// <summary>
        /// At most one item of each type is in progress; null means none.
        /// </summary>
        private Product1 Product1 = null;
        private Subassembly Product2 = null;
    }
}
