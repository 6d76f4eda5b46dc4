/*
 * Links one user id to one group id and carries the group's name, with each property mapped to a
 * data column and serialized in a fixed order.
 */
namespace LanbeLio.Client.Groups
{
    using System;
    using System.Runtime.Serialization;
    using LanbeLio.Data;

    [Serializable]
    [DataContract]
    public class OfficeUserToUserGroup
    {
        [Column("userId")]
        [DataMember(Order = 1)]
        public int UserId { get; set; }
        [Column("officeUserGroupId")]
        [DataMember(Order = 2)]
        public int UserGroupId { get; set; }
        [Column("userGroupName")]
        [DataMember(Order = 3)]
        public string UserGroupName { get; set; }
    }
}
