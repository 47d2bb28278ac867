/*
 * Holds a menu row: item name, category name and price kept as text, with validation rules
 * supplied by MenuMetaData.
 */
using System.Web;
//https://en.wikipedia.org/wiki/.NET_Framework_version_history(.NET version)
namespace foodOrder.Models
{
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(MenuMetaData))]
    public class Menu
    {
        public int Id { get; set; }
        public string item { get; set; }
        public string catagory { get; set; }
        public string price { get; set; }
    }
}
