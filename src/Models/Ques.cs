/*
 * Saves a Question in its own short-lived stackdbEntities4 context. The using block disposes the
 * context after SaveChanges.
 */
using System.Web;

namespace StackTutorial.Models
{
    public class Ques : IQues
    {
        public void Save(Question p)
        {
            using (var e = new stackdbEntities4())
            {
                e.Questions.Add(p);
                e.SaveChanges();
            }
        }
    }
}
