namespace Dortenex.M.Sdk.Utilities
{
    /// <summary>
    /// <see cref="SdkGuard.NotNull"/> called on the value itself: <c>value.NotNull(nameof(value))</c>.
    /// </summary>
    public static class SdkGuardExtensions
    {
        public static void NotNull(this object value, string argument)
        {
            SdkGuard.NotNull(argument, value);
        }
    }
}
