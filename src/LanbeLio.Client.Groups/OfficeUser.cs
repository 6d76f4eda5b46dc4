/*
 * Holds one office user's identity and the groups that user belongs to, with column and
 * data-contract attributes mapping each property to a data field and a serialization order. The
 * group list starts out empty rather than null, so GroupString can enumerate it unless a caller
 * assigns null. Users sort by user id, then full name, then email address.
 */
namespace LanbeLio.Client.Groups
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Text;
    using LanbeLio.Data;
    
  
    [Serializable]
    [DataContract]
    public class OfficeUser : IComparable<OfficeUser>
    {
        public OfficeUser() { }

        public OfficeUser(int userId, string fullName, string emailAddress)
        {
            this.UserId = userId;
            this.FullName = fullName;
            this.EmailAddress = emailAddress;
        }

        public OfficeUser(int userId, string fullName, string emailAddress, string userName)
        {
            this.UserId = userId;
            this.FullName = fullName;
            this.EmailAddress = emailAddress;
            this.UserName = userName;
        }

        [Column("userId")]
        [DataMember(Order = 1)]
        public int UserId { get; set; }
        [Column("personId")]
        [DataMember(Order = 2)]
        public int PersonId { get; set; }
        [Column("fullName")]
        [DataMember(Order = 3)]
        public string FullName { get; set; }
        [Column("emailAddress")]
        [DataMember(Order = 4)]
        public string EmailAddress { get; set; }
        [Column("userName")]
        [DataMember(Order = 5)]
        public string UserName { get; set; }
        [RelationPropertyName(1, "UserId")]
        [DataMember(Order = 6)]
        public List<OfficeUserToUserGroup> UserGroups { get { return _userGroups; } set { _userGroups = value; } }

        List<OfficeUserToUserGroup> _userGroups = new List<OfficeUserToUserGroup>();

        /// <summary>
        /// Each group name is followed by "; ", so groups A and B give "A; B; " with a trailing
        /// separator, and no groups give an empty string.
        /// </summary>
        public string GroupString
        {
            get
            {
                StringBuilder groupString = new StringBuilder();

                foreach (OfficeUserToUserGroup o in this.UserGroups)
                    groupString.Append(o.UserGroupName).Append("; ");

                return groupString.ToString();
            }
        }

        [DataMember(Order = 7)]
        public bool Selected { get; set; }

        public override string ToString()
        {
            return this.FullName;
        }

        #region IComparable<OfficeUser> Members

        /// <summary>
        /// The first test returns 0 only when all three fields match; otherwise the first field
        /// that differs decides. Example: ids 3 and 5 give a negative result whatever the names,
        /// while equal ids fall through to the name comparison. This instance's FullName and
        /// EmailAddress must be non-null whenever they are reached, because CompareTo is called on
        /// them.
        /// </summary>
        public int CompareTo(OfficeUser other)
        {
            if (this.UserId.CompareTo(other.UserId) == 0 &&
                this.FullName.CompareTo(other.FullName) == 0  &&
                this.EmailAddress.CompareTo(other.EmailAddress) == 0)
                    return 0;
            else if (this.UserId.CompareTo(other.UserId) != 0)
                return this.UserId.CompareTo(other.UserId);
            else if (this.FullName.CompareTo(other.FullName) != 0)
                return this.FullName.CompareTo(other.FullName);
            else
                return this.EmailAddress.CompareTo(other.EmailAddress);
        }

        #endregion
    }
}
