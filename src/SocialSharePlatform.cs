/// <summary>
/// What sharing needs from the platform: the shared picture is written to storage first.
/// </summary>
public static class SocialSharePlatform
{
    public static AN_Permission SocialPermission { get { return AN_Permission.WRITE_EXTERNAL_STORAGE; } }
}
