//https://en.wikipedia.org/wiki/.NET_Framework_version_history(.NET version)
using System.Web;
using System.ComponentModel.DataAnnotations;
namespace foodOrder.Models
{
    /// <summary>
    /// Supplies validation rules for Menu through its MetadataType attribute, and only item is
    /// Required, so category and price may be empty.
    /// </summary>
    public class MenuMetaData
    {
        public int Id { get; set; }
        [Required]
        public string item { get; set; }
        public string catagory { get; set; }
        public string price { get; set; }
    }
}
