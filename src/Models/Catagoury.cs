/*
 * A menu category row: its name is what Menu.catagory holds, plus four image fields.
 */
namespace foodOrder.Models
{
    public class Catagoury
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string image { get; set; }
        public string image1 { get; set; }
        public string image2 { get; set; }
        public string image3 { get; set; }
    }
}
