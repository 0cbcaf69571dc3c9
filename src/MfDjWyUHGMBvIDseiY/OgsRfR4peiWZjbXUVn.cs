namespace MfDjWyUHGMBvIDseiY
{
    // Start-up hook that the obfuscator put at the top of constructors; nothing is left for it to do.
    internal static class OgsRfR4peiWZjbXUVn
    {
        public static void Uch0Wd5zqVkLa()
        {
        }
    }
}
