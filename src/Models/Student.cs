/*
 * Student entity mapped to the Students table in schema "xxxx" and keyed by ID. The controller
 * sends its fields to the grid in column order and filters its string properties by name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace FlexGridDemo.Models
{
    [Table("Students",Schema="xxxx")]
    public class Student
    {
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }
        public int Age { get; set; }
        public string Address { get; set; }
        public string Mobile { get; set; }
        public string QQ { get; set; }
        public string Description { get; set; }
    }
}
