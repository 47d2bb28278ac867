/*
 * A plain data record holding an email, an order text and a whole-number price.
 */
namespace foodOrder.Models
{
    public class TempOrder
    {
        public int Id { get; set; }
        public string email { get; set; }
        public string order { get; set; }
        public int price { get; set; }
    }
}
