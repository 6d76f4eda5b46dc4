/*
 * A serializable set of integer permission and capability codes. The DataMember orders fix member
 * order for data-contract serializers. AddFunctionalityPermissions adds each
 * OfficeFunctionalityItem as its integer value, and HashSet ignores duplicates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LanbeLio.Excel.External
{
    [Serializable]
    [DataContract]
    public class OfficePermissions
    {
        /// <summary>
        /// new int[1] seeds the set with a single 0, so it starts with one member.
        /// </summary>
        [DataMember(Order = 1)]
        public HashSet<int> FunctionalityPermissions = new HashSet<int>(new int[1]);

        [DataMember(Order = 2)]
        public HashSet<int> EstimatesCapabilitiesDTS = new HashSet<int>();

        [DataMember(Order = 3)]
        public HashSet<int> EstimatesCapabilitiesFP = new HashSet<int>();

        [DataMember(Order = 4)]
        public HashSet<int> Capabilities = new HashSet<int>();

        public void AddFunctionalityPermissions(params OfficeFunctionalityItem[] items)
        {
            foreach(var item in items)
            {
                FunctionalityPermissions.Add((int)item);
            }
        }
    }
}
