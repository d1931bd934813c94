/*
 * Holds the server base address as a static, writable string.
 */
namespace GalroTo
{
    public static class Constants
    {
        //for server
        public static string ApplicationURL = "http://appservice-dev.example";

    }
    
}
