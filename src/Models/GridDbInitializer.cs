/*
 * Drops and recreates the database whenever the Code First model no longer matches the stored
 * schema. It then seeds the new database with eleven sample students. Seed is called by the base
 * initializer only after it creates the database, so existing data is kept while the model is
 * unchanged.
 */
using System.Data.Entity;
using System.Collections.Generic;
namespace FlexGridDemo.Models
{
    public class GridDbInitializer : DropCreateDatabaseIfModelChanges<GridDbContext>
    {
        protected override void Seed(GridDbContext context)
        {
            // IDs are left unset so the database assigns each key on insert.
            List<Student> students = new List<Student>
            {
            new Student { Name = "张一", Age = 18, Address = "山东济南",Mobile="21111111",QQ="3456789",Description="帅哥"},
            new Student { Name = "张二", Age = 18, Address = "北京东城",Mobile="21111111",QQ="3456789",Description="帅哥"},
            new Student { Name = "张三", Age = 18, Address = "北京西城",Mobile="21111111",QQ="3456789",Description="美女"},
            new Student { Name = "张四", Age = 18, Address = "山东济南",Mobile="21111111",QQ="3456789",Description="美女"},
            new Student { Name = "张五", Age = 18, Address = "广东东莞",Mobile="21111111",QQ="3456789",Description="美女"},
            new Student { Name = "张六", Age = 18, Address = "山东济南",Mobile="21111111",QQ="3456789",Description="帅哥"},
            new Student { Name = "张七", Age = 18, Address = "云南边境",Mobile="21111111",QQ="3456789",Description="美女"},
            new Student { Name = "张八", Age = 18, Address = "山东济南",Mobile="21111111",QQ="3456789",Description="帅哥"},
            new Student { Name = "张九", Age = 18, Address = "山东济南",Mobile="21111111",QQ="3456789",Description="帅哥"},
            new Student { Name = "张十", Age = 18, Address = "山东菏泽",Mobile="21111111",QQ="3456789",Description="美女"},
            new Student { Name = "张十一", Age = 18, Address = "山东泰安",Mobile="21111111",QQ="3456789",Description="帅哥"},
            };

            // Every student is added to the context first and then inserted by one SaveChanges.
            students.ForEach(c => context.Students.Add(c));
            context.SaveChanges();

        }
    }
}
