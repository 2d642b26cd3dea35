/*
 * Entity for a question row, with optional Tag and User links through TID and UID. The constructor
 * starts Answers as an empty HashSet, so answers can be added to a new question without a null
 * check.
 */
namespace StackTutorial.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class Question
    {
        public Question()
        {
            this.Answers = new HashSet<Answer>();
        }
    
        public int Id { get; set; }
        public string Ques { get; set; }
        public Nullable<int> UID { get; set; }
        public Nullable<int> TID { get; set; }
    
        public virtual ICollection<Answer> Answers { get; set; }
        public virtual Tag Tag { get; set; }
        public virtual User User { get; set; }
    }
}
