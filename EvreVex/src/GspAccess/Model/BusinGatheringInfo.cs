/*
 * Carries the values of one settlement entry as settable properties with no checks. String fields
 * start empty and numeric ones at zero.
 */
using System;
using System.Data.OleDb;
namespace EvreVex.GspAccess.Model
{
    /// <summary>
    /// BUSIN_GATHERING model
    /// </summary>
    [Serializable]
    public class BusinGatheringInfo
    {
        #region Private Member

        /// <summary>
        /// BusinGathering deletes and updates by the ID column, which affects every row that has
        /// this value.
        /// </summary>
        private string _Id = "";
        private string _DefrayCode = "";
        /// <summary>
        /// A decimal starting at 0M, not linked to any total on BusinDepotOutInfo.
        /// </summary>
        private decimal _Amount = 0M;
        private string _Notes = "";
        private int _CorpId = 0;
        /// <summary>
        /// ItemId defaults to 0 and has no doc comment; its value is stored as given.
        /// </summary>
        private int _ItemId = 0;
        private string _BillCode = "";
        #endregion

        #region Public Member

        /// <summary>
        /// 业务单号
        /// </summary>
        public string ID
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// 结算方式
        /// </summary>
        public string DefrayCode
        {
            get { return _DefrayCode; }
            set { _DefrayCode = value; }
        }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }
        /// <summary>
        /// 批准文号或商品名称
        /// </summary>
        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }
        /// <summary>
        /// 企业代码
        /// </summary>
        public int CorpId
        {
            get { return _CorpId; }
            set { _CorpId = value; }
        }
        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }
        /// <summary>
        /// 账单号
        /// </summary>
        public string BillCode
        {
            get { return _BillCode; }
            set { _BillCode = value; }
        }
        #endregion
    }
}
