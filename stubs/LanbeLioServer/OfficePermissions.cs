// Stand-in for the LanbeLio server, for this project's runs and tests: the protobuf contract of the client's
// LanbeLio.Excel.External.OfficePermissions (DataMember orders 1 to 4 are its protobuf field numbers).
using ProtoBuf;

namespace LanbeLioServer;

[ProtoContract]
public sealed class OfficePermissions
{
    [ProtoMember(1)]
    public List<int> FunctionalityPermissions { get; set; } = new List<int>();

    [ProtoMember(2)]
    public List<int> EstimatesCapabilitiesDTS { get; set; } = new List<int>();

    [ProtoMember(3)]
    public List<int> EstimatesCapabilitiesFP { get; set; } = new List<int>();

    [ProtoMember(4)]
    public List<int> Capabilities { get; set; } = new List<int>();
}
