/*
 * Attaches validation rules to the partial sign class through MetadataType. Name is required, both
 * password fields are rendered as password inputs, and password1 must equal password.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
//https://en.wikipedia.org/wiki/.NET_Framework_version_history(.NET version)
namespace foodOrder.Models
{
    [MetadataType(typeof(SignMetaData))]
    partial class sign
    {
        //https://stackoverflow.com/questions/13462240/metadatatype-attribute-issue
        //https://www.asp.net/mvc/overview/older-versions-1/models-data/validating-with-a-service-layer-cs
    }
    class SignMetaData
    {
        public int Id { get; set; }
        [Required]//Field is required 
        public string name { get; set; }
        public string email { get; set; }
        [DataType(DataType.Password)]
        public string password { get; set; }
        /// <summary>
        /// Compare makes model validation fail when this confirmation differs from password.
        /// </summary>
        [DataType(DataType.Password)]
        [Compare("password")]
         public string password1 { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string gender { get; set; }
        public string image { get; set; }
    }
}
