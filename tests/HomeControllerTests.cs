/*
 * Exercises HomeController's Flexigrid listing, search, sort, delete and add-or-update actions
 * against a database that the constructor deletes and rebuilds, so each test starts from the same
 * eleven seeded students. List returns the serialized JSON the grid receives for page 1 ordered by
 * ID, Post submits a student form, and the assertions match substrings of that JSON.
 */
using System;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using FlexGridDemo.Controllers;
using FlexGridDemo.Models;
using Xunit;

public class HomeControllerTests
{
    public HomeControllerTests()
    {
        // Points any |DataDirectory| in a connection string at the test output folder.
        AppDomain.CurrentDomain.SetData("DataDirectory", AppDomain.CurrentDomain.BaseDirectory);
        using (var db = new GridDbContext())
        {
            db.Database.Delete();
            db.Database.Initialize(true);
        }
    }

    static string List(int rp, string qtype, string query, string sortorder)
    {
        return new JavaScriptSerializer().Serialize(new HomeController().FlexigridList(1, rp, qtype, query, "ID", sortorder).Data);
    }

    static void Post(string id, string address)
    {
        new HomeController { ControllerContext = new ControllerContext() }.AddStudent(new Student(), new FormCollection { { "ID", id }, { "Name", "李四" }, { "Age", "20" }, { "Address", address } });
    }

    [Fact]
    public void ListPagesTheSeededStudents()
    {
        string json = List(5, null, null, null);
        Assert.StartsWith("{\"page\":1,\"total\":11,\"rows\":[{\"id\":1,\"cell\":[\"1\",\"张一\",\"18\",\"山东济南\",\"21111111\",\"3456789\",\"帅哥\"]},{\"id\":2,", json);
        Assert.DoesNotContain("\"id\":6,", json);
    }

    [Fact]
    public void SearchKeepsMatchingRowsAndAnEmptyWordKeepsAll()
    {
        Assert.Contains("\"total\":5,", List(5, "Address", "济南", "asc"));
        // An empty search word filters nothing, so all 11 students still count.
        Assert.Contains("\"total\":11,", List(5, "Address", "", "asc"));
    }

    [Fact]
    public void SortDescendingPutsTheLastFirst()
    {
        Assert.Contains("\"rows\":[{\"id\":11,", List(1, null, null, "desc"));
    }

    [Fact]
    public void DeleteRemovesTheGivenStudentsForGood()
    {
        Assert.True(typeof(HomeController).GetMethod("DelStudent").IsDefined(typeof(HttpPostAttribute), false));
        Assert.Equal(true, ((JsonResult)new HomeController().DelStudent("1,2")).Data);
        new GridDbContext().Database.Initialize(true);
        // Deleting IDs 1 and 2 leaves 11 - 2 = 9 students, and ascending order now starts at ID 3.
        Assert.Contains("\"total\":9,\"rows\":[{\"id\":3,", List(1, null, null, "asc"));
    }

    [Fact]
    public void AddStudentInsertsANewOneAndUpdatesAnExistingOne()
    {
        // Reads student 3 before the update, when its name is still 张三.
        Assert.Equal("张三", ((Student)((ViewResult)new HomeController().AddStudent(3)).Model).Name);
        Post("0", "上海");
        Post("3", "天津");
        // ID "0" inserts, so the total grows to 12 and the new ID 12 leads in descending order.
        Assert.Contains("\"total\":12,\"rows\":[{\"id\":12,\"cell\":[\"12\",\"李四\",\"20\",\"上海\"", List(1, null, null, "desc"));
        // ID "3" overwrites that student, so its new address 天津 is the only match.
        Assert.Contains("\"total\":1,\"rows\":[{\"id\":3,\"cell\":[\"3\",\"李四\",\"20\",\"天津\"", List(1, "Address", "天津", "asc"));
    }
}
