/*
 * Holds one corporation record. The DataRow constructor copies named columns into private fields,
 * skipping any column whose value is DBNull, and each property then reads or replaces one field
 * with no checks. Fields that no column fills keep their defaults until a setter changes them.
 */
using System;

namespace EvreVex.FdaDictLib
{
    public class CorpInfo
    {
        /// <summary>
        /// Each string field starts as "" so a DBNull column or the parameterless constructor
        /// leaves an empty string rather than null; int fields stay 0 and DateTime fields stay
        /// DateTime.MinValue in those cases.
        /// </summary>
        private int _CorpId;
        private string _CorpName = "";
        private string _LicenceNo = "";
        private int _DeptId;
        private int _CorpClass;
        private DateTime _RegisterDate;
        private string _RefisterAddress = "";
        private string _Legalman = "";
        private string _Leader = "";
        private string _CorpProperty = "";
        private string _Contact = "";
        private string _Tel = "";
        private DateTime _LicenceDate;
        private DateTime _Outdate;
        private string _Area = "";
        private string _Notes = "";
        private string _InputCode = "";
        private string _ShortName = "";
        private string _ForeignName = "";
        private string _Region = "";

        /// <summary>
        /// Loaded from the GMPGSP_NO and GMPGSP_DATE columns at the end of the DataRow constructor.
        /// </summary>
        private string _GmpGspNo = "";
        private DateTime _GmpGspDate;
        /// <summary>
        /// The DataRow constructor never reads a column for this field, so it keeps
        /// DateTime.MinValue until the LastDate setter assigns it.
        /// </summary>
        private DateTime _LastDate;

        /// <summary>
        /// Like _LastDate, the credit grade and score are never read from the row and stay 0 until
        /// their setters are called.
        /// </summary>
        private int _CreditGrade;
        private int _CreditScore;

        /// <summary>
        /// Leaves every field at its default, for callers that fill the record through the
        /// properties.
        /// </summary>
        public CorpInfo()
        {
        }

        /// <summary>
        /// Each column is looked up by name, so every name used below must exist in the row's
        /// table, or the DataRow indexer throws ArgumentException even where the value would be
        /// DBNull. A null row gives the same object as the parameterless constructor.
        /// </summary>
        public CorpInfo(System.Data.DataRow dataRow)
        {
            if (dataRow != null)
            {
                // Convert.ToInt32 accepts numeric values or numeric strings; a non-numeric string
                // throws FormatException and stops the constructor partway.
                if (!Convert.IsDBNull(dataRow["CORP_ID"]))
                {
                    _CorpId = Convert.ToInt32(dataRow["CORP_ID"]);
                }
                if (!Convert.IsDBNull(dataRow["CORP_NAME"]))
                {
                    _CorpName = dataRow["CORP_NAME"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["LICENCE_NO"]))
                {
                    _LicenceNo = dataRow["LICENCE_NO"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["DEPT_ID"]))
                {
                    _DeptId = Convert.ToInt32(dataRow["DEPT_ID"]);
                }
                if (!Convert.IsDBNull(dataRow["CORP_CLASS"]))
                {
                    _CorpClass = Convert.ToInt32(dataRow["CORP_CLASS"]);
                }
                // A DateTime value passes through unchanged; a string value is parsed with the
                // current culture and throws if it cannot be read as a date.
                if (!Convert.IsDBNull(dataRow["REGISTER_DATE"]))
                {
                    _RegisterDate = Convert.ToDateTime(dataRow["REGISTER_DATE"]);
                }
                // The column name and the field name are spelled alike, so a rename has to change
                // the column string, the field and the property together.
                if (!Convert.IsDBNull(dataRow["REFISTER_ADDRESS"]))
                {
                    _RefisterAddress = dataRow["REFISTER_ADDRESS"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["LEGALMAN"]))
                {
                    _Legalman = dataRow["LEGALMAN"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["LEADER"]))
                {
                    _Leader = dataRow["LEADER"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["CORP_PROPERTY"]))
                {
                    _CorpProperty = dataRow["CORP_PROPERTY"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["CONTACT"]))
                {
                    _Contact = dataRow["CONTACT"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["TEL"]))
                {
                    _Tel = dataRow["TEL"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["LICENCE_DATE"]))
                {
                    _LicenceDate = Convert.ToDateTime(dataRow["LICENCE_DATE"]);
                }
                if (!Convert.IsDBNull(dataRow["OUTDATE"]))
                {
                    _Outdate = Convert.ToDateTime(dataRow["OUTDATE"]);
                }
                if (!Convert.IsDBNull(dataRow["AREA"]))
                {
                    _Area = dataRow["AREA"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["NOTES"]))
                {
                    _Notes = dataRow["NOTES"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["INPUT_CODE"]))
                {
                    _InputCode = dataRow["INPUT_CODE"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["SHORT_NAME"]))
                {
                    _ShortName = dataRow["SHORT_NAME"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["FOREIGN_NAME"]))
                {
                    _ForeignName = dataRow["FOREIGN_NAME"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["REGION"]))
                {
                    _Region = dataRow["REGION"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["REGION"]))
                {
                    _Region = dataRow["REGION"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["GMPGSP_NO"]))
                {
                    _GmpGspNo = dataRow["GMPGSP_NO"].ToString();
                }
                if (!Convert.IsDBNull(dataRow["GMPGSP_DATE"]))
                {
                    _GmpGspDate = Convert.ToDateTime(dataRow["GMPGSP_DATE"]);
                }
            }
        }

