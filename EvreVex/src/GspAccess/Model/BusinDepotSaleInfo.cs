/*
 * Plain data holder for one sale line: each property reads and writes its own backing field, with
 * no checks and no derived values. String fields start as empty strings and numbers as zero, so a
 * new instance never returns null until a caller sets one.
 */
namespace EvreVex.GspAccess.Model
{
    public class BusinDepotSaleInfo
    {
        private string _Id = "";
        private string _CillCode = "";
        private int _ItemId;
        private string _StockId = "";
        private int _Qty;
        private string _Units = "";
        private decimal _CostPrice;
        /// <summary>
        /// Stored as given; nothing here computes it from Qty and CostPrice, and Amount is likewise
        /// not derived from SalePrice.
        /// </summary>
        private decimal _CostAmount;
        private decimal _SalePrice;
        private decimal _Amount;
        /// <summary>
        /// This is an int, not a bool, and this class puts no limit on its values.
        /// </summary>
        private int _IsSplit;
        private string _Remark = "";
        /// <summary>
        /// Shares its name with the DZJGM VARCHAR(36) column that DDLTable.AlterVer1 adds to
        /// BUSIN_DEPOT_SALE; no length is enforced here.
        /// </summary>
        private string _Dzjgm = "";

        public BusinDepotSaleInfo()
        {
        }

        public string ID
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string CillCode
        {
            get { return _CillCode; }
            set { _CillCode = value; }
        }

        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }

        public string StockId
        {
            get { return _StockId; }
            set { _StockId = value; }
        }

        public int Qty
        {
            get { return _Qty; }
            set { _Qty = value; }
        }

        public string Units
        {
            get { return _Units; }
            set { _Units = value; }
        }

        public decimal CostPrice
        {
            get { return _CostPrice; }
            set { _CostPrice = value; }
        }

        public decimal CostAmount
        {
            get { return _CostAmount; }
            set { _CostAmount = value; }
        }

        public decimal SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        public decimal Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        public int IsSplit
        {
            get { return _IsSplit; }
            set { _IsSplit = value; }
        }

        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }

        public string Dzjgm
        {
            get
            {
                return _Dzjgm;
            }

            set
            {
                _Dzjgm = value;
            }
        }
    }
}
