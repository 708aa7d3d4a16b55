/*
 * Holds one goods-code record as get/set properties over private fields: numeric fields for codes,
 * prices and limits, and strings for names, units and codes. Numeric fields are grouped at the
 * top, and string fields sit beside their property. Every property simply stores and returns its
 * field. Strings start empty and numbers at zero, and no setter validates anything, so relations
 * such as minimum against maximum stock are not enforced here.
 */
using System;
using System.Data.OleDb;
namespace EvreVex.GspAccess.Model
{
    /// <summary>
    /// Info_Goods_Seting:商品代码表,主要存放商品代码及常用数据,不允许重复(实体类)
    /// </summary>
    [Serializable]
    public class InfoGoodsSetingInfo
    {
        public InfoGoodsSetingInfo()
        { }

        #region Model

        /// <summary>
        /// GoodsCode defaults to 0. Stock.GetStockQuery treats a goods code of 0 as no filter, so 0
        /// cannot select a single item there.
        /// </summary>
        private int _GoodsCode;
        /// <summary>
        /// Scale is an int, so fractional ratios cannot be stored, and a new record starts at 0.
        /// </summary>
        private int _Scale;
        /// <summary>
        /// The six price fields are independent decimals; none is checked against another, so
        /// MinPrice may exceed RetailPrice if set that way.
        /// </summary>
        private decimal _RetailPrice;
        private decimal _MinPrice;
        private decimal _SplitPrice;
        private decimal _CostPrice;
        private decimal _LastPrice;
        private decimal _DeliverPrice;
        /// <summary>
        /// The store and stock limits are ints defaulting to 0, and MinStore, MaxStore, MinStock
        /// and MaxStock are never compared with each other.
        /// </summary>
        private int _MinStore;
        private int _PackNumber;
        private int _MaxStock;
        private int _MinStock;
        private int _MaxStore;
        /// <summary>
        /// IsMsg is an int flag rather than a bool, so any integer is accepted.
        /// </summary>
        private int _IsMsg;
        private int _MastClass;
        private int _FuncClass;
        /// <summary>
        /// FactId is paired with a FactName string, while MastClass, FuncClass and ShapeId are bare
        /// ids with no name text in this class.
        /// </summary>
        private int _FactId;
        private int _ShapeId;
        //商品产地
        public string FactArea
        {
            get { return _FactArea; }
            set { _FactArea = value; }
        }
        /// <summary>
        /// The field is declared after its property; placement does not matter, because field
        /// initializers run before the constructor body.
        /// </summary>
        private string _FactArea = "";
        /// <summary>
        /// 商品代码(不能重复)
        /// </summary>
        public int GoodsCode
        {
            set { _GoodsCode = value; }
            get { return _GoodsCode; }
        }

