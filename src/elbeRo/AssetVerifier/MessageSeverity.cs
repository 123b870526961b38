/*
 * Severity levels from Internal 1 to Error 4, rising in weight.
 */
namespace elbeRo.AssetVerifier
{
    #region Enum: MessageSeverity

    public enum MessageSeverity
    {
        Internal = 1,
        Info     = 2,
        Warning  = 3,
        Error    = 4
    }

    #endregion
}
