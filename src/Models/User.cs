/*
 * Entity for a user account. MetadataType links the class to UserMetadata, which supplies
 * attributes for validation such as the ModelState check in AccountController.Signup. The
 * constructor starts Articles and Questions as empty sets. The session property is not used by
 * login; AdminController fills it with the welcome text it passes to the view.
 */
namespace StackTutorial.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel.DataAnnotations;
    

    // Metadata class to map properties
    [MetadataType(typeof(UserMetadata))]
    public partial class User
    {
        public User()
        {
            this.Articles = new HashSet<Article>();
            this.Questions = new HashSet<Question>();
        }
        public int Id { get; set; }
        public string email { get; set; }
        public string pass { get; set; }
        public string name { get; set; }
        public string image { get; set; }
        public string Cpass { get; set; }
        public string session { get; set; }

        public virtual ICollection<Article> Articles { get; set; }
        public virtual ICollection<Question> Questions { get; set; }
    }
}
