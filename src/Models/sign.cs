/*
 * A user account row; password1 is the sign-up confirmation field, and after sign-up both password
 * fields hold the same hash.
 */
namespace foodOrder.Models
{
    public partial class sign
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string password { get; set; }
        public string password1 { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string gender { get; set; }
        public string image { get; set; }
    }
}
