// Stand-in for the online SDK's RentaBex.Common.Plugin.Domain settings and web API user records.
using System;

namespace RentaBex.Common.Plugin.Domain.Data
{
    [Serializable]
    public class NetworkParameters
    {
    }

    [Serializable]
    public class TestUser
    {
        public string login;
        public string password;
    }
}

namespace RentaBex.Common.Plugin.Domain
{
    public class ApiResponseUser
    {
    }
}
