/*
 * Entity Framework context built from the connection string named stackdbEntities4 in
 * configuration, with one DbSet for each entity. OnModelCreating throws
 * UnintentionalCodeFirstException, so the model must come from the mapping referenced by that
 * connection string and not from code-first conventions.
 */
namespace StackTutorial.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class stackdbEntities4 : DbContext
    {
        public stackdbEntities4()
            : base("name=stackdbEntities4")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Answer> Answers { get; set; }
        public virtual DbSet<Article> Articles { get; set; }
        public virtual DbSet<Question> Questions { get; set; }
        public virtual DbSet<Tag> Tags { get; set; }
        public virtual DbSet<User> Users { get; set; }
    }
}
