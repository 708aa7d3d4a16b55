using System;

namespace EvreVex.GspAccess.Model
{
	/// <summary>
	/// BusinDepotGoods object.
	/// </summary>
    public class BusinDepotGoodsInfo
    {
        #region Member Variables

        /// <summary>
        /// Strings default to empty text and numbers to 0; a line created here has no receipt until
        /// BillCode is set.
        /// </summary>
        private string _Id = "";
        private string _AcceptVerdict = "";
        private string _ExamName = "";
        private string _AcceptId = "";
        /// <summary>
        /// BillCode is the field that ties this line to the BillCode of its receipt.
        /// </summary>
        private string _BillCode = "";
        private int _ItemId = 0;
        private int _GoodsCode = 0;
        private string _GoodsName = "";
        private string _SpecName = "";
        private string _Units = "";
        private string _BatchNo = "";
        /// <summary>
        /// MakeDate and ValidityDate read as DateTime.MinValue until set.
        /// </summary>
        private DateTime _MakeDate;
        private DateTime _ValidityDate;
        private decimal _Price = 0;
        /// <summary>
        /// Qty is a single integer count with no split into whole packs and loose pieces.
        /// </summary>
        private int _Qty = 0;
        /// <summary>
        /// Price, Qty and Amount are stored separately; nothing here keeps Amount equal to Price
        /// times Qty, e.g. 2.50 times 4 is not computed as 10.00.
        /// </summary>
        private decimal _Money = 0;
        private string _StockId = "";
        private int _FactoryId = 0;
        private string _FactoryName = "";
        private string _BuyerName = "";
        private string _AcceptName = "";
        private string _Quality = "";
        private string _Dzjgm = "";

        #endregion

        public BusinDepotGoodsInfo()
        {
        }

        /// <summary>
        /// Property for ID. (not null)
        /// </summary>
        public string ID
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Property for AcceptVerdict. (not null)
        /// </summary>
        public string AcceptVerdict
        {
            get { return _AcceptVerdict; }
            set { _AcceptVerdict = value; }
        }

        /// <summary>
        /// Property for ExamName.
        /// </summary>
        public string ExamName
        {
            get { return _ExamName; }
            set { _ExamName = value; }
        }

        /// <summary>
        /// Property for AcceptId.
        /// </summary>
        public string AcceptId
        {
            get { return _AcceptId; }
            set { _AcceptId = value; }
        }

        /// <summary>
        /// Property for BillCode. (not null)
        /// </summary>
        public string BillCode
        {
            get { return _BillCode; }
            set { _BillCode = value; }
        }

        /// <summary>
        /// Property for ItemId. (not null)
        /// </summary>
        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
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
        /// Property for GoodsName.
        /// </summary>
        public string GoodsName
        {
            get { return _GoodsName; }
            set { _GoodsName = value; }
        }

        /// <summary>
        /// Property for SpecName.
        /// </summary>
        public string SpecName
        {
            get { return _SpecName; }
            set { _SpecName = value; }
        }

        /// <summary>
        /// Property for Units.
        /// </summary>
        public string Units
        {
            get { return _Units; }
            set { _Units = value; }
        }

        /// <summary>
        /// Property for BatchNo.
        /// </summary>
        public string BatchNo
        {
            get { return _BatchNo; }
            set { _BatchNo = value; }
        }

        /// <summary>
        /// Property for MakeDate.
        /// </summary>
        public DateTime MakeDate
        {
            get { return _MakeDate; }
            set { _MakeDate = value; }
        }

        /// <summary>
        /// Property for ValidityDate.
        /// </summary>
        public DateTime ValidityDate
        {
            get { return _ValidityDate; }
            set { _ValidityDate = value; }
        }

        /// <summary>
        /// Property for Price.
        /// </summary>
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        /// <summary>
        /// Property for Qty.
        /// </summary>
        public int Qty
        {
            get { return _Qty; }
            set { _Qty = value; }
        }

        /// <summary>
        /// Property for Money.
        /// </summary>
        public decimal Amount
        {
            // The property is named Amount but stores the field _Money.
            get { return _Money; }
            set { _Money = value; }
        }

        /// <summary>
        /// Property for StockId.
        /// </summary>
        public string StockId
        {
            get { return _StockId; }
            set { _StockId = value; }
        }

        /// <summary>
        /// Property for FactoryId.
        /// </summary>
        public int FactoryId
        {
            get { return _FactoryId; }
            set { _FactoryId = value; }
        }

        /// <summary>
        /// Property for FactoryName.
        /// </summary>
        public string FactoryName
        {
            get { return _FactoryName; }
            set { _FactoryName = value; }
        }

        /// <summary>
        /// Property for BuyerName.
        /// </summary>
        public string BuyerName
        {
            get { return _BuyerName; }
            set { _BuyerName = value; }
        }

        /// <summary>
        /// Property for AcceptName.
        /// </summary>
        public string AcceptName
        {
            get { return _AcceptName; }
            set { _AcceptName = value; }
        }

        /// <summary>
        /// Property for Quality.
        /// </summary>
        public string Quality
        {
            get { return _Quality; }
            set { _Quality = value; }
        }

        /// <summary>
        /// Property for Dzjgm.
        /// </summary>
        public string Dzjgm
        {
            get { return _Dzjgm; }
            set { _Dzjgm = value; }
        }
 
    }
}
