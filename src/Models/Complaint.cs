/*
 * A complaint row holding the sender's name, email and complaint text.
 */
namespace foodOrder.Models
{
    public class Complaint
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string complaint1 { get; set; }
    }
}
