// Stand-in for the host application's instrument connection (CalroVex.XmlRpc): its errors.
using System;

namespace CalroVex.XmlRpc
{
    public class TAXmlRpcException : Exception
    {
        public TAXmlRpcException(string message) : base(message) { }
    }

    public enum UTIL_ERRORS : ushort { ERR_NONE = 0, ERR_CMDRET_FAIL = 3001 }
}
