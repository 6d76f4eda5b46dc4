/*
 * Tests OfficeUserGroupCollection and OfficeUserGroup: default-group selection through the
 * user-preference data manager, adding and updating groups by id, XML and binary round trips, and
 * CompareTo. Several tests write the default group id into the shared RegistryOfficeSettings. The
 * test object saves that id when it is constructed and writes it back in Dispose, which xUnit
 * calls after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using FENDALIO.Utilities.Helper;
using LanbeLio.Client.Groups;
using Xunit;

namespace LanbeLio.Client.Tests
{
    public class GroupsTests : IDisposable
    {
        private readonly int _savedDefaultGroupId = RegistryOfficeSettings.Default.UserDefaultGroupId;

        public void Dispose()
        {
            RegistryOfficeSettings.Default.UserDefaultGroupId = _savedDefaultGroupId;
        }

        /// <summary>
        /// Builds a group with an empty Users list and one admin per id, with the name, e-mail and
        /// user name derived from that id.
        /// </summary>
        private static OfficeUserGroup Group(int id, string name, params int[] adminIds)
        {
            var group = new OfficeUserGroup { GroupId = id, GroupName = name, Users = new List<int>() };
            foreach (int adminId in adminIds)
            {
                group.GroupAdmins.Add(new OfficeUserGroupToAdmin { GroupId = id, UserId = adminId, FullName = "User " + adminId, Email = adminId + "@example.com", UserName = "user" + adminId });
            }
            return group;
        }

        private static OfficeUserGroupCollection Groups(params OfficeUserGroup[] groups)
        {
            // Each collection gets its own UserPreferenceDataMgr; groups are added in argument
            // order through SaveNewUserGroup.
            var collection = new OfficeUserGroupCollection(new UserPreferenceDataMgr());
            foreach (OfficeUserGroup group in groups)
            {
                collection.SaveNewUserGroup(group);
            }
            return collection;
        }

        [Fact]
        public void DefaultGroup_IsTheOneSetThroughTheDataManager()
        {
            var groups = Groups(Group(3, "Three"), Group(4, "Four"));

            groups.DefaultGroupId = 4;

            // Setting DefaultGroupId writes through the data manager into the registry setting, so
            // a separate data manager reads the same 4.
            Assert.Equal(4, RegistryOfficeSettings.Default.UserDefaultGroupId);
            Assert.Equal(4, new UserPreferenceDataMgr().GetUserDefaultGroupId(0));
            Assert.Equal("Four", groups.DefaultGroup.GroupName);
        }

        [Fact]
        public void DefaultGroup_IsTheFirstGroup_WhenTheStoredIdIsNotInTheCollection()
        {
            var groups = Groups(Group(3, "Three"), Group(4, "Four"));
            new UserPreferenceDataMgr().SetUserDefaultGroupId(99);

            // Stored id 99 is not in the collection, so DefaultGroup falls back to the first group
            // added, id 3.
            Assert.Equal("Three", groups.DefaultGroup.GroupName);

            // an id outside the collection is not stored
            groups.DefaultGroupId = 5;
            // The getter returns the stored 99, not the fallback, and rejecting 5 leaves it
            // unchanged.
            Assert.Equal(99, groups.DefaultGroupId);
        }

        [Fact]
        public void DefaultGroup_IsNull_WithoutGroups()
        {
            var groups = Groups();

            Assert.False(groups.HasGroups);
            Assert.Null(groups.DefaultGroup);
        }

        [Fact]
        public void SaveNewUserGroup_RefusesAKnownId()
        {
            var groups = Groups(Group(3, "Three"));

            // A duplicate id returns false and leaves the stored group's name as it was.
            Assert.False(groups.SaveNewUserGroup(Group(3, "Other")));
            Assert.Equal("Three", groups[3].GroupName);
            Assert.True(groups.SaveNewUserGroup(Group(4, "Four")));
            Assert.Equal(2, groups.Count);
        }

        [Fact]
        public void UpdateUserGroup_RefusesAnUnknownId_AndUpdatesAKnownOne()
        {
            var groups = Groups(Group(3, "Three", 1));

            // An unknown id is neither updated nor added.
            Assert.False(groups.UpdateUserGroup(Group(4, "Four")));
            Assert.False(groups.ContainsKey(4));

            OfficeUserGroup changed = Group(3, "Renamed", 2);
            changed.Users.Add(7);
            // A known id takes over the new name, the admin ids (2 instead of 1) and the users.
            Assert.True(groups.UpdateUserGroup(changed));
            Assert.Equal("Renamed", groups[3].GroupName);
            Assert.Equal(new[] { 2 }, groups[3].AdministratorIds);
            Assert.Equal(new[] { 7 }, groups[3].Users);
        }

        [Fact]
        public void Collection_WithItsDataManager_SurvivesAnXmlRoundTrip()
        {
            var original = Groups(Group(3, "Three", 1, 2), Group(4, "Four"));
            original[3].Users.Add(8);
            original.DefaultGroupId = 4;
            var writer = new StringWriter();
            new XmlSerializer(typeof(OfficeUserGroupCollection)).Serialize(writer, original);

            // the collection reads its data manager with a serializer of the data manager's type
            var copy = new OfficeUserGroupCollection(new UserPreferenceDataMgr());
            // Kept so that the test can show ReadXml replaces this manager instead of reusing it.
            IUserPreferenceDataMgr givenManager = copy.DataManager;
            XmlReader reader = XmlReader.Create(new StringReader(writer.ToString()));
            // Puts the reader on the root element, where ReadXml starts reading the collection.
            reader.MoveToContent();
            ((IXmlSerializable)copy).ReadXml(reader);

            Assert.IsType<UserPreferenceDataMgr>(copy.DataManager);
            Assert.NotSame(givenManager, copy.DataManager);
            Assert.Equal(new[] { 3, 4 }, copy.Keys);
            // A CompareTo result of 0 means the copied group equals the original in id, name and
            // admins.
            Assert.Equal(0, copy[3].CompareTo(original[3]));
            Assert.Equal(new[] { 8 }, copy[3].Users);
            Assert.Equal("Four", copy.DefaultGroup.GroupName);

            // a collection made by the serializer reads its data manager too
            var read = (OfficeUserGroupCollection)new XmlSerializer(typeof(OfficeUserGroupCollection)).Deserialize(new StringReader(writer.ToString()));
            Assert.IsType<UserPreferenceDataMgr>(read.DataManager);
            Assert.Equal("Four", read.DefaultGroup.GroupName);
        }

        [Fact]
        public void Collection_WithoutDataManager_SurvivesAnXmlSerializerRoundTrip()
        {
            // Built without a data manager, and the round trip keeps it that way: DataManager
            // stays null.
            var original = new OfficeUserGroupCollection();
            original.SaveNewUserGroup(Group(3, "Three", 1));
            var serializer = new XmlSerializer(typeof(OfficeUserGroupCollection));
            var writer = new StringWriter();
            serializer.Serialize(writer, original);

            var copy = (OfficeUserGroupCollection)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Null(copy.DataManager);
            Assert.Equal(0, copy[3].CompareTo(original[3]));
        }

        [Fact]
        public void Collection_WithItsDataManager_SurvivesABinaryRoundTrip()
        {
            var original = Groups(Group(3, "Three", 1));
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, original);
            stream.Position = 0;

            var copy = (OfficeUserGroupCollection)new BinaryFormatter().Deserialize(stream);

            // The binary round trip brings back a data manager of the same type, along with the
            // groups.
            Assert.IsType<UserPreferenceDataMgr>(copy.DataManager);
            Assert.Equal(0, copy[3].CompareTo(original[3]));
        }

        [Fact]
        public void CompareTo_MatchesGroupsWithTheSameAdministratorsInAnyOrder()
        {
            // The order of admins does not matter. With the same id and name, the group with more
            // admins compares as -1 against the one with fewer, and the reverse gives 1.
            Assert.Equal(0, Group(3, "Three", 1, 2).CompareTo(Group(3, "Three", 2, 1)));
            Assert.Equal(-1, Group(3, "Three", 1, 2).CompareTo(Group(3, "Three", 1)));
            Assert.Equal(1, Group(3, "Three", 1).CompareTo(Group(3, "Three", 1, 2)));
            // With the same id and admins, the name decides: "Three" sorts after "Other". Only the
            // sign is asserted.
            Assert.Equal(1, Math.Sign(Group(3, "Three", 1).CompareTo(Group(3, "Other", 1))));
            Assert.Equal(-1, Math.Sign(Group(3, "Other", 1).CompareTo(Group(3, "Three", 1))));
            // With the same name and admins, id 3 compares below id 4.
            Assert.Equal(-1, Group(3, "Three", 1).CompareTo(Group(4, "Three", 1)));
            Assert.Equal(1, Group(4, "Three", 1).CompareTo(Group(3, "Three", 1)));
        }

        [Fact]
        public void CompareTo_ComparesAdministratorsByIdNameAndEmail()
        {
            OfficeUserGroup other = Group(3, "Three", 1);
            other.GroupAdmins[0].Email = "changed@example.com";

            Assert.Equal(-1, Group(3, "Three", 1).CompareTo(other));

            OfficeUser first = Group(3, "Three", 1).Administrators[0];
            OfficeUser second = Group(3, "Three", 2).Administrators[0];
            // Users 1 and 2 differ in id, name and e-mail alike; user 1 sorts first.
            Assert.Equal(-1, first.CompareTo(second));
            Assert.Equal(1, second.CompareTo(first));
        }
    }
}
