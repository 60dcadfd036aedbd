// Stand-in for the host application's public interfaces (CalroVex.PublicInterfaces).
namespace CalroVex.PublicInterfaces.Utils.Enums
{
    public enum NotificationLevel { Information, Warning, Error }
}
