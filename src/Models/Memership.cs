/*
 * A membership row; showOrder gives 25% off when a user's name matches it.
 */
namespace foodOrder.Models
{
    public class Memership
    {
        public int Id { get; set; }
        public string name { get; set; }
    }
}
