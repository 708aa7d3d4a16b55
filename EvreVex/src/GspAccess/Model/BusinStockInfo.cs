using System;
namespace EvreVex.GspAccess.Model
{
    /// <summary>
    /// BusinStock object.
    /// </summary>
    public class BusinStockInfo
    {
        #region Member Variables

        /// <summary>
        /// String fields start as empty text and numbers as 0, so a fresh record never returns null
        /// for these members.
        /// </summary>
        private string _StockId = "";
        private int _GoodsCode = 0;
        private string _GoodsName = "";
        private string _SpecName = "";
        private string _Units = "";
        private string _BatchNo = "";
        /// <summary>
        /// Date fields have no initializer and read as DateTime.MinValue until set; callers cannot
        /// tell "unset" from a real date.
        /// </summary>
        private DateTime _InDate;
        private DateTime _MakeDate;
        private DateTime _ValidityDate;
        private DateTime _OutDate;
        /// <summary>
        /// Stock is held as whole packs plus loose split units, e.g. 3 packs and 4 loose pieces
        /// when the split ratio is 10 means 34 pieces.
        /// </summary>
        private int _BullQty = 0;
        private int _SplitQty = 0;
        private decimal _LastPrice = 0;
        private decimal _ConstPrice = 0;
        private decimal _Money = 0;
        private int _FactId = 0;
        private string _FactName = "";
        /// <summary>
        /// Staging state: 0 unchanged, 1 added, 2 modified, as the TBState summary states.
        /// </summary>
        private int tbState = 0;

        #endregion

        public BusinStockInfo()
        {
        }

        /// <summary>
        /// 暂存状态　0正常，1新增，2被修改
        /// </summary>
        public int TBState
        {
            get { return tbState; }
            set { tbState = value; }
        }

        /// <summary>
        /// Property for StockId. (not null)
        /// </summary>
        public string StockId
        {
            get { return _StockId; }
            set { _StockId = value; }
        }

        /// <summary>
        /// Property for GoodsCode. (not null)
        /// </summary>
        public int GoodsCode
        {
            get { return _GoodsCode; }
            set { _GoodsCode = value; }
        }

        /// <summary>
        /// Property for GoodsName. (not null)
        /// </summary>
        public string GoodsName
        {
            get { return _GoodsName; }
            set { _GoodsName = value; }
        }

        /// <summary>
        /// Property for SpecName. (not null)
        /// </summary>
        public string SpecName
        {
            get { return _SpecName; }
            set { _SpecName = value; }
        }

        /// <summary>
        /// Property for Units. (not null)
        /// </summary>
        public string Units
        {
            get { return _Units; }
            set { _Units = value; }
        }

        /// <summary>
        /// Property for BatchNo. (not null)
        /// </summary>
        public string BatchNo
        {
            get { return _BatchNo; }
            set { _BatchNo = value; }
        }

        /// <summary>
        /// Property for InDate. (not null)
        /// </summary>
        public DateTime InDate
        {
            get { return _InDate; }
            set { _InDate = value; }
        }

        /// <summary>
        /// Property for OutDate. (not null)
        /// </summary>
        public DateTime OutDate
        {
            get { return _OutDate; }
            set { _OutDate = value; }
        }

        /// <summary>
        /// Property for MakeDate. (not null)
        /// </summary>
        public DateTime MakeDate
        {
            get { return _MakeDate; }
            set { _MakeDate = value; }
        }

        /// <summary>
        /// Property for ValidityDate. (not null)
        /// </summary>
        public DateTime ValidityDate
        {
            get { return _ValidityDate; }
            set { _ValidityDate = value; }
        }

        /// <summary>
        /// Property for BullQty整件数. (not null)
        /// </summary>
        public int BullQty
        {
            get { return _BullQty; }
            set { _BullQty = value; }
        }

        /// <summary>
        /// Property for SplitQty散件数. (not null)
        /// </summary>
        public int SplitQty
        {
            get { return _SplitQty; }
            set { _SplitQty = value; }
        }

        /// <summary>
        /// Property for LastPrice单价. (not null)
        /// </summary>
        public decimal LastPrice
        {
            get { return _LastPrice; }
            set { _LastPrice = value; }
        }

        /// <summary>
        /// Property for ConstPrice历史平均单价. (not null)
        /// </summary>
        public decimal ConstPrice
        {
            get { return _ConstPrice; }
            set { _ConstPrice = value; }
        }

        /// <summary>
        /// Property for Money金额. (not null)
        /// </summary>
        public decimal Amount
        {
            // The property is named Amount but stores the field _Money.
            get { return _Money; }
            set { _Money = value; }
        }

        /// <summary>
        /// Property for FactId.
        /// </summary>
        public int FactId
        {
            get { return _FactId; }
            set { _FactId = value; }
        }

        /// <summary>
        /// Property for FactName.
        /// </summary>
        public string FactName
        {
            get { return _FactName; }
            set { _FactName = value; }
        }

    }
}
