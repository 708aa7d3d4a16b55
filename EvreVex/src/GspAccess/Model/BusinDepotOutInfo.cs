/*
 * Holds one outbound depot bill as get/set properties over private fields, together with lists of
 * its sale lines and gathering entries. No setter checks or derives anything, so totals, discount
 * and dates carry whatever the caller stores. Strings start as empty strings, numbers at zero and
 * dates at DateTime.MinValue, so an unset string reads as "" rather than null. Being Serializable,
 * the class serializes its private fields, including both lists.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;
namespace EvreVex.GspAccess.Model
{
    /// <summary>
    /// BUSIN_DEPOT_OUT model
    /// </summary>
    [Serializable]
    public class BusinDepotOutInfo
    {
        #region public member

        #region Private Member

        /// <summary>
        /// The bill key starts empty, so a new instance has no id until one is assigned.
        /// </summary>
        private string _Id = "";
        /// <summary>
        /// Stays 0 on a new instance, which the property comment lists as the customer case.
        /// </summary>
        private int _BuyerType;
        /// <summary>
        /// CillCode holds the bill number. This class does not copy it into the BillCode of its
        /// gathering entries; BusinGathering.Upgather sets that column separately.
        /// </summary>
        private string _CillCode = "";
        private string _InvoiceCode = "";
        /// <summary>
        /// The date fields have no initializer, so InputDate, ExamDate and GetDate read as
        /// DateTime.MinValue until set. Callers that need to tell an unset date from a set one must
        /// compare against that value.
        /// </summary>
        private DateTime _InputDate;
        private string _BuyerCode = "";
        private string _BuyerName = "";
        /// <summary>
        /// MakeOut, Assessor and Receiver are int ids kept beside their own name strings; setting
        /// an id does not update its name, or the reverse.
        /// </summary>
        private int _MakeOut;
        private string _MakeName = "";
        private int _Assessor;
        private string _AssessorName = "";
        /// <summary>
        /// IsCheck and IsRetune are ints, not bools, so any integer is accepted; a new bill starts
        /// at 0 for both.
        /// </summary>
        private int _IsCheck;
        private DateTime _ExamDate;
        private string _DealWith = "";
        private string _SortMan = "";
        private string _DeliveryMan = "";
        private string _Director = "";
        private int _IsRetune;
        /// <summary>
        /// The three money fields are independent decimals starting at 0M; no property computes one
        /// from the others.
        /// </summary>
        private decimal _SumMoney = 0M;
        private decimal _GetMoney = 0M;
        private decimal _NoMoney = 0M;
        private DateTime _GetDate;
        private string _Finance = "";
        private string _Remark = "";
        /// <summary>
        /// BillType and BillClass are int codes, while BillOnce is a string; they default to 0, 0
        /// and empty respectively.
        /// </summary>
        private int _BillType;
        private int _BillClass;
        private string _BillOnce = "";
        private int _Receiver;
        private string _ReceiverName = "";
        /// <summary>
        /// CycleDay and CycleMonth are stored as text, so numeric use needs parsing by the caller,
        /// and an empty string is the unset value.
        /// </summary>
        private string _CycleDay = "";
        private string _CycleMonth = "";
        private string _Context = "";
        private string _PrescInfo = "";
        /// <summary>
        /// Discount has no initializer and so starts at 0, the same value the money fields get from
        /// their explicit 0M.
        /// </summary>
        private decimal _Discount;
        /// <summary>
        /// TBState starts at 0 here, whereas Stock.GetBusinStockModel sets 1 on its stock models
        /// and marks that as not yet synced.
        /// </summary>
        private int _Tbstate = 0;
        /// <summary>
        /// Both lists stay null until assigned, so code reading BusinDepotSaleInfo or
        /// BusinGatheringInfo must check for null before enumerating.
        /// </summary>
        private List<BusinDepotSaleInfo> _BusinDepotSaleInfo;
        private List<BusinGatheringInfo> _BusinGatheringInfo;
        /// <summary>
        /// The three prescription fields are separate strings beside PrescInfo; setting one does
        /// not fill the others.
        /// </summary>
        private string _PrescDept = "";
        private string _PrescNo = "";
        private string _PrescDoctor = "";
        #endregion

        #region Public Member

        /// <summary>
        /// 单据编码
        /// </summary>
        public string ID
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// 处方药科室
        /// </summary>
        public string PrescDept
        {
            get { return _PrescDept; }
            set { _PrescDept = value; }
        }
        /// <summary>
        /// 处方药处方编号
        /// </summary>
        public string PrescNo
        {
            get { return _PrescNo; }
            set { _PrescNo = value; }
        }
        /// <summary>
        /// 处方药医生
        /// </summary>
        public string PrescDoctor
        {
            get { return _PrescDoctor; }
            set { _PrescDoctor = value; }
        }

        /// <summary>
        /// 经销商类型0--客户 1--部门
        /// </summary>
        public int BuyerType
        {
            // Any int is accepted, and values other than the two named in the comment are stored
            // without complaint.
            get { return _BuyerType; }
            set { _BuyerType = value; }
        }
        /// <summary>
        /// 账款单号
        /// </summary>
        public string CillCode
        {
            get { return _CillCode; }
            set { _CillCode = value; }
        }
        /// <summary>
        /// 配送单号
        /// </summary>
        public string InvoiceCode
        {
            get { return _InvoiceCode; }
            set { _InvoiceCode = value; }
        }
        /// <summary>
        /// 录单日期
        /// </summary>
        public DateTime InputDate
        {
            get { return _InputDate; }
            set { _InputDate = value; }
        }
        /// <summary>
        /// 往来单位
        /// </summary>
        public string BuyerCode
        {
            get { return _BuyerCode; }
            set { _BuyerCode = value; }
        }
        /// <summary>
        /// 往来单位名称
        /// </summary>
        public string BuyerName
        {
            get { return _BuyerName; }
            set { _BuyerName = value; }
        }
        /// <summary>
        /// 制单人员
        /// </summary>
        public int MakeOut
        {
            get { return _MakeOut; }
            set { _MakeOut = value; }
        }
        /// <summary>
        /// 制单人员名称
        /// </summary>
        public string MakeName
        {
            get { return _MakeName; }
            set { _MakeName = value; }
        }
        /// <summary>
        /// 审核人员
        /// </summary>
        public int Assessor
        {
            get { return _Assessor; }
            set { _Assessor = value; }
        }
        /// <summary>
        /// 审核人员名称
        /// </summary>
        public string AssessorName
        {
            get { return _AssessorName; }
            set { _AssessorName = value; }
        }
        /// <summary>
        /// 审核标志
        /// </summary>
        public int IsCheck
        {
            get { return _IsCheck; }
            set { _IsCheck = value; }
        }
        /// <summary>
        /// 审核日期
        /// </summary>
        public DateTime ExamDate
        {
            get { return _ExamDate; }
            set { _ExamDate = value; }
        }
        /// <summary>
        /// 处理方法
        /// </summary>
        public string DealWith
        {
            get { return _DealWith; }
            set { _DealWith = value; }
        }
        /// <summary>
        /// 验(保)收
        /// </summary>
        public string SortMan
        {
            get { return _SortMan; }
            set { _SortMan = value; }
        }
        /// <summary>
        /// 验(保)收
        /// </summary>
        public string DeliveryMan
        {
            get { return _DeliveryMan; }
            set { _DeliveryMan = value; }
        }
        /// <summary>
        /// 营业部主管
        /// </summary>
        public string Director
        {
            get { return _Director; }
            set { _Director = value; }
        }
        /// <summary>
        /// 退货状态
        /// </summary>
        public int IsRetune
        {
            get { return _IsRetune; }
            set { _IsRetune = value; }
        }
        /// <summary>
        /// 销售总额
        /// </summary>
        public decimal SumMoney
        {
            get { return _SumMoney; }
            set { _SumMoney = value; }
        }
        /// <summary>
        /// 已付款
        /// </summary>
        public decimal GetMoney
        {
            get { return _GetMoney; }
            set { _GetMoney = value; }
        }
        /// <summary>
        /// 款额欠款
        /// </summary>
        public decimal NoMoney
        {
            get { return _NoMoney; }
            set { _NoMoney = value; }
        }
        /// <summary>
        /// （应）付款日期
        /// </summary>
        public DateTime GetDate
        {
            get { return _GetDate; }
            set { _GetDate = value; }
        }
        /// <summary>
        /// 财务(票)
        /// </summary>
        public string Finance
        {
            get { return _Finance; }
            set { _Finance = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        /// <summary>
        /// 结算方式
        /// </summary>
        public int BillType
        {
            get { return _BillType; }
            set { _BillType = value; }
        }
        /// <summary>
        /// 结算类别
        /// </summary>
        public int BillClass
        {
            get { return _BillClass; }
            set { _BillClass = value; }
        }
        /// <summary>
        /// 一次结清
        /// </summary>
        public string BillOnce
        {
            get { return _BillOnce; }
            set { _BillOnce = value; }
        }
        /// <summary>
        /// 经销商id
        /// </summary>
        public int Receiver
        {
            get { return _Receiver; }
            set { _Receiver = value; }
        }
        /// <summary>
        /// 经销商名称
        /// </summary>
        public string ReceiverName
        {
            get { return _ReceiverName; }
            set { _ReceiverName = value; }
        }
        /// <summary>
        /// 天数
        /// </summary>
        public string CycleDay
        {
            get { return _CycleDay; }
            set { _CycleDay = value; }
        }
        /// <summary>
        /// 月数
        /// </summary>
        public string CycleMonth
        {
            get { return _CycleMonth; }
            set { _CycleMonth = value; }
        }
        /// <summary>
        /// 销售内容
        /// </summary>
        public string Context
        {
            get { return _Context; }
            set { _Context = value; }
        }
        /// <summary>
        /// 处方信息
        /// </summary>
        public string PrescInfo
        {
            get { return _PrescInfo; }
            set { _PrescInfo = value;
            }
        }
        /// <summary>
        /// 销售折扣
        /// </summary>
        public decimal Discount {
            get { return _Discount; }
            set { _Discount = value; }
        }
        /// <summary>
        /// 录销售，进货，退货时的同步状态
        /// </summary>
        public int TBState {
            get { return _Tbstate; }
            set { _Tbstate = value; }
        }
        public List<BusinDepotSaleInfo> BusinDepotSaleInfo {
            // The getter returns the stored list itself, so adding to or removing from it changes
            // this bill's sale lines.
            get { return _BusinDepotSaleInfo; }
            set { _BusinDepotSaleInfo = value; }
        }
        public List<BusinGatheringInfo> BusinGatheringInfo {
            // Likewise, the caller and this object share one list of gathering entries.
            get { return _BusinGatheringInfo; }
            set { _BusinGatheringInfo = value; }
        }
        #endregion
        #endregion
    }
}
