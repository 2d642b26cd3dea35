/*
 * Entity for one answer row. QID is the nullable foreign key behind the Question navigation
 * property.
 */
namespace StackTutorial.Models
{
    using System;
    
    public partial class Answer
    {
        public int Id { get; set; }
        public string Ans { get; set; }
        public Nullable<int> QID { get; set; }
        
        public virtual Question Question { get; set; }
    }
}
