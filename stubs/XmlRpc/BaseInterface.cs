// Stand-in for the host application's instrument connection interface (CalroVex.XmlRpc.BaseInterface).
namespace CalroVex.XmlRpc.BaseInterface
{
    /// <summary>How the host reaches one instrument: its type name, address, serial number and name.</summary>
    public struct INST_ACCESS
    {
        public string type;
        public string address;
        public string serialNumber;
        public string name;
    }
}
