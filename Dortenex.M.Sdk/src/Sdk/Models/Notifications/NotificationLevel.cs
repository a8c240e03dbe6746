/*
 * Defines three notification levels; Info has value 0, so it is the default.
 */
namespace Dortenex.M.Sdk.Models.Notifications
{
    public enum NotificationLevel
    {
        Info,

        Danger,

        Success
    }
}