        public int CreditGrade
        {
            get { return _CreditGrade; }
            set { _CreditGrade = value; }
        }

        public int CreditScore
        {
            get { return _CreditScore; }
            set { _CreditScore = value; }
        }

        public int CorpId
        {
            get { return _CorpId; }
            set { _CorpId = value; }
        }

        public string CorpName
        {
            get { return _CorpName; }
            set { _CorpName = value; }
        }

        public string Region
        {
            get { return _Region; }
            set { _Region = value; }
        }

        public string InputCode
        {
            get { return _InputCode; }
            set { _InputCode = value; }
        }

        public string ShortName
        {
            get { return _ShortName; }
            set { _ShortName = value; }
        }

        public string ForeignName
        {
            get { return _ForeignName; }
            set { _ForeignName = value; }
        }

        public string LicenceNo
        {
            get { return _LicenceNo; }
            set { _LicenceNo = value; }
        }

        public int DeptId
        {
            get { return _DeptId; }
            set { _DeptId = value; }
        }

        public int CorpClass
        {
            get { return _CorpClass; }
            set { _CorpClass = value; }
        }

        /// <summary>
        /// A DBNull REGISTER_DATE leaves DateTime.MinValue here, so callers can detect a missing
        /// date by comparing against that value. LicenceDate, Outdate and GmpGspDate work the same
        /// way.
        /// </summary>
        public DateTime RegisterDate
        {
            get { return _RegisterDate; }
            set { _RegisterDate = value; }
        }

        public string RefisterAddress
        {
            get { return _RefisterAddress; }
            set { _RefisterAddress = value; }
        }

        public string Legalman
        {
            get { return _Legalman; }
            set { _Legalman = value; }
        }

        public string Leader
        {
            get { return _Leader; }
            set { _Leader = value; }
        }

        public string CorpProperty
        {
            get { return _CorpProperty; }
            set { _CorpProperty = value; }
        }

        public string Contact
        {
            get { return _Contact; }
            set { _Contact = value; }
        }

        public string Tel
        {
            get { return _Tel; }
            set { _Tel = value; }
        }

        public DateTime LicenceDate
        {
            get { return _LicenceDate; }
            set { _LicenceDate = value; }
        }

        public DateTime Outdate
        {
            get { return _Outdate; }
            set { _Outdate = value; }
        }

        public string Area
        {
            get { return _Area; }
            set { _Area = value; }
        }

        public DateTime LastDate
        {
            get { return _LastDate; }
            set { _LastDate = value; }
        }

        public string GmpGspNo
        {
            get { return _GmpGspNo; }
            set { _GmpGspNo = value; }
        }

        public DateTime GmpGspDate
        {
            get { return _GmpGspDate; }
            set { _GmpGspDate = value; }
        }

        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }
    }
}
