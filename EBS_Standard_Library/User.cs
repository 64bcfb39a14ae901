/*
 * A user's id and password, both strings.
 */
namespace EBS_Standard_Library
{
    public class User
    {
        public string userid { get; set; }
        public string password { get; set; }
    }
}
