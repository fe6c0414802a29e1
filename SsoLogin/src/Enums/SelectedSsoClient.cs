namespace SsoLogin.Enums
{
    /// <summary>
    /// The sign-in clients: production and pilot, for Outlook and for Virtual Office.
    /// </summary>
    public enum SelectedSsoClient
    {
        OUTLOOK,
        TEST_OUTLOOK,
        VOD,
        TEST_VOD
    }
}
