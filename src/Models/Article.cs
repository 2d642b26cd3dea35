/*
 * Entity for an article row, linked to an optional Tag through TID and an optional User through
 * UID. The navigation properties are virtual, so Entity Framework can override them for lazy
 * loading.
 */
namespace StackTutorial.Models
{
    using System;
    
    public partial class Article
    {
        public int Id { get; set; }
        public string Art { get; set; }
        public Nullable<int> UID { get; set; }
        public Nullable<int> TID { get; set; }
        public string title { get; set; }
        public string Usession { get; set; }
        
        public virtual Tag Tag { get; set; }
        public virtual User User { get; set; }
    }
}
