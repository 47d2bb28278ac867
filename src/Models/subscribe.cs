/*
 * A plain data record pairing an Id with three text fields: subscribe1, question and suggestion.
 */
namespace foodOrder.Models
{
    public class subscribe
    {
        public int Id { get; set; }
        public string subscribe1 { get; set; }
        public string question { get; set; }
        public string suggestion { get; set; }
    }
}
