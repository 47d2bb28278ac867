/*
 * Holds one confirmed order: the customer's email, the comma-joined item names in order1 and the
 * total price as text.
 */
using System.Web;
//https://en.wikipedia.org/wiki/.NET_Framework_version_history(.NET version)
namespace foodOrder.Models
{
    public class Order
    {
        public int Id { get; set; }
        public string email { get; set; }
        public string order1 { get; set; }
        public string price { get; set; }
    }
}
