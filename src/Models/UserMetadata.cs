/*
 * Declares validation rules for user forms: email, pass and name are required, and Cpass must
 * equal pass.
 */
namespace StackTutorial.Models
{
    using System.ComponentModel.DataAnnotations;

    public class UserMetadata
    {
        [Required]
        public string email { get; set; }
        [Required]
        public string pass { get; set; }
        [Required]
        public string name { get; set; }
        [Compare("pass")]
        public string Cpass { get; set; }
    }
}
