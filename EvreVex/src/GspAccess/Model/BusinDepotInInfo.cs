using System;
using System.Collections.Generic;

namespace EvreVex.GspAccess.Model
{
    /// <summary>
    /// DepotIn object.
    /// </summary>
    public class BusinDepotInInfo
    {
        #region Member Variables

        /// <summary>
        /// String fields default to empty text and numbers to 0, so unset members read as "" or 0,
        /// never null.
        /// </summary>
        private string _Id = "";
        private string _BillCode = "";
        private string _InvoiceCode = "";
        /// <summary>
        /// Date fields are left unset and read as DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _InputDate;
        private int _Provider = 0;
        private string _ProviderName = "";
        private decimal _Amount = 0;
        private string _Remark = "";
        private string _FixCode = "";
        private int _MakeOut = 0;
        private string _MakeName = "";
        private int _Assessor = 0;
        private string _AssessorName = "";
        private DateTime _ExamDate;
        private string _DealWith = "";
        private string _SortMan = "";
        private string _DeliveryMan = "";
        private string _Director = "";
        private int _IsCheck = 0;
        /// <summary>
        /// PaidUp and Unpaid are ints here, not decimal amounts like Amount.
        /// </summary>
        private int _PaidUp = 0;
        private int _Unpaid = 0;
        private DateTime _PayDate;
        private string _Finance = "";
        private int _BillType = 0;
        private string _BillOnce = "";
        private string _CycleMonth = "";
        private DateTime _BillDate;
        private DateTime _StockDate;
        /// <summary>
        /// Holds the same kind of staging state as BusinStockInfo.TBState.
        /// </summary>
        private int _Tbstate = 0;
        /// <summary>
        /// The line list has no initializer and stays null until assigned, unlike the string
        /// members that start empty.
        /// </summary>
        private List<BusinDepotGoodsInfo> _BusinDepotGoodsInfos;

        #endregion

        /// <summary>
        /// The constructor creates no line list; callers must assign BusinDepotGoodsInfos before
        /// adding lines to it.
        /// </summary>
        public BusinDepotInInfo()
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
        /// Property for BillCode. (not null)
        /// </summary>
        public string BillCode
        {
            get { return _BillCode; }
            set { _BillCode = value; }
        }

        /// <summary>
        /// Property for InvoiceCode.
        /// </summary>
        public string InvoiceCode
        {
            get { return _InvoiceCode; }
            set { _InvoiceCode = value; }
        }

        /// <summary>
        /// Property for InputDate.
        /// </summary>
        public DateTime InputDate
        {
            get { return _InputDate; }
            set { _InputDate = value; }
        }

        /// <summary>
        /// Property for Provider.
        /// </summary>
        public int Provider
        {
            get { return _Provider; }
            set { _Provider = value; }
        }

        /// <summary>
        /// Property for ProviderName.
        /// </summary>
        public string ProviderName
        {
            get { return _ProviderName; }
            set { _ProviderName = value; }
        }

        /// <summary>
        /// Property for Amount.
        /// </summary>
        public decimal Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        /// <summary>
        /// Property for Remark.
        /// </summary>
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }

        /// <summary>
        /// Property for FixCode.
        /// </summary>
        public string FixCode
        {
            get { return _FixCode; }
            set { _FixCode = value; }
        }

        /// <summary>
        /// Property for MakeOut.
        /// </summary>
        public int MakeOut
        {
            get { return _MakeOut; }
            set { _MakeOut = value; }
        }

        /// <summary>
        /// Property for MakeName.
        /// </summary>
        public string MakeName
        {
            get { return _MakeName; }
            set { _MakeName = value; }
        }

        /// <summary>
        /// Property for Assessor.
        /// </summary>
        public int Assessor
        {
            get { return _Assessor; }
            set { _Assessor = value; }
        }

        /// <summary>
        /// Property for AssessorName.
        /// </summary>
        public string AssessorName
        {
            get { return _AssessorName; }
            set { _AssessorName = value; }
        }

        /// <summary>
        /// Property for ExamDate.
        /// </summary>
        public DateTime ExamDate
        {
            get { return _ExamDate; }
            set { _ExamDate = value; }
        }

        /// <summary>
        /// Property for DealWith.
        /// </summary>
        public string DealWith
        {
            get { return _DealWith; }
            set { _DealWith = value; }
        }

        /// <summary>
        /// Property for SortMan.
        /// </summary>
        public string SortMan
        {
            get { return _SortMan; }
            set { _SortMan = value; }
        }

        /// <summary>
        /// Property for DeliveryMan.
        /// </summary>
        public string DeliveryMan
        {
            get { return _DeliveryMan; }
            set { _DeliveryMan = value; }
        }

        /// <summary>
        /// Property for Director.
        /// </summary>
        public string Director
        {
            get { return _Director; }
            set { _Director = value; }
        }

        /// <summary>
        /// Property for IsCheck.
        /// </summary>
        public int IsCheck
        {
            get { return _IsCheck; }
            set { _IsCheck = value; }
        }

        /// <summary>
        /// Property for PaidUp.
        /// </summary>
        public int PaidUp
        {
            get { return _PaidUp; }
            set { _PaidUp = value; }
        }

        /// <summary>
        /// Property for Unpaid.
        /// </summary>
        public int Unpaid
        {
            get { return _Unpaid; }
            set { _Unpaid = value; }
        }

        /// <summary>
        /// Property for PayDate.
        /// </summary>
        public DateTime PayDate
        {
            get { return _PayDate; }
            set { _PayDate = value; }
        }

        /// <summary>
        /// Property for Finance.
        /// </summary>
        public string Finance
        {
            get { return _Finance; }
            set { _Finance = value; }
        }

        /// <summary>
        /// Property for BillType.
        /// </summary>
        public int BillType
        {
            get { return _BillType; }
            set { _BillType = value; }
        }

        /// <summary>
        /// Property for BillOnce.
        /// </summary>
        public string BillOnce
        {
            get { return _BillOnce; }
            set { _BillOnce = value; }
        }

        /// <summary>
        /// Property for CycleMonth.
        /// </summary>
        public string CycleMonth
        {
            get { return _CycleMonth; }
            set { _CycleMonth = value; }
        }

        /// <summary>
        /// Property for BillDate.
        /// </summary>
        public DateTime BillDate
        {
            get { return _BillDate; }
            set { _BillDate = value; }
        }

        /// <summary>
        /// Property for StockDate.
        /// </summary>
        public DateTime StockDate
        {
            get { return _StockDate; }
            set { _StockDate = value; }
        }

        /// <summary>
        /// Property for TbState.
        /// </summary>
        public int TBState
        {
            get { return _Tbstate; }
            set { _Tbstate = value; }
        }

        /// <summary>
        /// Property for BusinDepotGoodsInfos.
        /// </summary>
        public List<BusinDepotGoodsInfo> BusinDepotGoodsInfos
        {
            // Returns the stored list itself, so changes made through it change this receipt's
            // lines; it may be null.
            get { return _BusinDepotGoodsInfos; }
            set { _BusinDepotGoodsInfos = value; }
        }
    }
}
