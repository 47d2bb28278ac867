/*
 * The Entity Framework context for the site's tables, with one DbSet per table, connected through
 * the connection string named MyDatabaseEntities2 in the config.
 */
using System.Data.Entity;

namespace foodOrder.Models
{
    public class MyDatabaseEntities2 : DbContext
    {
        static MyDatabaseEntities2()
        {
            // With a null initializer, EF never creates or checks the database, so the existing
            // schema must already match these classes.
            Database.SetInitializer<MyDatabaseEntities2>(null);//The tables come from App_Data/schema.sql
        }
        public MyDatabaseEntities2() : base("name=MyDatabaseEntities2")
        {
        }
        public DbSet<sign> signs { get; set; }
        public DbSet<Menu> Menus { get; set; }
        public DbSet<Catagoury> Catagouries { get; set; }
        public DbSet<Order> Orders { get; set; }
        public DbSet<TempOrder> TempOrders { get; set; }
        public DbSet<Contact> Contacts { get; set; }
        public DbSet<Complaint> Complaints { get; set; }
        public DbSet<Memership> Memerships { get; set; }
        public DbSet<subscribe> subscribes { get; set; }
    }
}
