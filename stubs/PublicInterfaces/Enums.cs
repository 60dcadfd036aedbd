// Stand-in for the host application's public interfaces (CalroVex.PublicInterfaces): enums, user roles and the Guardian.
using System;
using System.Collections.Generic;

namespace CalroVex.PublicInterfaces.Utils.Enums
{
    public enum NotificationLevel { Information, Info = Information, DebugPlus, Warning, Alarm, Error, Fatal }
}

namespace CalroVex.PublicInterfaces.Guardian
{
    /// <summary>User levels; a lower value may do more.</summary>
    public enum UserLevel { Service, Advanced, Standard, Restricted }

    public static class UserRoles
    {
        public const UserLevel ServiceLevel = UserLevel.Service;
    }

    public static class SettingConstants
    {
        public static readonly Guid CalibrateInstrumentSettingGuid = new Guid("2c9a0001-0000-4000-8000-000000000001");
        public static readonly Guid SetFilePathInExperimentFormSettingGuid = new Guid("2c9a0001-0000-4000-8000-000000000002");
    }

    /// <summary>The signed-in user of the Guardian and the settings the user may change.</summary>
    public class GuardianUser
    {
        public HashSet<Guid> Enabled { get; } = new HashSet<Guid>();
        public bool IsEnabled(Guid setting) { return Enabled.Contains(setting); }
    }

    /// <summary>The Guardian (access control) of the host, when one is in use.</summary>
    public class Guardian
    {
        public GuardianUser CurrentUser { get; } = new GuardianUser();
    }
}
