/*
 * Models a part that moves through Step1, Step2 and Step3 to Assemble and then finishes. Each new
 * instance joins the static Products list and charges its material through Account, and Finish
 * removes it. Once StartProduce sets the processing flag, each Move counts NeedTime down; reaching
 * zero clears the flag and advances the step, which reloads NeedTime from Tools. The static
 * finders let callers pick the first idle part at a given step, in creation order.
 */
using System.Collections.Generic;

namespace OPT
{
    /// <summary>
    /// with P1, becomes P, 把P1组装成另一产品P (final product)
    /// 
    /// </summary>
    class Subassembly : ProductBase
    {
        /// <summary>
        /// Counts parts that have reached Assemble; only Refresh resets it, and finishing a part
        /// does not lower it.
        /// </summary>
        public static int ProductsNumber { get { return _ProductsNumber; } private set { _ProductsNumber = value; } }

        public static void Refresh()
        {
            _ProductsNumber = 0;
            Products.Clear();
        }

        public static List<Subassembly> RemainP2 { get { return Products; } }

        public static List<Subassembly> GetP2s()
        {
            List<Subassembly> al = new List<Subassembly>();
            foreach (Subassembly p in Products)
                if (p.Step == WorkingStep.Assemble && !p.IsProcessing)
                    al.Add(p);
            return al;
        }

        #region step checker
        /// <summary>
        /// Counts registered parts whose step is Step2, busy or idle.
        /// </summary>
        public static int GetStep1Count()
        {
            int i = 0;
            foreach (Subassembly p2s in Products)
                if (p2s.Step == WorkingStep.Step2)
                    i++;

            return i;

        }
        public static int GetStep2Count()
        {
            int i = 0;
            foreach (Subassembly p2s in Products)
                if (p2s.Step == WorkingStep.Step3)
                    i++;

            return i;

        }
        #endregion



        /// <summary>
        /// Returns null when no idle part is at Step2; a part already processing is skipped, so it
        /// is not handed out again.
        /// </summary>
        public static Subassembly GetStep2P2()
        {
            foreach (Subassembly p2 in Products)
                if (p2.Step == WorkingStep.Step2 && !p2.IsProcessing)
                    return p2;
            return null;
        }

        public static Subassembly GetStep3P2()
        {
            foreach (Subassembly p2 in Products)
                if (p2.Step == WorkingStep.Step3 && !p2.IsProcessing)
                    return p2;
            return null;
        }

        public static Subassembly GetStepAssembleP2()
        {
            foreach (Subassembly p2 in Products)
                if (p2.Step == WorkingStep.Assemble && !p2.IsProcessing)
                    return p2;
            return null;
        }

        private static List<Subassembly> Products = new List<Subassembly>();
        private static int _ProductsNumber = 0;

        /// <summary>
        /// 构造器
        /// </summary>
        public Subassembly()
        {
            // Sets _Step directly rather than through Step, so NeedTime is loaded here.
            _Step = WorkingStep.Step1;
            NeedTime = Tools.P2Step1Time;
            IsProcessing = false;
            Products.Add(this);
            //扣钱
            Account.BuyP2Material();

        }

        /// <summary>
        /// 工序
        /// </summary>
        public override WorkingStep Step
        {
            get
            {
                return _Step;
            }
            protected set
            {

                // Changes are ignored while processing, which is why Move clears IsProcessing
                // before assigning Step.
                if (IsProcessing)
                    return;
                _Step = value;
                switch (Step)
                {
                    case WorkingStep.Step1: NeedTime = Tools.P2Step1Time; break;
                    case WorkingStep.Step2: NeedTime = Tools.P2Step2Time; break;
                    case WorkingStep.Step3: NeedTime = Tools.P2Step3Time; break;
                    // Assemble falls here, which gives the final assembly PTime ticks.
                    default: NeedTime = Tools.PTime; break;
                }
            }
        }

        /// <summary>
        /// 移动
        /// </summary>
        public override void Move()
        {
            if (!IsProcessing)
                return;
            NeedTime--;
            // With P2Step1Time at 10, the step ends on the tenth Move after processing starts; a
            // NeedTime of 0 or less would never reach 0 again.
            if (NeedTime == 0)
            {
                // Must come before the Step assignment: with IsProcessing still true, the setter
                // would ignore it, leaving the step unchanged and NeedTime at 0, and later moves
                // would count below zero.
                IsProcessing = false;
                switch (Step)
                {
                    case WorkingStep.Step1: Step = WorkingStep.Step2; break;
                    case WorkingStep.Step2: Step = WorkingStep.Step3; break;
                    case WorkingStep.Step3: Step = WorkingStep.Assemble; ProductsNumber++; break;
                    // Only Assemble reaches here; after its PTime countdown the part finishes and
                    // leaves the registry.
                    default: Finish(); break;
                }
            }
        }

        public override void Finish()
        {
            base.Finish();
            Products.Remove(this);
        }
    }
}
