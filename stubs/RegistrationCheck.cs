// Stand-in for the maker's registration check, which can't be had here. It refuses every call
// and password, so the program always runs unregistered, with its 30-contact limit.
namespace ZalleDor
{
    public static class RegistrationCheck
    {
        public static bool CheckPassword(string call, string password)
        {
            return false;
        }
    }
}
