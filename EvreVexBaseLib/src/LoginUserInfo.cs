/*
 * Serializable bag of login and organisation fields. Each property reads or writes its own backing
 * field with no checks or conversions, so any value, null included, is stored as given. Two
 * strings start empty and the rest start at their type defaults.
 */
using System;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// SerializableAttribute-based serializers write every private field by name, so renaming one
    /// of the fields below changes the serialized form.
    /// </summary>
    [System.SerializableAttribute()]
    public class LoginUserInfo
    {

        /// <summary>
        /// Starts as an empty string, so LoginName reads "" rather than null until set.
        /// </summary>
        private string loginNameField = "";

        /// <summary>
        /// Starts as an empty string, so UserName reads "" rather than null until set.
        /// </summary>
        private string userNameField = "";

        /// <summary>
        /// Null until set, like every other string field except the two above.
        /// </summary>
        private string corpLoginNameField;

        private string remarkField;

        /// <summary>
        /// Held as an int, not a bool; nothing in this class gives meaning to its values.
        /// </summary>
        private int isAuditingField;

        private string pubUserIdField;

        private string pubCorpIdField;

        /// <summary>
        /// False until set.
        /// </summary>
        private bool isManagerField;

        /// <summary>
        /// Integer id kept beside the string PubUserId; nothing here ties the two together.
        /// </summary>
        private int userIdField;

        private int corpIdField;

        private int corpClassField;

        /// <summary>
        /// Kept as a string while CorpId is an int; the two are set independently.
        /// </summary>
        private string curCorpIdField;

        private string corpNameField;

        private string userLoginNameField;

        /// <summary>
        /// Backing field for UserKey; unlike the others it has no Field suffix, which matters to
        /// any serializer keyed on field names.
        /// </summary>
        private string userKey;

        private int custClassField;

        public int CustClass
        {
            get { return custClassField; }
            set { custClassField = value; }
        }
        public string CorpLoginName
        {
            get
            {
                return this.corpLoginNameField;
            }
            set
            {
                this.corpLoginNameField = value;
            }
        }
        public string Remark
        {
            get
            {
                return this.remarkField;
            }
            set
            {
                this.remarkField = value;
            }
        }

        public int CorpClass
        {
            get
            {
                return this.corpClassField;
            }
            set
            {
                this.corpClassField = value;
            }
        }

        public int IsAuditing
        {
            get
            {
                return this.isAuditingField;
            }
            set
            {
                this.isAuditingField = value;
            }
        }

        public string PubUserId
        {
            get
            {
                return this.pubUserIdField;
            }
            set
            {
                this.pubUserIdField = value;
            }
        }

        public string PubCorpId
        {
            get
            {
                return this.pubCorpIdField;
            }
            set
            {
                this.pubCorpIdField = value;
            }
        }

        public bool IsManager
        {
            get
            {
                return this.isManagerField;
            }
            set
            {
                this.isManagerField = value;
            }
        }

        public int UserId
        {
            get
            {
                return this.userIdField;
            }
            set
            {
                this.userIdField = value;
            }
        }
        public string LoginName
        {
            get
            {
                return this.loginNameField;
            }
            set
            {
                this.loginNameField = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        public int CorpId
        {
            get
            {
                return this.corpIdField;
            }
            set
            {
                this.corpIdField = value;
            }
        }

        public string CurCorpId
        {
            get
            {
                return this.curCorpIdField;
            }
            set
            {
                this.curCorpIdField = value;
            }
        }

        public string CorpName
        {
            get
            {
                return this.corpNameField;
            }
            set
            {
                this.corpNameField = value;
            }
        }

        public string UserLoginName
        {
            get
            {
                return this.userLoginNameField;
            }
            set
            {
                this.userLoginNameField = value;
            }
        }

        public string UserKey
        {
            get
            {
                return this.userKey;
            }
            set
            {
                this.userKey = value;
            }
        }
    }
}
