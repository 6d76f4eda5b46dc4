/*
 * One group-to-administrator link row: the group id, the administrator's user id, and the
 * administrator's full name, login and email. OfficeUserGroup.Administrators copies these rows
 * into OfficeUser objects.
 */
using System;
using System.Runtime.Serialization;
using LanbeLio.Data;
namespace LanbeLio.Client.Groups
{
    [Serializable]
    [DataContract]
    public class OfficeUserGroupToAdmin
    {
        [DataMember(Order = 1)]
        [Column("groupId")]
        public Int32 GroupId { get; set; }
        [DataMember(Order = 2)]
        [Column("administratorUserId")]
        public Int32 UserId { get; set; }
        [DataMember(Order = 3)]
        [Column("fullname")]
        public String FullName { get; set; }
        [DataMember(Order = 4)]
        [Column("username")]
        public String UserName { get; set; }
        [DataMember(Order = 5)]
        [Column("emailAddress")]
        public String Email { get; set; }
    }
}
