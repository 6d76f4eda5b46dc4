/*
 * Data-contract model of a user group: its id, name, administrator link rows, member user ids,
 * publish and save timestamps, and quick-link and quick-key flags. Administrators are stored as
 * link rows and exposed both as ids and as OfficeUser objects. CompareTo orders groups by id, then
 * by name, then by administrator set, and returns 0 only when all three match.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;
using LanbeLio.Data;
using System.Linq;
namespace LanbeLio.Client.Groups
{
    [Serializable]
    [DataContract]
    public class OfficeUserGroup : IComparable<OfficeUserGroup>
    {
        [DataMember(Order = 1)]
        [Column("groupId")]
        public int GroupId { get; set; }
        [DataMember(Order = 2)]
        [Column("groupName")]
        public string GroupName { get; set; }
        [RelationPropertyName(1, "GroupId")]
        [DataMember(Order = 3)]
        public List<OfficeUserGroupToAdmin> GroupAdmins
        {
            get { return _groupAdmins; }
            set { _groupAdmins = value; }
        }
        [DataMember(Order = 4)]
        public IList<int> AdministratorIds
        {
            // Computed from the link rows on every read, so adding to the returned list does not
            // change the group.
            get { return (from ga in _groupAdmins select ga.UserId).ToList(); }
        }
        [XmlIgnore]
        [DataMember(Order = 5)]
        [Column("lastPublishDate")]
        public DateTime LastPublishDate
        {
            // Ticks are the stored form, and XML serialization skips this property and carries
            // LastPublishDateTicks instead. Zero ticks reads back as DateTime.MinValue, and Kind
            // is not kept, so a UTC value returns as Unspecified.
            get { return new DateTime(LastPublishDateTicks); }
            set { LastPublishDateTicks = value.Ticks; }
        }
        [XmlIgnore]
        [DataMember(Order = 6)]
        [Column("lastUserSaveDate")]
        public DateTime LastUserSaveDate
        {
            get { return new DateTime(LastUserSaveDateTicks); }
            set { LastUserSaveDateTicks = value.Ticks; }
        }
        [DataMember(Order = 7)]
        public long LastPublishDateTicks { get; set; }
        [DataMember(Order = 8)]
        public long LastUserSaveDateTicks { get; set; }
        [XmlIgnore]
        [DataMember(Order = 9)]
        [Column("lastPublishDateUserCompany")]
        public DateTime LastPublishDateUserCompany
        {
            get { return new DateTime(LastPublishDateTicksUserCompany); }
            set { LastPublishDateTicksUserCompany = value.Ticks; }
        }
        [DataMember(Order = 10)]
        public long LastPublishDateTicksUserCompany { get; set; }
        [Column("lastPublishForceQuickLinks")]
        [DataMember(Order = 11)]
        public bool LastPublishForceQuickLinks { get; set; }
        [Column("lastPublishForceQuickKeys")]
        [DataMember(Order = 12)]
        public bool LastPublishForceQuickKeys { get; set; }
        [DataMember(Order = 13)]
        public IList<OfficeUser> Administrators
        {
            // Builds new OfficeUser objects on every read. CompareTo reads this inside nested
            // loops, so comparing groups with large administrator lists costs quadratic work.
            get { return (from ga in _groupAdmins select new OfficeUser { UserId = ga.UserId, FullName = ga.FullName, EmailAddress = ga.Email, UserName = ga.UserName }).ToList(); }
        }
        [DataMember(Order = 14)]
        public List<Int32> Users { get; set; }
        [Column("lastPublishHasQuickKeys")]
        [DataMember(Order = 15)]
        public bool LastPublishHasQuickKeys { get; set; }
        [Column("lastPublishHasQuickLinks")]
        [DataMember(Order = 16)]
        public bool LastPublishHasQuickLinks { get; set; }
        /// <summary>
        /// Starts empty so the projections above work on a new group. The setter stores the given
        /// list itself, shared with the caller.
        /// </summary>
        private List<OfficeUserGroupToAdmin> _groupAdmins = new List<OfficeUserGroupToAdmin>();
        public override string ToString()
        {
            return GroupName;
        }
        /// <summary>
        /// Needs a non-null other and a non-null GroupName on this instance. Administrators are
        /// matched as sets in both directions with OfficeUser.CompareTo, so order and duplicates
        /// don't matter. Users, dates and flags play no part.
        /// </summary>
        public int CompareTo(OfficeUserGroup other)
        {
            if (GroupId.CompareTo(other.GroupId) == 0 &&
                GroupName.CompareTo(other.GroupName) == 0 &&
                Administrators.All(admin => other.Administrators.Any(otherAdmin => otherAdmin.CompareTo(admin) == 0)) &&
                other.Administrators.All(otherAdmin => Administrators.Any(admin => otherAdmin.CompareTo(admin) == 0)))
            {
                return 0;
            }
            if (GroupId.CompareTo(other.GroupId) != 0)
            {
                return GroupId.CompareTo(other.GroupId);
            }
            if (GroupName.CompareTo(other.GroupName) != 0)
            {
                return GroupName.CompareTo(other.GroupName);
            }
            // the group that has the first administrator the other lacks comes first
            OfficeUser firstDifferent = Administrators.Where(admin => !other.Administrators.Any(otherAdmin => otherAdmin.CompareTo(admin) == 0))
                .Concat(other.Administrators.Where(otherAdmin => !Administrators.Any(admin => admin.CompareTo(otherAdmin) == 0)))
                .Min();
            // Example: this group has {A, C}, the other has {A, B}, and A < B < C. The differences
            // are C and B, the minimum B belongs to the other group, so the result is 1.
            return Administrators.Any(admin => admin.CompareTo(firstDifferent) == 0) ? -1 : 1;
        }
    }
}
