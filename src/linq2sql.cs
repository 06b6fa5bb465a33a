/*
 * Maps a Students table to a class with LINQ to SQL, then reads, inserts, updates and deletes rows
 * through one DataContext and prints every row after each change. The query ex is built once, but
 * each foreach runs it again, so each listing shows the database after the latest SubmitChanges.
 */
using System;
using System.Linq;    
using System.Data.Linq;
using System.Data.Linq.Mapping;   
using System.Configuration;

namespace linq2sql
{
    [Table(Name="Students")]
    class student
    {
        /// <summary>
        /// The database assigns Id on insert, so the value held before SubmitChanges is not sent.
        /// </summary>
        [Column(Name = "Id", IsDbGenerated = true, IsPrimaryKey = true)]
        public int Id
        {
            get { return _id;}
            set { _id=value;}
        }
        private int _id;
        [Column(Name="Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _name;

        [Column(Name = "Semester")]
        public string Semester
        {
            get { return _semester; }
            set { _semester = value; }
        }
        string _semester;
    }
    class dataLink: DataContext
    {
         public Table<student> students;
        /// <summary>
        /// If the config has no "linq2sql" connection string, the indexer returns null and reading
        /// ConnectionString throws.
        /// </summary>
        public dataLink(): base(ConfigurationManager.ConnectionStrings["linq2sql"].ConnectionString)
        {
            }
        }
    class Program
    {
        static void Main(string []args)
        {
            dataLink d = new dataLink();
            Table<student> students = d.students;

            var ex = from n in students
                          select n;

            foreach(student n in ex)
            {
                Console.WriteLine(n.Name+" "+n.Semester);
            }
            Console.WriteLine("........................................");
            student stu = new student();
            stu.Name = "Jordan";
            stu.Semester = "1";
            d.students.InsertOnSubmit(stu);
            // The new row is only tracked until this call sends the INSERT.
            d.SubmitChanges();

            foreach (student n in ex)
            {
                Console.WriteLine(n.Name + " " + n.Semester);
            }
            Console.WriteLine(".........................................");


            // First throws when nothing matches; the row inserted above ensures a match, though an
            // older semester "1" row may be picked.
            stu = d.students.First(a => a.Semester.Equals("1"));
            // The context tracks this change, and the next SubmitChanges sends it as an UPDATE.
            stu.Semester = "9";
            d.SubmitChanges();

            foreach (student n in ex)
            {
                Console.WriteLine(n.Name + " " + n.Semester);
            }

            // FirstOrDefault gives null when no student is in semester "5"; then nothing is deleted.
            stu = d.students.FirstOrDefault(a => a.Semester.Equals("5"));
            if (stu != null)
                d.students.DeleteOnSubmit(stu);
            d.SubmitChanges();

            foreach (student n in ex)
            {
                Console.WriteLine(n.Name + " " + n.Semester);
            }
            Console.ReadKey();
        }

    }
}
