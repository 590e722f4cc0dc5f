/*
 * Models a P1 item through two stages. Construction puts it at Step1 with P1Time ticks to go, adds
 * it to a static list and charges its material to Account. Move counts down only while
 * IsProcessing is true; at zero, Step1 turns into Assemble with PTime ticks and ProductsNumber
 * rises, and the end of Assemble calls Finish, which removes the item. RemainP1 and GetP1 find
 * items waiting at Assemble and not being processed.
 */
namespace OPT
{
    class Product1 : ProductBase
    {
        private static System.Collections.Generic.List<Product1> Products = new System.Collections.Generic.List<Product1>();
        private static int _ProductsNumber = 0;
        public static int ProductsNumber
        {
            get { return _ProductsNumber; }
            private set { _ProductsNumber = value; }
        }

        //总数归0
        public static void Refresh()
        {
            _ProductsNumber = 0;
            Products.Clear();
        }

        //返回所有没完成的P1
        public static System.Collections.Generic.List<Product1> RemainP1
        {
            get
            {
                System.Collections.Generic.List<Product1> result = new System.Collections.Generic.List<Product1>();
                foreach (var p in Products)
                {
                    // A new list is built on each read, so callers may change Products while
                    // looping over it.
                    if (p.Step == WorkingStep.Assemble && !p.IsProcessing) result.Add(p);
                }
                return result;
            }
        }

        public static Product1 GetP1()
        {
            foreach (var p in Products)
            {
                // Returns the first waiting item in creation order, or null when none waits.
                if (p.Step == WorkingStep.Assemble && !p.IsProcessing) return p;
            }
            return null;
        }

        public Product1()
        {
            this._Step = WorkingStep.Step1;//创建时应该在第一步，生产时间需要28s
            this.NeedTime = Tools.P1Time;
            this.IsProcessing = false;
            Products.Add(this);
            Account.BuyP1Material();
        }

        //当前工序/步骤
        public override WorkingStep Step
        {
            get { return _Step; }
            protected set
            {
                // While processing, changes are ignored; Move therefore clears IsProcessing before
                // it sets the next step.
                if (this.IsProcessing) return;//如果正在生产，工序/步骤不变
                _Step = value;

                // For example, moving to Assemble sets NeedTime to PTime, 25.
                if (this.Step == WorkingStep.Step1) this.NeedTime = Tools.P1Time; else this.NeedTime = Tools.PTime;//剩余生产时间改变
            }
        }

        //生产步骤推进
        public override void Move()
        {
            if (!this.IsProcessing) return;
            // A fresh P1 with NeedTime 28 reaches zero on its 28th Move while processing.
            NeedTime--;
            if (this.NeedTime == 0)//当前工序已经完成
            {
                this.IsProcessing = false;
                switch (this.Step)
                {
                    case WorkingStep.Step1:
                        this.Step = WorkingStep.Assemble;//推进到下一步
                        this.IsProcessing = false;
                        // Counts P1 that finished Step1, not items sold.
                        ProductsNumber++;//P1完成数量+1
                        break;
                    default:
                    //所有工序都已经完成
                    this.Finish();
                    break;
                }
            }
        }

        //P已经完成
        public override void Finish()
        {
            base.Finish();
            Products.Remove(this);
        }
    }
}
