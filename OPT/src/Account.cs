/*
 * Holds the simulation's shared static ledger: cash, booked raw material counts, sale counts and
 * total salary paid. Machines, products and the clock call its buy, sale and pay methods as work
 * goes on, so every change to Money passes through here. Refresh puts every field back to the same
 * values the initializers give.
 */
namespace OPT
{
    class Account
    {
        public static void Refresh()
        {
            // These values must match the field initializers, or a second run would start from
            // different stock or cash than the first.
            _BookMaterial1 = 10000;
            _BookMaterial2 = 10000;
            _Money = Tools.BeginCash;
            _SaledP1 = 0;
            _SaledP2 = 0;
            _SaledP = 0;
            _PaidSalary = 0m;
        }

        private static decimal _PaidSalary = 0m;


        public static decimal PaidSalary { get { return _PaidSalary; } }
        private static int _BookMaterial1 = 10000;//账目原材料1
        public static int BookMaterial1 { get { return _BookMaterial1; } set { _BookMaterial1 = value; } }

        private static int _BookMaterial2 = 10000;//账目原材料2
        public static int BookMaterial2 { get { return _BookMaterial2; } set { _BookMaterial2 = value; } }

        private static decimal _Money = Tools.BeginCash;//账户余额
        public static decimal Money { get { return _Money; } }

        private static int _SaledP1 = 0;//已售出的P1数量
        public static int SaledP1 { get { return _SaledP1; } }

        private static int _SaledP2 = 0;//已售出的P2数量
        public static int SaledP2 { get { return _SaledP2; } }

        private static int _SaledP = 0;//已售出的最终成品P的数量
        public static int SaledP { get { return _SaledP; } }

        public static void PaySalary()//支付工资
        {
            _Money -= Tools.Salary;
            // PaidSalary only grows until Refresh, so it is the running total of every PaySalary
            // call.
            _PaidSalary += Tools.Salary;
        }

        public static void SaleP()//售出P，进账
        {
            _SaledP++;
            _Money += Tools.PPrice;
        }

        public static void BuyP1Material()//购买P1的原材料
        {
            _Money -= Tools.Material1;
        }

        public static void BuyP2Material()//购买P2的原材料
        {
            _Money -= Tools.Material2;
        }

        public static void SaleP1s()//出售所有按时完工的P1
        {
            // RemainP1 returns a newly built list, so Finish removing each item from Product1's
            // own list does not disturb this loop.
            var p1s = Product1.RemainP1;
            if (p1s.Count > 0)
                foreach (var p1 in p1s)
                {
                    // The check comes before the increment, so with 3 finished P the loop sells
                    // while _SaledP1 is 0 to 3 and returns when it reaches 4, letting at most
                    // ProductsNumber + 1 P1 be sold.
                    if (_SaledP1 > Product.ProductsNumber) return;
                    p1.Finish();
                    _SaledP1++;
                    _Money += Tools.P1Price;
                }
        }

        public static void SaleP2s()//出售所有按时完工的P2
        {
            // P2 sales follow the same pattern and the same cap as P1, each sale paying P2Price.
            var p2s = Subassembly.GetP2s();

            if (p2s.Count > 0)
                foreach (var p2 in p2s)
                {
                    if (_SaledP2 > Product.ProductsNumber) return;
                    p2.Finish();
                    _SaledP2++;
                    _Money += Tools.P2Price;
                }
        }
    }
}
