/*
 * Entity Framework context for the Students table. It uses the GridDbContext connection string and
 * installs the seeding initializer on construction.
 */
using System.Data.Entity;

namespace FlexGridDemo.Models
{
    public class GridDbContext : DbContext
    {
        public GridDbContext()
            : base("name=GridDbContext")
        {
            Database.SetInitializer<GridDbContext>(new GridDbInitializer());
        }
        public DbSet<Student> Students { get; set; }
    }
}
