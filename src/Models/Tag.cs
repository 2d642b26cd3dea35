/*
 * Entity for a tag name. The constructor creates empty Articles and Questions sets, so both
 * collections are non-null on a new Tag.
 */
namespace StackTutorial.Models
{
    using System.Collections.Generic;
    
    public partial class Tag
    {
        public Tag()
        {
            this.Articles = new HashSet<Article>();
            this.Questions = new HashSet<Question>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<Article> Articles { get; set; }
        public virtual ICollection<Question> Questions { get; set; }
    }
}
