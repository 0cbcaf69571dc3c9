// Stand-in for the vendor's licence server, which cannot be reached from here: it refuses every key.
namespace LicenseServer
{
    public static class ActivationService
    {
        public static bool Activate(string productId, string key, out string message)
        {
            message = "The licence server refused the key \"" + key + "\" for product " + productId + ".";
            return false;
        }
    }
}