        /// <summary>
        /// 规格参数
        /// </summary>
        public string Spec
        {
            set { _Spec = value; }
            get { return _Spec; }
        }
        private string _Spec = "";
        /// <summary>
        /// 正排单位
        /// </summary>
        public string FullUnit
        {
            set { _FullUnit = value; }
            get { return _FullUnit; }
        }
        private string _FullUnit = "";
        /// <summary>
        /// 少排单位
        /// </summary>
        public string SplitUnit
        {
            set { _SplitUnit = value; }
            get { return _SplitUnit; }
        }
        private string _SplitUnit = "";
        /// <summary>
        /// 正少排比例
        /// </summary>
        public int Scale
        {
            set { _Scale = value; }
            get { return _Scale; }
        }
        /// <summary>
        /// 零售价格
        /// </summary>
        public decimal RetailPrice
        {
            set { _RetailPrice = value; }
            get { return _RetailPrice; }
        }
        /// <summary>
        /// 最低售价
        /// </summary>
        public decimal MinPrice
        {
            set { _MinPrice = value; }
            get { return _MinPrice; }
        }
        /// <summary>
        /// 少件售价
        /// </summary>
        public decimal SplitPrice
        {
            set { _SplitPrice = value; }
            get { return _SplitPrice; }
        }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal CostPrice
        {
            set { _CostPrice = value; }
            get { return _CostPrice; }
        }
        /// <summary>
        /// 上次进价
        /// </summary>
        public decimal LastPrice
        {
            set { _LastPrice = value; }
            get { return _LastPrice; }
        }
        /// <summary>
        /// 配送价格
        /// </summary>
        public decimal DeliverPrice
        {
            set { _DeliverPrice = value; }
            get { return _DeliverPrice; }
        }
        /// <summary>
        /// 最低库存量
        /// </summary>
        public int MinStore
        {
            set { _MinStore = value; }
            get { return _MinStore; }
        }
        public int PackNumber
        {
            set { _PackNumber = value; }
            get { return _PackNumber; }
        }
        /// <summary>
        /// 最高资金存量
        /// </summary>
        public int MaxStock
        {
            set { _MaxStock = value; }
            get { return _MaxStock; }
        }
        /// <summary>
        /// 最低资金存量
        /// </summary>
        public int MinStock
        {
            set { _MinStock = value; }
            get { return _MinStock; }
        }
        /// <summary>
        /// 最高库存量
        /// </summary>
        public int MaxStore
        {
            set { _MaxStore = value; }
            get { return _MaxStore; }
        }
        /// <summary>
        /// 整件单位
        /// </summary>
        public string PackUnit
        {
            set { _PackUnit = value; }
            get { return _PackUnit; }
        }
        private string _PackUnit = "";
        /// <summary>
        /// 三级库位
        /// </summary>
        public string DepotCode
        {
            set { _DepotCode = value; }
            get { return _DepotCode; }
        }
        private string _DepotCode = "";
        /// <summary>
        /// 短信标识
        /// </summary>
        public int IsMsg
        {
            set { _IsMsg = value; }
            get { return _IsMsg; }
        }
        /// <summary>
        /// GoodsName starts empty, so a record without a name reads as "" rather than null.
        /// </summary>
        private string _GoodsName = "";
        /// <summary>
        /// 商品名称
        /// </summary>
        public string GoodsName
        {
            set { _GoodsName = value; }
            get { return _GoodsName; }
        }
        private string _InputCode = "";
        public string InputCode
        {
            set { _InputCode = value; }
            get { return _InputCode; }
        }
        private string _PhamName = "";
        public string PhamName
        {
            set { _PhamName = value; }
            get { return _PhamName; }
        }
        private string _PhamInput = "";
        public string PhamInput
        {
            set { _PhamInput = value; }
            get { return _PhamInput; }
        }
        /// <summary>
        /// 药品分类1
        /// </summary>
        public int MastClass
        {
            get { return _MastClass; }
            set { _MastClass = value; }
        }
        /// <summary>
        /// 药品分类2
        /// </summary>
        public int FuncClass
        {
            get { return _FuncClass; }
            set { _FuncClass = value; }
        }
        /// <summary>
        /// 生产厂家
        /// </summary>
        public int FactId
        {
            get { return _FactId; }
            set { _FactId = value; }
        }
        private string _FactName = "";
        /// <summary>
        /// 生产厂家名称
        /// </summary>
        public string FactName
        {
            get { return _FactName; }
            set { _FactName = value; }
        }
        /// <summary>
        /// Stock.GetStockQuery matches a same-named column, info_goods_seting.pass_no, with a
        /// contains search on this value.
        /// </summary>
        private string _PassNo = "";
        /// <summary>
        /// 批准文号
        /// </summary>
        public string PassNo
        {
            get { return _PassNo; }
            set { _PassNo = value; }
        }
        /// <summary>
        /// The barcode is a string, so leading zeros and non-digit characters are kept as given.
        /// </summary>
        private string _Tiaoma = "";
        /// <summary>
        /// 条码
        /// </summary>
        public string Tiaoma
        {
            get { return _Tiaoma; }
            set { _Tiaoma = value; }
        }
        /// <summary>
        /// 剂型
        /// </summary>
        public int ShapeId
        {
            get { return _ShapeId; }
            set { _ShapeId = value; }
        }
        #endregion Model

    }
}
