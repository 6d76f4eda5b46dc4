/*
 * Dictionary of user groups keyed by group id. The user's default group id is kept through an
 * IUserPreferenceDataMgr rather than in the dictionary. Binary serialization and XML both carry
 * that manager with the entries. In XML the manager is written as an optional leading DataManager
 * element, which ReadXml checks for before reading the base content.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
namespace LanbeLio.Client.Groups
{
    [Serializable]
    [DataContract]
    public class OfficeUserGroupCollection : SerializableDictionary<int, OfficeUserGroup>
    {
        [DataMember(Order = 1)]
        public IUserPreferenceDataMgr DataManager { get; set; }
        [DataMember(Order = 2)]
        public int DefaultGroupId { get { return DataManager.GetUserDefaultGroupId(0); }
            set { if (ContainsKey(value)) DataManager.SetUserDefaultGroupId(value); } }
        [DataMember(Order = 3)]
        public OfficeUserGroup DefaultGroup { 
            get 
            {
                // Null when empty. If the stored default id is not a key, it falls back to
                // whichever entry enumerates first.
                if (!this.Any())
                    return null;
                return ContainsKey(DefaultGroupId) ? this[DefaultGroupId] : this.First().Value; 
            } }
        [DataMember(Order = 4)]
        public bool HasGroups => this.Any();
        public bool UpdateUserGroup(OfficeUserGroup group)
        {
            // Copies the name, admin rows and member list onto the stored instance and keeps its
            // dates and flags. The lists are shared with the argument, not copied. Returns false
            // for an unknown id.
            if (!ContainsKey(group.GroupId))
                return false;
            this[group.GroupId].GroupName = group.GroupName;
            this[group.GroupId].GroupAdmins = group.GroupAdmins;
            this[group.GroupId].Users = group.Users;
            return true;
        }
        public bool SaveNewUserGroup(OfficeUserGroup group)
        {
            // Stores the given object itself. An id that is already present returns false and
            // leaves the existing entry untouched.
            if (ContainsKey(group.GroupId))
                return false;
            this.Add(group.GroupId, group);
            return true;
        }
        public OfficeUserGroupCollection(IUserPreferenceDataMgr dataMgr)
        {
            DataManager = dataMgr;
        }
        public OfficeUserGroupCollection()
        {
            // parameter less collection required for serialization techniques that don't serialize (just return the object) using the parametered serialization techniques above
        }
        public OfficeUserGroupCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            DataManager = (IUserPreferenceDataMgr)info.GetValue("DataManager", typeof(IUserPreferenceDataMgr));
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("DataManager", DataManager);
            base.GetObjectData(info, context);
        }
        public override void WriteXml(XmlWriter writer)
        {
            // Omitted when null, so such a collection round-trips through XML with DataManager
            // still null.
            if (DataManager != null)
            {
                writer.WriteStartElement("DataManager");
                ManagerSerializer.Serialize(writer, DataManager);
                writer.WriteEndElement();
            }
            base.WriteXml(writer);
        }
        public override void ReadXml(XmlReader reader)
        {
            if (reader.IsStartElement("DataManager"))
            {
                reader.ReadStartElement("DataManager");
                DataManager = (IUserPreferenceDataMgr)ManagerSerializer.Deserialize(reader);
                reader.ReadEndElement();
            }
            base.ReadXml(reader);
        }
        private XmlSerializer _managerSerializer;
        private XmlSerializer ManagerSerializer
        {
            get
            {
                if (_managerSerializer == null)
                {
                    // Built once and cached, using the manager's type at first use or
                    // UserPreferenceDataMgr when none is set. When ReadXml runs on an instance
                    // without a manager, only UserPreferenceDataMgr can be read back.
                    _managerSerializer = new XmlSerializer(DataManager != null ? DataManager.GetType() : typeof(UserPreferenceDataMgr));
                }
                return _managerSerializer;
            }
        }
    }
}
