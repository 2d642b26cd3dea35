/*
 * Contract for anything that can save a posted Question.
 */
namespace StackTutorial.Models
{
   internal interface IQues
    {
        void Save(Question p);
    }
}
