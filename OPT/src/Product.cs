/*
 * Counts finished P products. Each new instance joins a static list, and Finish removes it and
 * raises ProductsNumber, which Account uses to cap P1 and P2 sales.
 */
namespace OPT
{
    class Product : ProductBase
    {
        private static System.Collections.Generic.List<Product> Products = new System.Collections.Generic.List<Product>();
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

        /// <summary>
        /// Instances created but not yet finished.
        /// </summary>
        public static int RemainP { get { return Products.Count; } }

        public Product()
        {
            Products.Add(this);
        }

        //最终成品已经完成
        public override void Finish()
        {
            base.Finish();
            Products.Remove(this);
            ProductsNumber++;
        }
    }
}
